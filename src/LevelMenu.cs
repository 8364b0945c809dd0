/*
 * Draws a level-select screen with Unity's immediate-mode GUI, laid out in 640x480 units and
 * scaled to the real screen. Start loads textures and fonts from Resources, builds a normal/hover
 * button style for each of eight level thumbnails, fades in through CameraFade, and adds up the
 * stored per-level bonus values from PlayerPrefs into bonus_total. Every OnGUI call redraws the
 * screen and calls desenha_icone once per level, which uses bonus_total and PlayerPrefs to show
 * the thumbnail as locked, unlocked without a record, or with its stored credits and time.
 * Clicking a level or the menu button starts load_level, which plays a sound, fades to black,
 * waits, then loads the scene.
 */
using UnityEngine; 
using System.Collections; 

public class LevelMenu : MonoBehaviour { 
	public int num_levels;
	
	/// <summary>
	/// Sum of the stored bonus_level_1 to bonus_level_8 values; Start adds to the field's current
	/// value rather than resetting it, and desenha_icone compares it against each level's credit
	/// threshold.
	/// </summary>
	public int bonus_total = 0;
	
	
	private Texture2D gui_bg1;
	private Rect rect_bg1;
	
	private Texture2D gui_logo2;
	private Rect rect_logo2;
	
	private Texture2D gui_painel1; 
	private Rect rect_painel1; 
	
	private Texture2D gui_score, gui_ico_locked, gui_ico_unlocked;
	public Texture2D tarja_preta;
	
	/// <summary>
	/// Suffix _0 is the normal background and _1 the hover background for the matching level button
	/// style.
	/// </summary>
	private Texture2D gui_level_1_0, gui_level_1_1;
	private Texture2D gui_level_2_0, gui_level_2_1;
	private Texture2D gui_level_3_0, gui_level_3_1;
	private Texture2D gui_level_4_0, gui_level_4_1;
	private Texture2D gui_level_5_0, gui_level_5_1;
	private Texture2D gui_level_6_0, gui_level_6_1;
	private Texture2D gui_level_7_0, gui_level_7_1;
	private Texture2D gui_level_8_0, gui_level_8_1;
	
	private GUIStyle style_bt_level_1;
	private GUIStyle style_bt_level_2;
	private GUIStyle style_bt_level_3;
	private GUIStyle style_bt_level_4;
	private GUIStyle style_bt_level_5;
	private GUIStyle style_bt_level_6;
	private GUIStyle style_bt_level_7;
	private GUIStyle style_bt_level_8;
	
	private Texture2D gui_bt_menu0, gui_bt_menu1;
	
