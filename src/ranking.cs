/*
 * Shows an online leaderboard screen. Start loads the textures and fonts, fades the camera in and
 * starts the carrega coroutine, which downloads the ranking text and either parses it into
 * _linha_ranking or sets erro. OnGUI runs every GUI pass and picks what to draw from those two
 * fields: the table once rows exist, an animated loading label while erro is still empty,
 * otherwise the error text. The menu button plays a click and runs load_level, which fades out
 * before switching to the "Main" scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ranking : MonoBehaviour {
		
	private GUIStyle font_quadrangle = new GUIStyle();
	private GUIStyle font_aeromatics = new GUIStyle();
	private string erro = string.Empty;
	
	
	
	/// <summary>
	/// One parsed leaderboard row. Every field stays a string exactly as received, so OnGUI prints
	/// it without formatting.
	/// </summary>
	private struct linha_ranking
	{
		public string pos;
		public string id;
		public string nome;
		public string pontos;
		public string tempo;
	}
	
	private linha_ranking[] _linha_ranking;
	
	public int num_levels;
	public int bonus_total;
	public float tempo_total;
	
	private Texture2D gui_bg1;
	private Rect rect_bg1;
	
	
	private Texture2D gui_painel1;
	private Rect rect_painel1;
	
	private Texture2D gui_txt_ranking;
	
	public Texture2D tarja_preta;
	
	public float vSbarValue;
    public Vector2 scrollPosition;
	
	private Texture2D gui_bt_menu0;
	private Texture2D gui_bt_menu1;
	
	public AudioClip sound_btclick;
	public AudioClip sound_JanelaEntrada;
	
	
	
	// Use this for initialization
	void Start () {
	
		audio.PlayOneShot(sound_JanelaEntrada,2.0f);
		
		gui_painel1 	= Resources.Load("GUI/gui_painel1",typeof(Texture2D)) as Texture2D;
		gui_bg1 		= Resources.Load("GUI/gui_bg1",typeof(Texture2D)) as Texture2D;
		gui_bt_menu0	= Resources.Load("GUI/gui_bt_menu0",typeof(Texture2D)) as Texture2D;
		gui_bt_menu1	= Resources.Load("GUI/gui_bt_menu1",typeof(Texture2D)) as Texture2D;
		gui_txt_ranking	= Resources.Load("GUI/gui_txt_ranking",typeof(Texture2D)) as Texture2D;
		
		 
		(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0,0,0,1), 0);
		(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0,0,0,0), 1.5f);
		
			
		// A 1x1 white texture, so each DrawTexture with it comes out as a solid block tinted by
		// the current GUI.color (black header bars, alternating row shades, yellow for the
		// player's own row).
		tarja_preta = new Texture2D(1,1);
		tarja_preta.SetPixel(0, 0, Color.white);
		tarja_preta.Apply();
		
		font_quadrangle.font =Resources.Load("Fonts/quadrangle", typeof(Font)) as Font;
		font_quadrangle.normal.textColor = Color.white;
		
		font_aeromatics.font =Resources.Load("Fonts/aeromatics", typeof(Font)) as Font;
		font_aeromatics.normal.textColor = Color.white;
		
		StartCoroutine(carrega());
		
	}
		
	public IEnumerator load_level(string level)
	{
		(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0,0,0,1), 0.6f);
		// The one-second wait outlasts the 0.6 s fade, so the new scene loads only after the
		// screen has gone dark.
		yield return new WaitForSeconds(1);
    	Application.LoadLevel (level);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI()
	{
		Matrix4x4 svMat, resMat ;
		float screenWidth = 640;
		float screenHeight = 480;
		

        svMat = GUI.matrix; 
        // Layout is written for a 640x480 canvas and scaled to the real screen. For example, at
        // 1280x960 both factors are 2, so the 620-wide panel draws 1240 pixels wide.
        resMat = Matrix4x4.TRS(new Vector3(0,0,0),
            Quaternion.identity, new Vector3((1f * Screen.width)/screenWidth , (1f *Screen.height)/screenHeight , 1));
		
		GUI.matrix = resMat;
		

		GUI.DrawTexture(new Rect(0,0,screenWidth,screenHeight),gui_bg1);
		GUI.DrawTexture(new Rect(12,50,620,391),gui_painel1);
		font_aeromatics.fontSize = 14;
		
		int base_x=104;
		int base_y=164;
		
		
		GUI.color = Color.black;
		GUI.DrawTexture(new Rect(base_x,base_y-20,256,22),tarja_preta);
		GUI.DrawTexture(new Rect(base_x+257,base_y-20,87,22),tarja_preta);
		GUI.DrawTexture(new Rect(base_x+345,base_y-20,101,22),tarja_preta);
		
		GUI.color = Color.yellow;
		
		GUI.Label(new Rect(base_x+3,base_y-19,100,30),"Player",font_aeromatics);
		GUI.Label(new Rect(base_x+264,base_y-19,100,30),"Points",font_aeromatics);
		GUI.Label(new Rect(base_x+368,base_y-19,100,30),"Time",font_aeromatics);
		
		
		if(_linha_ranking!=null) {
			GUI.color = new Color(0, 0, 0,0.3f);
			GUI.DrawTexture(new Rect(base_x-26,base_y+4,24,222),tarja_preta);
			
			// Rows sit 20 units apart, starting at base_y+4. The loop stops one short of the array
			// length, matching carrega, which never fills the last slot.
			for(int i=0;i<_linha_ranking.Length-1;i++)
			{
				bool self=false;
				
				//rank
				font_quadrangle.alignment = TextAnchor.UpperCenter;
				
				GUI.color=Color.white;
				font_quadrangle.fontSize = 9;
				GUI.Label(new Rect(base_x-30,base_y+7+(i*20),30,30),_linha_ranking[i].pos,font_quadrangle);
				
				
				//cor alternante
				if(i%2==0) {
					GUI.color = new Color(0, 0, 0,0.6f);
				} else {
					GUI.color = new Color(0, 0, 0,0.4f);
				}
				
				// Highlights the row whose id equals the id saved in PlayerPrefs, which is the
				// same id carrega sends with its request.
				if(PlayerPrefs.HasKey("id_ranking") && _linha_ranking[i].id!=null && PlayerPrefs.GetString("id_ranking")==_linha_ranking[i].id) {
					self=true;
					GUI.color = new Color(1, 1, 0);
				}
					GUI.DrawTexture(new Rect(base_x,base_y+4+(i*20),256,21),tarja_preta);
					GUI.DrawTexture(new Rect(base_x+255,base_y+4+(i*20),91,21),tarja_preta);
					GUI.DrawTexture(new Rect(base_x+345,base_y+4+(i*20),102,21),tarja_preta);
				
				if(self) {
					GUI.color = Color.black;
					GUI.color = new Color(0,0.4f,0);
				} else {
					GUI.color = Color.white;
				}
				
				//nome
				font_aeromatics.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(base_x+4,base_y+4+(i*20),250,30),_linha_ranking[i].nome,font_aeromatics);
				
				//pontos
				font_aeromatics.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(base_x+272,base_y+4+(i*20),51,30),_linha_ranking[i].pontos,font_aeromatics);
				
				//tempo
				font_aeromatics.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(base_x+352,base_y+4+(i*20),270,30),_linha_ranking[i].tempo,font_aeromatics);
			}
		} else if(erro==string.Empty) {
			
			// Cycles from "Loading" to "Loading..." by keeping 7 to 10 characters. For example, at
			// Time.time = 1.0, CeilToInt(1.5) = 2, and 2 % 4 + 7 = 9 gives "Loading..".
			string msg="Loading...".Substring(0,(7+Mathf.CeilToInt(Time.time*1.5f)%4));
			
			GUI.Label(new Rect(250,270,250,40),msg,font_aeromatics);
		} else {
			GUI.color = Color.black;
			font_aeromatics.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0,270,640,40),erro,font_aeromatics);	
		}
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(95,75,200,70),gui_txt_ranking);
		
		GUIStyle gui_style = new GUIStyle();
		gui_style.normal.background = gui_bt_menu0;
		gui_style.hover.background = gui_bt_menu1;
		
		GUI.color = Color.white;
		
		if(GUI.Button(new Rect(150,412,350,50),new GUIContent("","bt_main"),gui_style)) {
			audio.PlayOneShot(sound_btclick,5.2f);
			StartCoroutine(load_level("Main"));
		}
		
	}
	
	private void tween_painel1(Rect newCoordinates) {
		rect_painel1=newCoordinates;
	}
	
	
	
	
	/// <summary>
	/// Formats seconds as mm:ss by zero-padding each part and keeping its last two digits. For
	/// example, 125.7 gives sec 5 and min 2, so the result is "02:05". Minutes wrap after 59.
	/// </summary>
	private string ConvSecToTime(float segundos)
	{
		int   sec = Mathf.FloorToInt(segundos % 60);
		string seg = sec.ToString();
		
		int min_t = Mathf.FloorToInt(segundos / 60);
		int   min = Mathf.FloorToInt(min_t % 60);
		
		string min_s="0"+min.ToString();
		
		string seg_s="0"+seg;
		
		return (min_s.Substring(min_s.Length-2,2)+":"+seg_s.Substring(seg_s.Length-2,2));
	}			
	
	
	/// <summary>
	/// Returns the first two fractional digits of the invariant-culture string, padded with zeros.
	/// For example, 12.3 becomes "30", and a whole number becomes "00".
	/// </summary>
	private string ConvMillisToTime(float tempo)
	{
		string[] tempo_cat = tempo.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
    	string tempo_show="00";
		if(tempo_cat.Length>1)
		{
			tempo_show=(tempo_cat[1]+"00").Substring(0,2);
		} else {
			tempo_show="00";
		}
		return tempo_show;
	}
	
	public IEnumerator carrega()
	{
		Debug.Log("Loading Scores");
		
		string id_jogador=string.Empty;
		
		if(PlayerPrefs.HasKey("id_ranking")) {
			id_jogador = PlayerPrefs.GetString("id_ranking");
		}
		// Sends an empty id when the player has none stored.
		WWW download = new WWW("http://ranking.example/games/brainball/ranking.php?opt=carregar&id="+id_jogador);
		
        yield return download;
		
		Debug.Log(download.error);
		
		// A failed request and an empty reply both set erro, which switches OnGUI from the loading
		// label to the message.
		if(download.error == null) {
			if(download.text==string.Empty) {
				erro="Nenhuma informação encontrada.";
			} else {
				Debug.Log(download.text);
				// Rows are separated by '|' and fields by ';'. Field 0 of each row is never read.
				// The fourth field goes into tempo and the fifth into pontos.
				string[] linhas = (download.text.Split('|'));
				_linha_ranking=new linha_ranking[linhas.Length];
				// The final piece of the split is never parsed, so the last array slot keeps its
				// default null fields.
				for(int i=0;i<linhas.Length-1;i++) {
					string[] campo = (linhas[i].Split(';'));
					
					_linha_ranking[i].pos = campo[1];
					_linha_ranking[i].id = campo[2];
					_linha_ranking[i].nome = campo[3];
					_linha_ranking[i].tempo = campo[4];
					_linha_ranking[i].pontos = campo[5];
				}
				Debug.Log(_linha_ranking[0].nome);
			}
		} else {
			erro="Serviço indisponível no momento.";
		}	
    }
}