	private GUIStyle font_quadrangle = new GUIStyle(); //Create a style
	private GUIStyle font_aeromatics = new GUIStyle(); //Create a style
	public AudioClip sound_bthover;
	public AudioClip sound_btclick;
	public AudioClip sound_JanelaEntrada;
	string sound_last;

void Start () {
	
		audio.PlayOneShot(sound_JanelaEntrada,2);
		
		
		gui_painel1 = Resources.Load("GUI/gui_painel1", typeof(Texture2D)) as Texture2D;
		gui_logo2 = Resources.Load("GUI/gui_logo2", typeof(Texture2D)) as Texture2D;
		gui_bg1 = Resources.Load("GUI/gui_bg1", typeof(Texture2D)) as Texture2D;    
		gui_score = Resources.Load("GUI/gui_score", typeof(Texture2D)) as Texture2D;
		
		gui_level_1_0 = Resources.Load("GUI/level_thumbs/level_1_0", typeof(Texture2D)) as Texture2D; 
		gui_level_1_1 = Resources.Load("GUI/level_thumbs/level_1_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_1 = new GUIStyle();
		style_bt_level_1.hover.background = gui_level_1_1;
		style_bt_level_1.normal.background = gui_level_1_0; 
		
		gui_level_2_0 = Resources.Load("GUI/level_thumbs/level_2_0", typeof(Texture2D)) as Texture2D; 
		gui_level_2_1 = Resources.Load("GUI/level_thumbs/level_2_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_2 = new GUIStyle();
		style_bt_level_2.hover.background = gui_level_2_1;
		style_bt_level_2.normal.background = gui_level_2_0;
		
		gui_level_3_0 = Resources.Load("GUI/level_thumbs/level_3_0", typeof(Texture2D)) as Texture2D; 
		gui_level_3_1 = Resources.Load("GUI/level_thumbs/level_3_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_3 = new GUIStyle();
		style_bt_level_3.hover.background = gui_level_3_1;
		style_bt_level_3.normal.background = gui_level_3_0;
		
		gui_level_4_0 = Resources.Load("GUI/level_thumbs/level_4_0", typeof(Texture2D)) as Texture2D; 
		gui_level_4_1 = Resources.Load("GUI/level_thumbs/level_4_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_4 = new GUIStyle();
		style_bt_level_4.hover.background = gui_level_4_1;
		style_bt_level_4.normal.background = gui_level_4_0;
		
		gui_level_5_0 = Resources.Load("GUI/level_thumbs/level_5_0", typeof(Texture2D)) as Texture2D; 
		gui_level_5_1 = Resources.Load("GUI/level_thumbs/level_5_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_5 = new GUIStyle();
		style_bt_level_5.hover.background = gui_level_5_1;
		style_bt_level_5.normal.background = gui_level_5_0;
		
		gui_level_6_0 = Resources.Load("GUI/level_thumbs/level_6_0", typeof(Texture2D)) as Texture2D; 
		gui_level_6_1 = Resources.Load("GUI/level_thumbs/level_6_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_6 = new GUIStyle();
		style_bt_level_6.hover.background = gui_level_6_1;
		style_bt_level_6.normal.background = gui_level_6_0;
		
		gui_level_7_0 = Resources.Load("GUI/level_thumbs/level_7_0", typeof(Texture2D)) as Texture2D; 
		gui_level_7_1 = Resources.Load("GUI/level_thumbs/level_7_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_7 = new GUIStyle();
		style_bt_level_7.hover.background = gui_level_7_1;
		style_bt_level_7.normal.background = gui_level_7_0;
		
		gui_level_8_0 = Resources.Load("GUI/level_thumbs/level_8_0", typeof(Texture2D)) as Texture2D; 
		gui_level_8_1 = Resources.Load("GUI/level_thumbs/level_8_1", typeof(Texture2D)) as Texture2D; 
		style_bt_level_8 = new GUIStyle();
		style_bt_level_8.hover.background = gui_level_8_1;
		style_bt_level_8.normal.background = gui_level_8_0;
		
		gui_ico_locked = Resources.Load("GUI/level_thumbs/ico_locked", typeof(Texture2D)) as Texture2D;
		gui_ico_unlocked = Resources.Load("GUI/level_thumbs/ico_unlocked", typeof(Texture2D)) as Texture2D;
		
		
		(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0f, 0f, 0f, 1f), 0.0f);
		(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0f, 0f, 0f, 0f), 1.5f);
		
		
		// A 1x1 white texture, so the GUI.color set before each draw decides the colour and
		// transparency of every bar drawn with it.
		tarja_preta = new Texture2D(1, 1);
 		tarja_preta.SetPixel(0,0,Color.white);
 		tarja_preta.Apply();
		
		gui_bt_menu0 = Resources.Load("GUI/gui_bt_menu0", typeof(Texture2D)) as Texture2D;
		gui_bt_menu1 = Resources.Load("GUI/gui_bt_menu1", typeof(Texture2D)) as Texture2D;
		
		font_quadrangle.font = Resources.Load("Fonts/quadrangle", typeof(Font)) as Font;
		font_quadrangle.normal.textColor = Color.white;
		
		
		font_aeromatics.font = Resources.Load("Fonts/aeromatics", typeof(Font)) as Font;
		font_aeromatics.normal.textColor = Color.white;
		
		// In 640x480 layout units, because OnGUI scales the GUI matrix before drawing.
		rect_painel1 = new Rect(
			12, 
			40, 
			620, 
			400 
		);
		
		// OnGUI assigns rect_logo2 again before drawing the logo, so this position is replaced on
		// the first GUI call.
		rect_logo2 = new Rect(
			65, 
			100, 
			gui_logo2.width, 
			gui_logo2.height
		);
		
		//Credidos RECEBIDOS
		if(PlayerPrefs.HasKey("bonus_level_1"))
		{
			// A key is added only when it exists, so levels with no stored bonus add nothing; for
			// example, stored values 3 and 4 for levels 1 and 2 give a total of 7.
			bonus_total += PlayerPrefs.GetInt("bonus_level_1");
		}
		if(PlayerPrefs.HasKey("bonus_level_2"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_2");
		}
		if(PlayerPrefs.HasKey("bonus_level_3"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_3");
		}
		if(PlayerPrefs.HasKey("bonus_level_4"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_4");
		}
		if(PlayerPrefs.HasKey("bonus_level_5"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_5");
		}
		if(PlayerPrefs.HasKey("bonus_level_6"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_6");
		}
		if(PlayerPrefs.HasKey("bonus_level_7"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_7");
		}
		if(PlayerPrefs.HasKey("bonus_level_8"))
		{
			bonus_total += PlayerPrefs.GetInt("bonus_level_8");
		}
	
} 

/// <summary>
/// Coroutine, so it has effect only when passed to StartCoroutine; the scene name is used as given.
/// </summary>
public IEnumerator load_level(string level)
{
	// Volume scale is 1.3 * 4 = 5.2.
	audio.PlayOneShot(sound_btclick,1.3f*4);
	(GetComponent(typeof(CameraFade)) as CameraFade).StartFade(new Color(0f, 0f, 0f, 1f), 0.6f);
	// The wait is longer than the 0.6 s fade, so the screen is fully black before the scene
	// changes.
	yield return new WaitForSeconds(1);
	Application.LoadLevel(level);
}


void Update () {

}


/// <summary>
/// Runs for each GUI event, so everything here is redrawn repeatedly and all rects are in 640x480
/// units.
/// </summary>
void OnGUI() { 
    
    Matrix4x4 svMat, resMat; 
	
	int nativeWidth = 640;// your initial width
	int nativeHeight = 480;// your initial height
	
	svMat = GUI.matrix; // save current matrix
	// substitute matrix - only scale is altered from standard
	resMat = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3((float)Screen.width / nativeWidth, (float)Screen.height / nativeHeight, 1f));
	// For example, a 1280x960 screen gives a scale of 2 on both axes; a screen with another aspect
	// ratio stretches the layout unevenly.
	GUI.matrix = resMat;
	
	GUI.DrawTexture (
		new Rect (0, 0, nativeWidth, nativeHeight), // Screen position and size
	gui_bg1 // Source texture
	);
	
	GUI.DrawTexture (rect_painel1, gui_painel1);  
	// Reassigned on every call, so any position stored in rect_logo2 earlier is overridden at each
	// draw.
	rect_logo2 = new Rect(
		75, 
		70, 
		gui_logo2.width, 
		gui_logo2.height
	);  
	
	GUI.DrawTexture (rect_logo2, gui_logo2);  
	
	GUI.color = Color.white;
		
		
		
				GUI.DrawTexture(new Rect(380, 82, 182, 66), gui_score);
				
				// The two font styles are shared fields that this method and desenha_icone keep
				// changing, so each label uses whatever size, colour and alignment were set last
				// before it.
				font_aeromatics.normal.textColor = Color.black; 
				font_aeromatics.fontStyle = FontStyle.Italic;
				font_aeromatics.fontSize = 15;
				font_aeromatics.alignment = TextAnchor.UpperLeft; 
				
				font_quadrangle.fontSize = 16;
				font_quadrangle.normal.textColor = new Color(	 00f/256,	 00f/256,	 00f/256);
				GUI.Label(new Rect(390, 66, 150, 40), "CREDITS", font_quadrangle);
				
				font_quadrangle.normal.textColor = new Color(	 1f,	 0.88f,	 00f/256);
				font_quadrangle.fontStyle = FontStyle.Italic; 
				font_quadrangle.fontSize = 20;
				font_quadrangle.alignment = TextAnchor.LowerCenter; 
				// Same font style as the CREDITS label, restyled to large yellow centred text so
				// the total sits over the score panel.
				GUI.Label(new Rect(390, 38, 154, 95), bonus_total.ToString(), font_quadrangle);
				
				
				font_quadrangle.fontSize = 16;
				font_quadrangle.normal.textColor = new Color(	 00f/256,	 00f/256,	 00f/256);
				GUI.Label(new Rect(118,80,400,100), "SELECT A LEVEL", font_quadrangle);
				
		// These settings carry into the first desenha_icone call; later icons inherit whatever
		// font_quadrangle settings earlier calls left behind.
		font_quadrangle.fontSize = 18;
		font_quadrangle.normal.textColor = new Color(	 00f/256,	 0.88f,	 00f/256);
        
		Rect thumb_rect;
		// Four thumbnails per row, 122 units apart; the last argument is the credits needed to
		// unlock, rising 0, 5, 10, 20, 30, 40, 45, 50 from level 1 to 8.
		thumb_rect = new Rect(82, 186, 112, 95);
		desenha_icone( style_bt_level_1,  thumb_rect, 1, 0);
		
        
		thumb_rect = new Rect(204, 186,  112, 95);
		desenha_icone( style_bt_level_2 , thumb_rect, 2, 5);
		
        
		thumb_rect = new Rect(326, 186,  112, 95);
		desenha_icone( style_bt_level_3,  thumb_rect, 3, 10);
		
        
		thumb_rect = new Rect(448, 186,  112, 95);
		desenha_icone( style_bt_level_4,  thumb_rect, 4, 20);
		
		thumb_rect = new Rect(82, 290, 112, 95);
		desenha_icone( style_bt_level_5,  thumb_rect, 5, 30);
		
		thumb_rect = new Rect(204, 290, 112, 95);
		desenha_icone( style_bt_level_6,  thumb_rect, 6, 40);
		
        
		thumb_rect = new Rect(326, 290, 112, 95);
		desenha_icone( style_bt_level_7,  thumb_rect, 7, 45);
		
		thumb_rect = new Rect(448, 290, 112, 95);
		desenha_icone( style_bt_level_8,  thumb_rect, 8, 50);
		
		
	GUIStyle style_bt = new GUIStyle();
	style_bt.normal.background = gui_bt_menu0;
	style_bt.hover.background = gui_bt_menu1;
		
	GUI.color = Color.white;
	// Empty text with a tooltip name, so the button shows only its normal and hover background
	// textures.
	if(GUI.Button(new Rect(150, 412, 350, 50),new GUIContent("", "bt_main"), style_bt ))
	{
		// load_level plays the click and fades before the scene changes.
		StartCoroutine(load_level("Main"));
	}
	
	
	font_quadrangle.normal.textColor = new Color(	 00f/256,	 00f/256,	 00f/256);
	
	font_aeromatics.fontSize = 16;
	GUI.Label(new Rect(164, 386, 460, 24), "Make as fast as you can!", font_aeromatics);

	
	// Restoring the matrix keeps the scaling from affecting any GUI drawn after this method.
	GUI.matrix = svMat; // restorematrix before returning
		
}
/// <summary>
/// Draws one level thumbnail in one of three states and starts the level's scene when a clickable
/// one is pressed.
/// </summary>
void desenha_icone(GUIStyle _guistyle, Rect thumb_rect, int _level, int minimo_de_pontos)
{
	GUI.color = Color.white;
	// Level 1 has no previous level, so its own key is used instead of level 0.
	int nivel_anterior = _level-1;
	if(nivel_anterior <= 0)
	{
		nivel_anterior = 1;
	}
	
	// && binds tighter than ||: unlocked when bonus_total meets the minimum and the previous level
	// has a stored bonus, or when this is level 1 with no stored bonus. For example, level 3 with
	// minimum 10 opens once bonus_total is at least 10 and bonus_level_2 exists.
	if(	bonus_total>=minimo_de_pontos && PlayerPrefs.HasKey("bonus_level_" + nivel_anterior) || _level==1 && !PlayerPrefs.HasKey("bonus_level_1"))		  
	{
		// A stored bonus for this level counts as a record, so the button gets the credits and
		// time overlays.
		if(PlayerPrefs.HasKey("bonus_level_" + _level.ToString()))
		{
				if(GUI.Button(thumb_rect,new GUIContent("", "bt"+_level),_guistyle))
				{
					StartCoroutine( load_level("cenario" + _level.ToString()) );
				}
				
				//LEVEL COM RECORDE
				
				string txt_level = "level_"+_level.ToString();
				
				GUI.color = new Color(	0.2f,	0.2f,	0.2f, 0.8f);
				GUI.DrawTexture(new Rect(thumb_rect.x , thumb_rect.y+56, 108,20), tarja_preta);
				GUI.color = new Color(	0.2f,	1f,	0.2f);
				font_quadrangle.fontSize = 16;
				font_quadrangle.alignment = TextAnchor.LowerRight;
				// Shows the level's stored bonus as "+N"; the text tint comes from the green
				// GUI.color set above.
				GUI.Label(new Rect(thumb_rect.x + -3, thumb_rect.y + 11, 48, 64), "+"+PlayerPrefs.GetInt("bonus_"+txt_level).ToString(), font_quadrangle); 
				font_quadrangle.fontSize = 9;
				GUI.Label(new Rect(thumb_rect.x + 34, thumb_rect.y + 9, 65, 64), "Credits", font_quadrangle);
				
				
				string tempo;
				// GetFloat returns 0 for a missing key, giving "00:00:00". For 125.456 seconds,
				// ConvSecToTime gives "02:05" and ConvMillisToTime "45", so the label reads
				// "02:05:45".
				tempo = ConvSecToTime(PlayerPrefs.GetFloat("tempo_" + txt_level))+ ":" + ConvMillisToTime(PlayerPrefs.GetFloat("tempo_" + txt_level));
				
				GUI.color = new Color(	0.6f,	0.6f,	0.6f,0.8f);
				GUI.DrawTexture(new Rect(thumb_rect.x +1, thumb_rect.y + 76, 106,14), tarja_preta);
				GUI.Label(new Rect(thumb_rect.x +3, thumb_rect.y + 73, thumb_rect.width, thumb_rect.height), tempo, font_aeromatics);
				
		}
		else
		{
			             // Unlocked without a record: still clickable, with the unlocked icon
			             // drawn over the thumbnail.
			             if(GUI.Button(thumb_rect,new GUIContent("", "bt"+_level),_guistyle))
						{
							StartCoroutine( load_level("cenario" + _level.ToString()) );
						}
						
				
				//LEVEL comNDesbloqueado, mas SEM RECORDE
				GUI.color = Color.white;
				GUI.DrawTexture(new Rect(thumb_rect.x +1 , thumb_rect.y + 40, gui_ico_unlocked.width, gui_ico_unlocked.height), gui_ico_unlocked);
				
				
		}
	}
	else
	{
		
		
		// Locked: the normal background is drawn as a plain texture rather than a button, so it
		// takes no clicks; a dark bar, the lock icon at two thirds size and the required credits
		// are drawn on top.
		GUI.DrawTexture(thumb_rect, _guistyle.normal.background);
		GUI.color = new Color(	 0.2f,	 0.2f,	 0.2f, 0.8f);
		GUI.DrawTexture(new Rect(thumb_rect.x +1, thumb_rect.y +1, 106, 90), tarja_preta);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(thumb_rect.x+32, thumb_rect.y -0, gui_ico_locked.width/1.5f, gui_ico_locked.height/1.5f), gui_ico_locked);
		
		GUI.color = Color.white;
		font_quadrangle.fontSize = 20;
		font_quadrangle.alignment = TextAnchor.LowerCenter; 
		font_quadrangle.normal.textColor = new Color(	 1f,	 1f,	 0f);
		// Shows the minimum credits needed, not the player's current total.
		GUI.Label(new Rect(thumb_rect.x, thumb_rect.y+1, 105,64), minimo_de_pontos.ToString(), font_quadrangle);
		font_quadrangle.fontSize = 9;
		GUI.Label(new Rect(thumb_rect.x, thumb_rect.y + 12, 105, 64), "Credits", font_quadrangle);
		GUI.Label(new Rect(thumb_rect.x, thumb_rect.y + 22, 105, 64), "to unlock", font_quadrangle);
		
		
	
	}

}


void tween_logo2(Rect newCoordinates)
{
    rect_logo2 = newCoordinates;
}
/// <summary>
/// Only replaces the stored rect; OnGUI draws the panel with whatever value rect_painel1 holds at
/// the next GUI call.
/// </summary>
void tween_painel1(Rect newCoordinates)
{
    rect_painel1 = newCoordinates;
}


/// <summary>
/// Returns minutes and seconds as "mm:ss"; minutes wrap at 60 and hours are dropped. For example,
/// 3725 s gives 5 seconds and 62 minutes, wrapped to 2, so "02:05".
/// </summary>
string ConvSecToTime(float segundos)
{
	int seconds = Mathf.FloorToInt(segundos % 60);
	int minutes = Mathf.FloorToInt(segundos/60);
	int resultMinuto2 = Mathf.FloorToInt(minutes % 60);
	
	                            
	//DIMENSIONA SEGUNDOS, ACRESCENTANDO 0 A ESUQERDA, SE FOR DE 0 A 9
	
	string minut = ("0" + resultMinuto2.ToString()).Substring(("0" + resultMinuto2.ToString()).Length-2, 2);
	// Prepending "0" and keeping the last two characters pads single digits: 5 becomes "05", while
	// 12 becomes "012" and then "12".
	string sec = ("0" + seconds.ToString()).Substring(("0" + seconds.ToString()).Length - 2, 2);
		
	return minut+ ":" + sec;
}

/// <summary>
/// Works on the decimal text of the value, not on arithmetic, so the digits come from how the float
/// is written; the caller joins the result after the "mm:ss" from ConvSecToTime.
/// </summary>
string ConvMillisToTime(float tempo)
{
	//Corta os 2 primeiros digitos do MILLISEGUNDO
	string[] split = tempo.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
				
	string millisec = "00";
	if(split.Length > 1 )
	{
		// Keeps the first two digits after the point, padded with zeros. For example, 125.4 gives
		// "40" and 125.456 gives "45". The float is written in the invariant culture, so the
		// separator is always '.'; a whole number gives "00".
		millisec = (split[1]+"00").Substring(0,2);
	}
	else
		millisec = "00";
	
	return millisec;
}

} 
