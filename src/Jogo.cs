using UnityEngine;
using System.Collections;
using System.Globalization;

public class Jogo : MonoBehaviour {	
	
	public int level;
	
	public float alpha = 1f;
	
	private float tempo;
	private float tempo_delay;
	private bool tempo_ativo;
	
	private float tempo_bonus;
	public float tempo_limite=60;
	
	public bool ativo;
	
	private bool pula_abertura;
	
	private bool escreve_textolevel;
	
	private bool morto;
	private Texture2D tarja_preta;
	
	private bool fim;

	//pra fins de testes, coloquei estas variáveis
	GUIStyle font_quadrangle = new GUIStyle();
	GUIStyle font_aeromatics = new GUIStyle(); 
			
	//aqui vai indicar se o jogo pausou
		
	private bool paused;
	private bool paused_menu_ativo;
	
	
	
	// GUI do RELÓGIO
	public Texture2D gui_relogio;
	public Texture2D gui_relogio_2;
	public GUIStyle gui_style_relogio;
	private Rect rect_relogio;
	
	// GUI da tarja preta do relógio
	public Texture2D gui_tarjapreta;
	private Rect rect_tarjapreta;

	
	// GUI do TEXTO LOSE
	public Texture2D gui_txt_lose;
	private Rect rect_txt_lose;

	// GUI do BOTÃO RETRY
	public Texture2D gui_bt_retry0;
	public Texture2D gui_bt_retry1;
	private Rect rect_bt_retry;

	// GUI do BOTÃO SAIR DO JOGO
	public Texture2D gui_bt_quit0;
	public Texture2D gui_bt_quit1;
	private Rect rect_bt_quit;
	
	
	// GUI do TEXTO DE PAUSED
	public Texture2D gui_txt_paused;
	private Rect rect_txt_paused;

	// GUI do BOTÃO RESTART
	public Texture2D gui_bt_restart0;
	public Texture2D gui_bt_restart1;
	private Rect rect_bt_restart;

	// GUI do BOTÃO RESUME
	public Texture2D gui_bt_resume0;
	public Texture2D gui_bt_resume1;
	private Rect rect_bt_resume;

	// GUI do BOTÃO BACKTOMENU
	public Texture2D gui_bt_backtomenu0;
	public Texture2D gui_bt_backtomenu1;
	private Rect rect_bt_backtomenu;
	
	// GUI da cortina de pause
	public Texture2D gui_painelcortina_cima;
	public Texture2D gui_painelcortina_baixo;
	private Rect rect_painelcortina_cima;
	private Rect rect_painelcortina_baixo;
	
	
	private AudioClip sound_morte;
	
	private float camera_fov;
	
	private Vector3 camera_lookat;
	
	
	//---------	TWEENS		----------
	
	
	private void tween_relogio(Rect newCoordinates) {
		rect_relogio = newCoordinates;
	}
	
	private void tween_tarjapreta(Rect newCoordinates) {
		rect_tarjapreta = newCoordinates;
	}

	private void tween_bt_retry(Rect newCoordinates) {
		rect_bt_retry = newCoordinates;
	}

	private void tween_bt_quit(Rect newCoordinates) {
		rect_bt_quit = newCoordinates;
	}
	
	private void tween_txt_lose(Rect newCoordinates) {
		rect_txt_lose = newCoordinates;
	}	
	
	private void tween_bt_restart(Rect newCoordinates) {
		rect_bt_restart = newCoordinates;
	}

	private void tween_bt_resume(Rect newCoordinates) {
		rect_bt_resume = newCoordinates;
	}

	private void tween_bt_backtomenu(Rect newCoordinates) {
		rect_bt_backtomenu = newCoordinates;
	}

	private void tween_txt_paused(Rect newCoordinates) {
		rect_txt_paused = newCoordinates;
	}	
	
	private void tween_painelcortina_cima(Rect newCoordinates) {
		rect_painelcortina_cima = newCoordinates;
	}
	
	private void tween_painelcortina_baixo(Rect newCoordinates) {
		rect_painelcortina_baixo = newCoordinates;
	}
	
	private void tween_camera_fov(float newCoordinates) {
		GameObject.Find("Camera").camera.fieldOfView = newCoordinates;
	}
	
	private void tween_camera_lookat(Vector3 newCoordinates) {
		GameObject.Find("Camera").camera.transform.LookAt(newCoordinates);
	}

	
	
	// Use this for initialization
	void Start () {
	
		// verifica se estamos no fim....
		
		if(Application.loadedLevelName == "fim") {
			fim = true;
		}
	
		// zera as posicoes fora da tela de todos os elementos
		
		rect_tarjapreta = new Rect(-100,-100,0,0);
		rect_relogio = new Rect(-100,-100,0,0);
		

		// CARREGA AS IMAGENS DA GUI AQUI!

		// GUI lose (mensagem que aparece quando você perde
		
		gui_txt_lose = (Texture2D)Resources.Load("GUI/gui_txt_lose", typeof(Texture2D));
		
		// GUI retry (botão esquerdo do painel de perda)

		gui_bt_retry0 = (Texture2D)Resources.Load("GUI/gui_bt_retry0", typeof(Texture2D));
		gui_bt_retry1 = (Texture2D)Resources.Load("GUI/gui_bt_retry1", typeof(Texture2D));

		// GUI quit (botão direito do painel de perda)

		gui_bt_quit0 = (Texture2D)Resources.Load("GUI/gui_bt_quit0", typeof(Texture2D));
		gui_bt_quit1 = (Texture2D)Resources.Load("GUI/gui_bt_quit1", typeof(Texture2D));
		
		// GUI paused (mensagem que aparece quando o jogo pausa)
		
		gui_txt_paused = (Texture2D)Resources.Load("GUI/gui_txt_paused", typeof(Texture2D));
		
		// GUI restart (botão superior do pause menu)

		gui_bt_restart0 = (Texture2D)Resources.Load("GUI/gui_bt_restart0", typeof(Texture2D));
		gui_bt_restart1 = (Texture2D)Resources.Load("GUI/gui_bt_restart1", typeof(Texture2D));

		// GUI resume (botão intermediário do pause menu)

		gui_bt_resume0 = (Texture2D)Resources.Load("GUI/gui_bt_resume0", typeof(Texture2D));
		gui_bt_resume1 = (Texture2D)Resources.Load("GUI/gui_bt_resume1", typeof(Texture2D));

		// GUI backtomenu (botão inferior do pause menu)

		gui_bt_backtomenu0 = (Texture2D)Resources.Load("GUI/gui_bt_backtomenu0", typeof(Texture2D));
		gui_bt_backtomenu1 = (Texture2D)Resources.Load("GUI/gui_bt_backtomenu1", typeof(Texture2D));

		
		// GUI cortina (imagem que aparece no pause menu)

		gui_painelcortina_cima = (Texture2D)Resources.Load("GUI/gui_painelpause", typeof(Texture2D));
		// Top and bottom curtains use one texture.
		gui_painelcortina_baixo = gui_painelcortina_cima;
		
		// GUI RELÓGIO (relógio que aparece in-game)
		
		gui_relogio = (Texture2D)Resources.Load("GUI/gui_relogio", typeof(Texture2D));
		gui_relogio_2 = (Texture2D)Resources.Load("GUI/gui_relogio_2", typeof(Texture2D));
		
		// GUI TARJA PRETA (imagem que serve de fundo ao relógio)
		
		gui_tarjapreta = (Texture2D)Resources.Load("GUI/gui_tarjapreta", typeof(Texture2D));
				
		// fontes do jogo
		
		font_quadrangle.font = (Font)Resources.Load("Fonts/quadrangle", typeof(Font));
		font_quadrangle.normal.textColor = Color.white;
		
		font_aeromatics.font = (Font)Resources.Load("Fonts/aeromatics", typeof(Font));
		font_aeromatics.normal.textColor = Color.white;
				
				
		// sons
		
		sound_morte = Resources.Load("Sounds/Morte1") as AudioClip;		
			
		// inicializando os styles		
		
		gui_style_relogio.normal.background = gui_relogio;
		gui_style_relogio.hover.background = gui_relogio_2;		
			
		Debug.Log(this.level);
		
		//criando a tarja preta que aparece por cima do level (efeito de transição)
		
		tarja_preta = new Texture2D(1, 1);
		tarja_preta.SetPixel(0, 0, Color.white);
		tarja_preta.Apply();
		
		// adiciona o script que faz o efeito de transição na camera voadora....
		if(!fim) GameObject.Find("CameraVoadora").AddComponent(typeof(CameraFade));
		if(!fim) ((CameraFade)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),0f);
		
		// inicializa a corrotina do começo.
		if(!fim) StartCoroutine(executar_abertura());
		
	} //end Start
	
	
	// rotina que executa a abertura de todos os levels
	
	IEnumerator executar_abertura() {
		
		// desativa a camnera 1 e ativa a camera voadora --> faz o fade in (fim da tarja preta) --> executa as animacoes da abertura --> ativa a camera 1, desativa a camera voadora e faz o fade out (inicio da tarja preta) do jogo....
		
		GameObject.Find("MusicManager_Old").SendMessage("Play",SendMessageOptions.DontRequireReceiver);
		
		GameObject.Find("Camera").camera.enabled = false;
		GameObject.Find("CameraVoadora").camera.enabled = true;
		
		// faz o fade out da tela 
		GameObject.Find("CameraVoadora").AddComponent(typeof(CameraFade));
		((CameraFade)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),0f);
		
		if(!GameObject.Find("CameraVoadora").GetComponent(typeof(CameraVoadora))) {
			GameObject.Find("CameraVoadora").AddComponent(typeof(CameraVoadora));
		}
		
		// fade in na tela
		((CameraFade)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,0f),3);

		// While the main camera is disabled, OnGUI draws the letterbox bars and this level title.
		escreve_textolevel = true;
		
		// pula_abertura skips each wait so the whole opening runs in one frame; the order of
		// camera switches and fades stays the same either way.
		if(!pula_abertura) yield return new WaitForSeconds(5);
		
		
		// fade out na tela
		((CameraFade)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),1);			
		
		if(!pula_abertura) yield return new WaitForSeconds(1);
		
		escreve_textolevel = false;
		
		GameObject.FindGameObjectWithTag("MainCamera").camera.fieldOfView = 14;
		GameObject.FindGameObjectWithTag("MainCamera").camera.nearClipPlane = 1f;
		GameObject.FindGameObjectWithTag("MainCamera").camera.farClipPlane = 1000f;
		
		GameObject.FindGameObjectWithTag("MainCamera").transform.position = new Vector3(37.3f,12,-11.8f);
		GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(new Vector3(35.6f, 297.9f,0));
		
		iTween.RotateTo(GameObject.FindGameObjectWithTag("MainCamera"), iTween.Hash("time",2, "delay",0, "position", new Vector3(28,315,0),"easetype",iTween.EaseType.easeOutExpo));
		
		iTween.MoveTo(GameObject.FindGameObjectWithTag("MainCamera"), iTween.Hash("time",2, "delay",0.2f, "position", new Vector3(37.3f,25.3f,-11.8f),"easetype",iTween.EaseType.easeOutExpo));
		
		GameObject.Find("CameraVoadora").camera.enabled = false;
		GameObject.Find("Camera").camera.enabled = true;

		// adiciona o script que faz o efeito de transição na camera principal....
		GameObject.Find("Camera").AddComponent(typeof(CameraFade));
		((CameraFade)GameObject.Find("Camera").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),0f);
		((CameraFade)GameObject.Find("Camera").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,0f),1);
		// Removed so the flying camera's fade does not stay over the screen; the main camera's
		// fade is removed after its 1 second fade ends.
		Destroy(GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade)));
		
		if(!pula_abertura) yield return new WaitForSeconds(1);
		
		Destroy(GameObject.Find("Camera").GetComponent(typeof(CameraFade)));	
		
		// The ball is lifted one unit and then sprung back to its saved position while scaling up
		// to 0.6, so it appears to drop into place.
		Vector3 Player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
		Vector3 Player_pos_inicial = new Vector3(Player_pos.x, Player_pos.y + 1,Player_pos.z);

		// POSICIONA A BOLINHA FORA DE CENA. 
		GameObject.FindGameObjectWithTag("Player").transform.position = Player_pos_inicial;
		// APARECIMENTO DA BOLINHA (utilizando tween)
		
		iTween.ScaleTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",1f, "delay",0f, "scale", new Vector3(.6f,.6f,.6f),"easetype",iTween.EaseType.easeOutBack));
		
		iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",0.5f, "delay",0f, "position", Player_pos,"easetype",iTween.EaseType.spring));
		
		if(!pula_abertura) yield return new WaitForSeconds(1);
		
		// ativa o jogo de fato...
		
		ativo = true;
		
		paused = false;
		
		// mostra o relógio com suas animações
		 
		StartCoroutine(relogio_mostra());
		
		// manda zerar o tempo do jogo 
		
		tempo = 0;
		tempo_delay = 0;
		tempo_bonus = 0;
		
		GameObject.FindGameObjectWithTag("MainCamera").camera.transform.rotation.SetLookRotation(new Vector3(5,0,5));
		
	} //end executar_abertura
	
	
	private void update_lookAt() {
		
		GameObject.Find("Camera").camera.transform.LookAt(new Vector3(5,0,5));
		
	}
	
	
	/// <summary>
	/// Starts the clock slide-in, then the black strip 0.2 seconds later; the clock only starts
	/// running after 0.5 seconds, while the slide is still finishing.
	/// </summary>
	public IEnumerator relogio_mostra() {
	
		// IMPORTACÃO ===>
		/*
			isto é uma coroutine, feita pra as funções de tween não se mexerem todas juntas... ela vai delay progressivo de executando cada uma! 
		*/
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(-300,384,284,101),"to", new Rect(0,384,284,101),"time",0.8f,"delay",0f,"onupdate","tween_relogio","easetype",iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(0,650,gui_tarjapreta.width,gui_tarjapreta.height),"to", new Rect(0,438,gui_tarjapreta.width,gui_tarjapreta.height),"time",0.8f,"delay",0.2f,"onupdate","tween_tarjapreta","easetype",iTween.EaseType.easeInOutExpo));		
		
		//tween elements on screen

		
		yield return new WaitForSeconds(0.5f);
		tempo_ativo = true;
		ativo = true;
		
		
		
	} // end relogio_mostra
	
	/// <summary>
	/// Stops the clock and blocks play at once, then slides the clock and strip off screen; the
	/// Update branch keeps tempo frozen from here.
	/// </summary>
	public void relogio_oculta() {
		
		tempo_ativo = false;
		ativo = false;
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(0,384,284,101),"to", new Rect(-300,384,284,101),"time",0.5f,"delay",0f,"onupdate","tween_relogio","easetype",iTween.EaseType.easeInOutExpo));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(0,438,gui_tarjapreta.width,gui_tarjapreta.height),"to", new Rect(0,650,gui_tarjapreta.width,gui_tarjapreta.height),"time",0.8f,"delay",0f,"onupdate","tween_tarjapreta","easetype",iTween.EaseType.easeInOutExpo));		
		
	} //end relogio_oculta	
	
	
	// pausa!
	
	
	// abrir = 1 significa "abrir menu" e abre_relogio_ao_fechar é uma variavel que verifica se o chamamento foi feito por um invocador de pausa que exige a ativação do jogo..... mas que não é o btn_resume
	
	public IEnumerator executar_pause_menu(int abrir, bool abre_relogio_ao_fechar) {
		
		Debug.Log("opa");
		
		// primeiro testa se é pra abrir ou fechar o menu...
		
		// ############################################################
		// #################   CONFIGURAÇÃO   #########################
		
		if(abrir == 1) {
			
			ativo = false;
			paused = true;
			
			relogio_oculta();
			
			//aqui é o musical de pause
			GameObject.Find("MusicManager_Old").gameObject.SendMessage("call_FadeOutMusic",SendMessageOptions.DontRequireReceiver);
			
			//aqui atribui os valores iniciais dos rect's
			
			rect_painelcortina_cima = new Rect(	0 ,	- 350 ,	620 ,	391	);
			rect_painelcortina_baixo = new Rect(	0 ,	600 ,	640 ,	344	);
			
			rect_txt_paused = new Rect(	180 ,	-280 ,	gui_txt_paused.width ,	gui_txt_paused.height	);
			
			rect_bt_resume = new Rect(	100 ,	500 ,	350 ,	46	);
			rect_bt_restart = new Rect(	100 ,	550 ,	350 ,	46	);
			// Back-to-menu starts at the same off-screen spot as restart; the tweens below
			// separate them.
			rect_bt_backtomenu = new Rect(	100 ,	550 ,	350 ,	46	);
			
			
			// ###########################################################
			// ##################  TWEENS  DE  ABERTURA  #################
			
		
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(	10 ,	- 350 , 620,391),"to", new Rect(	10, -126, 620,391),"time",0.8f,"delay",0f,"onupdate","tween_painelcortina_cima","easetype",iTween.EaseType.bounce));		
			
			
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(	10 , 600 ,620,344),"to", new Rect(	10 , 254, 620,344),"time",0.8f,"delay",0f,"onupdate","tween_painelcortina_baixo","easetype",iTween.EaseType.bounce));		
			
			yield return new WaitForSeconds(.5f);
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(180,-280,gui_txt_paused.width, gui_txt_paused.height),"to", new Rect(180,80,gui_txt_paused.width, gui_txt_paused.height),"time",0.5f,"delay",0f,"onupdate","tween_txt_paused","easetype",iTween.EaseType.spring));

			// Buttons enter 0.2 seconds apart; clicks are only accepted after paused_menu_ativo is
			// set once the 0.8 second wait ends, so a button cannot fire mid-animation.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,500,350,46),"to", new Rect(146,180,350,46),"time",0.3f,"delay",0.2f,"onupdate","tween_bt_resume","easetype",iTween.EaseType.spring));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,550,350,46),"to", new Rect(146,280,350,46),"time",0.3f,"delay",0.4f,"onupdate","tween_bt_restart","easetype",iTween.EaseType.spring));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,550,350,46),"to", new Rect(146,340,350,46),"time",0.3f,"delay",0.6f,"onupdate","tween_bt_backtomenu","easetype",iTween.EaseType.spring));
			
			yield return new WaitForSeconds(.8f);
			
			paused_menu_ativo = true;
		}
	
		// ############################################################
		// #################   FECHAMENTO   #########################
	
		if(abrir == 0) {
			
			// Cleared first so no button can be pressed again while the menu closes.
			paused_menu_ativo = false;
			
			//aqui é o musical de pause
			GameObject.Find("MusicManager_Old").gameObject.SendMessage("call_FadeInMusic",SendMessageOptions.DontRequireReceiver);
			
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,340,350,46),"to", new Rect(146,550,350,46),"time",0.2f,"delay",0f,"onupdate","tween_bt_backtomenu","easetype",iTween.EaseType.easeInExpo));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,280,350,46),"to", new Rect(146,550,350,46),"time",0.2f,"delay",0.1f,"onupdate","tween_bt_restart","easetype",iTween.EaseType.easeInExpo));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(146,180,350,46),"to", new Rect(146,550,350,46),"time",0.2f,"delay",0.2f,"onupdate","tween_bt_resume","easetype",iTween.EaseType.easeInExpo));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(180,80,gui_txt_paused.width, gui_txt_paused.height),"to", new Rect(180,-280,gui_txt_paused.width, gui_txt_paused.height),"time",0.2f,"delay",0.3f,"onupdate","tween_txt_paused","easetype",iTween.EaseType.easeInExpo));
			
			yield return new WaitForSeconds(.3f);

		
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(	10 ,	- 126 , 620,391),"to", new Rect(	10, -450, 620,391),"time",0.4f,"delay",0f,"onupdate","tween_painelcortina_cima","easetype",iTween.EaseType.easeInExpo));		
			
			
			iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(	10 , 254 ,620,344),"to", new Rect(	10 , 600, 620,344),"time",0.4f,"delay",0f,"onupdate","tween_painelcortina_baixo","easetype",iTween.EaseType.easeInExpo));		
			//tween elements off screen


			
			if(abre_relogio_ao_fechar) {
				StartCoroutine(relogio_mostra());
				paused = false;
			}
				
			
		}
		
	} //end executar_pause_menu
	
			//_________________________________________________________________________________
// ##### RESTART #####

	public IEnumerator executar_restart() {
		
		Debug.Log("restartando");
		
		// A restart from the pause menu closes the menu first; after death there is no menu to
		// close.
		if(!morto) {
			
			StartCoroutine(executar_pause_menu(0,false));
			
		}
		
		// The fade component is added only if missing, so repeated calls do not stack fades.
		if(!GameObject.Find("Camera").GetComponent(typeof(CameraFade))) {
			GameObject.Find("Camera").AddComponent(typeof(CameraFade));
		}
		// fade in na tela
		((CameraFade)GameObject.Find("Camera").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),.5f);		
		
		if(morto) {
			yield return new WaitForSeconds(.5f);	
		}
		
		// Reloads the current scene, so a restart gets fresh state from Start.
		Application.LoadLevel(Application.loadedLevelName);
		
		if(!morto)
			StartCoroutine(executar_abertura());
		
	} //end executar_restart	
	
	
	
		// ##############################################################
	// #####################   LEVELMENU   ################################
	
	public IEnumerator executar_levelmenu() {
		
		Debug.Log("levelmenu");

		if(!GameObject.Find("Camera").GetComponent(typeof(CameraFade))) {
			GameObject.Find("Camera").AddComponent(typeof(CameraFade));
		}
		// fade in na tela
		((CameraFade)GameObject.Find("Camera").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,1f),0f);
		
		
		// sai pausado? executa animação de sair do pausado...
		if(!morto) {
			
			StartCoroutine(executar_pause_menu(0,false));
			
		}				

		// Waits for the close animation of the pause menu before leaving the scene.
		yield return new WaitForSeconds(.8f);

		Application.LoadLevel("LevelMenu");
		
	} //end executar_LevelMenu		
	
	
	// #####################   MORTE   #####################################
	
	public IEnumerator executar_morte() {
		
		//bloqueia o jogo e tira o relógio
		
		ativo = false;
		relogio_oculta();
		
		//fecha mais a lente da camera e aborta os elementos da cena....
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("Camera").camera.fieldOfView,"to", 10,"time",1f,"delay",0f,"onupdate","tween_camera_fov","easetype",iTween.EaseType.easeInOutExpo));	
		
		
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("Camera").camera.fieldOfView,"to", 10,"time",1f,"delay",0f,"onupdate","tween_camera_fov","easetype",iTween.EaseType.easeInOutExpo));	
		
		// Stops the ball's running tweens so it stays where it died.
		iTween.Stop(GameObject.FindGameObjectWithTag("Player"));
		
		iTween.ShakePosition(GameObject.Find("CameraVoadora"), iTween.Hash("time",0.4f, "amount", new Vector3(0.1f,0.1f,0.1f)));
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject.FindGameObjectWithTag("Player").gameObject.renderer.enabled = false;
		
		yield return new WaitForSeconds(0.5f);
		
		((CameraVoadora)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraVoadora))).Voando = false;
		((CameraVoadora)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraVoadora))).LookAt_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
		((CameraVoadora)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraVoadora))).LookAt = true;

		GameObject.Find("CameraVoadora").camera.fieldOfView = 15;
		iTween.MoveTo(GameObject.Find("CameraVoadora"), iTween.Hash("time",2, "position", new Vector3(30,5,-10),"easetype",iTween.EaseType.easeOutSine));
		
		GameObject.Find("Camera").camera.enabled = false;
		GameObject.Find("CameraVoadora").camera.enabled = true;
		
		// finaliza o ambiente do jogo (sumindo com a bolinha, sombra e sem reposicionar)
		
		Destroy(GameObject.Find("Sombra"));
		
		Debug.Log("***************");
		Debug.Log("FIIIIM DE JOGO");
		Debug.Log("***************");
		
		// Set only after the camera switch, since the lose screen in OnGUI needs both morto and
		// the flying camera enabled.
		morto = true;
		
		// coloca a interface de perda la
		
		yield return new WaitForSeconds(2);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(-300,130,400,73),"to", new Rect(120,130,400,73),"time",0.8f,"delay",0f,"onupdate","tween_txt_lose","easetype",iTween.EaseType.easeOutBack));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(-300,240,350,46),"to", new Rect(140,240,350,46),"time",0.5f,"delay",0.3f,"onupdate","tween_bt_retry","easetype",iTween.EaseType.easeOutBack));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Rect(-300,300,350,46),"to", new Rect(140,300,350,46),"time",0.5f,"delay",0.5f,"onupdate","tween_bt_quit","easetype",iTween.EaseType.easeOutBack));
		
		
		if(!GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))) {
			GameObject.Find("CameraVoadora").AddComponent(typeof(CameraFade));
		}
		((CameraFade)GameObject.Find("CameraVoadora").GetComponent(typeof(CameraFade))).StartFade(new Color(0f,0f,0f,.6f),4f);
		

		GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(sound_morte,5);
		
	}	//end executar_morte()
	
	
	// #####################   JOGO CONCLUIDO   #####################################
	
	public IEnumerator executar_jogoconcluido() {
		
		ativo = false;
		
		yield return new WaitForSeconds(.3f);
		// The Player component is removed so the ball stops reacting while it flies up and
		// shrinks.
		Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player)));
		
		Vector3 Player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
			
		iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",0.5f,"position", new Vector3(Player_pos.x, Player_pos.y + 15,Player_pos.z),"easetype",iTween.EaseType.easeInSine));
		
		iTween.ScaleTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",0.5f,"scale", new Vector3(0.0f,0.0f,0.0f)));

		yield return new WaitForSeconds(1);	

		Application.LoadLevel("Fim");
		Debug.Log("***************");
		Debug.Log("FIIIIM DE JOGO");
		
	}	// end executar_jogoconcluido	
	
	
	// ############################## GRAVAR PONTUAÇÃO #####################
	
	public IEnumerator executar_gravarpontos() {
						
		// The level number is taken as everything after the first 7 characters of the scene name,
		// so "cenario3" saves under bonus_level_3. A scene name shorter than 7 characters throws
		// here; the bonus is floored, so 12.9 is stored as 12.
		PlayerPrefs.SetInt("bonus_level_"+Application.loadedLevelName.Substring(7,(Application.loadedLevelName.Length-7)), Mathf.FloorToInt(tempo_bonus));
		
		// apenas para testes de posteriores implementações... 
		
		PlayerPrefs.SetFloat("tempo_level_"+Application.loadedLevelName.Substring(7,(Application.loadedLevelName.Length-7)), tempo);

		ativo = false;
		
		yield return new WaitForSeconds(.3f);
		Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player)));
		
		Vector3 Player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
			
		iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",2f,"delay",0, "position", new Vector3(Player_pos.x, Player_pos.y + 35,Player_pos.z),"easetype",iTween.EaseType.easeInSine));
		
		iTween.ScaleTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("time",1f,"delay",0.2f ,"scale", new Vector3(0.0f,0.0f,0.0f)));

		yield return new WaitForSeconds(2);	
		
		// Only the scene "cenario8" goes to the ending scene; every other level returns to the
		// level menu.
		if(Application.loadedLevelName == "cenario8") {
			
			Application.LoadLevel("fim");
			
		} else {
		
			Application.LoadLevel("LevelMenu");
		
		}
		
		yield return true;
		
	}	// end executar_gravarpontos	
	
	
	
	
	// ---------- INTERFACE DO JOGO ----------
	
	void OnGUI () 
	{
		
		Matrix4x4 svMat, resMat;
	    int screenWidth = 640, screenHeight = 480;
	    svMat = GUI.matrix;
	    // All GUI coordinates in this class are laid out for a 640x480 screen and scaled to the
	    // real one. Example: on 1280x960 every rect is drawn at twice its size and position.
	    resMat = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (1.0f*Screen.width/screenWidth,1.0f*Screen.height/screenHeight, 1));
	    GUI.matrix = resMat;
		
		
		//inicializa os styles 
		
		GUIStyle style_bt_restart_base = new GUIStyle(); 
		
		style_bt_restart_base.normal.background = gui_bt_restart0;
		style_bt_restart_base.hover.background = gui_bt_restart1;
	// ----  TARJA DE COMEÇO E FINAL DO LEVEL ----
		
		
		
		if(!((Camera)GameObject.Find("Camera").GetComponent("Camera")).enabled) {	// bloqueada enquanto ainda não tiver aparecido de fato a cena...
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0f,0f, screenWidth,60f), tarja_preta);
			
			GUI.color = new Color(0.2f,0.2f,0.2f,0.6f);
			
			if(escreve_textolevel) {
				
				font_quadrangle.fontSize = 24;
				
				GUI.DrawTexture(new Rect(0f,224f,screenWidth,32f), tarja_preta);
				GUI.color = new Color(1f,1f,1f,1f);
				// Same 7-character cut of the scene name as the saved keys, so "cenario1" shows
				// "Level 1".
				GUI.Label(new Rect(260,224,640,40),"Level "+Application.loadedLevelName.Substring(7,(Application.loadedLevelName.Length-7)),font_quadrangle);
				
				if(Application.loadedLevelName == "cenario1") {
					
					font_aeromatics.alignment = TextAnchor.MiddleCenter;
					font_aeromatics.fontSize = 14;
					
					GUI.Label(new Rect(0,314,screenWidth,40),"Use ARROW KEYS to move the ball!",font_aeromatics);
					
					
				}
			}
			
			
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0f,420f, screenWidth,60f), tarja_preta);
			
		}
		
		// ----- INTERFACE DE PERDA ----
		
				if(morto && GameObject.Find("CameraVoadora") && ((Camera)GameObject.Find("CameraVoadora").GetComponent("Camera")).enabled) {
			
			GUI.color = Color.white;
			GUI.depth = -1000;
			
			GUIStyle style_bt_retry = new GUIStyle();
			GUIStyle style_bt_quit = new GUIStyle();
			
			style_bt_retry.normal.background = gui_bt_retry0;
			style_bt_retry.hover.background = gui_bt_retry1;
			
			style_bt_quit.normal.background = gui_bt_quit0;
			style_bt_quit.hover.background = gui_bt_quit1;
			
			if (GUI.Button(rect_bt_retry, "", style_bt_retry)) {
				Debug.Log("retry");
				StartCoroutine(executar_restart());
			} // end bt_retry	
		
			// sair do jogo
		
			if (GUI.Button(rect_bt_quit, "", style_bt_quit)) {
				
				Application.LoadLevel("LevelMenu");
			
			} // end bt_quit
			
			
			GUI.DrawTexture(rect_txt_lose, gui_txt_lose);
			
			
		} // end morto
		
		
		// esta textura/imagem fica fora dos ifs pois elas estão sempre aparecendo, independente do estado do jogo...
		
		GUI.DrawTexture(rect_tarjapreta, gui_tarjapreta);
		
		
		

		// Clicking the clock opens the pause menu and later lets the clock come back on closing.
		if (GUI.Button(rect_relogio,"",gui_style_relogio)) {  //STATUS  1== pause menu-->abre // 0 == fecha pause menu
				
		      StartCoroutine(executar_pause_menu(1,true));
		      
		}
		
		

		// tempo_bonus counts down as tempo_limite minus tempo. Once tempo passes the limit it is
		// pinned to 0 and stays there, so it is never shown or saved below 0. Example: limit 60,
		// tempo 61.5 gives 0.
		if(tempo_limite - tempo < 0) {
			
			tempo_bonus = 0;
			
		} else {
		
			tempo_bonus = tempo_limite - tempo;
		
		}
		
		
		
		font_quadrangle.normal.textColor = new Color(1,1,1);
		font_quadrangle.fontStyle = FontStyle.Italic;
		font_quadrangle.fontSize = 20;
		
		GUI.Label(new Rect(rect_tarjapreta.x+394,rect_tarjapreta.y+5,300,40),"Credits",font_quadrangle);
		
		font_aeromatics.normal.textColor = new Color(1,(250/255f),(70/255f));
		font_aeromatics.fontStyle = FontStyle.Italic;
		font_aeromatics.fontSize = 40;
		font_aeromatics.alignment = TextAnchor.UpperLeft;
		
		font_aeromatics.normal.textColor = new Color(1,0,(70/255f));
		
		// Below 20 seconds of bonus the number blinks: the yellow colour shows for two thirds of
		// each 0.6 second cycle (remainder above 0.2), the red set just above for the rest.
		// Exactly 20 matches no branch and stays red.
		if(tempo_bonus<20 && tempo_bonus >0) {
			
			if(tempo_bonus % 0.6f > 0.2f ) {
				
				font_aeromatics.normal.textColor = new Color(1,(250/255f),(70/255f));
			}
			
		} else if(tempo_bonus == 0) {
			
				font_aeromatics.normal.textColor = new Color(1,(250/255f),(70/255f));
			
		} else if(tempo_bonus > 20) {
			
				font_aeromatics.normal.textColor = new Color(1,(250/255f),(70/255f));			
			
		}
		
		
		
		
		GUI.Label(new Rect(rect_tarjapreta.x+518,rect_tarjapreta.y-10,150,40),Mathf.FloorToInt(tempo_bonus).ToString(),font_aeromatics);
		
		// RELÓGIO!
		
		if(tempo_bonus == 0) {
		
		font_aeromatics.normal.textColor = new Color(0,0,0);
		
		} else {
			
		font_aeromatics.normal.textColor = new Color(0,0,0);
		
		}
		font_aeromatics.fontStyle = FontStyle.Italic;
		
		
		
		font_aeromatics.fontSize = 32;
		
		GUI.Label(new Rect(rect_relogio.x+90,rect_relogio.y+39,300,40),ConvSecToTime(tempo),font_aeromatics);
		
		font_aeromatics.fontSize = 16;
		
		GUI.Label(new Rect(rect_relogio.x+216,rect_relogio.y+55,300,40),"."+ConvMillisToTime(tempo),font_aeromatics);

		
		
		
		// INTERFACE DO JOGO QUANDO O JOGO FICA PAUSADO!
		
		
		
		
		if(!ativo) {
				
				GUI.color = Color.white;
				
				GUIStyle style_bt_resume = new GUIStyle();
				GUIStyle style_bt_restart = new GUIStyle(); 
				GUIStyle style_bt_backtomenu = new GUIStyle();
				
				style_bt_resume.normal.background = gui_bt_resume0;
				style_bt_resume.hover.background = gui_bt_resume1;
				
				style_bt_restart.normal.background = gui_bt_restart0;
				style_bt_restart.hover.background = gui_bt_restart1;
				
				style_bt_backtomenu.normal.background = gui_bt_backtomenu0;
				style_bt_backtomenu.hover.background = gui_bt_backtomenu1;
				
				GUI.DrawTexture(rect_painelcortina_cima, gui_painelcortina_cima);
				
				GUI.DrawTexture(rect_painelcortina_baixo, gui_painelcortina_baixo);
				
				GUI.DrawTexture(rect_txt_paused, gui_txt_paused);
				
				// botão de resumir 
				if (GUI.Button(rect_bt_resume, "", style_bt_resume) && paused_menu_ativo) {
		      StartCoroutine(executar_pause_menu(0,true));
				} // end bt_resume
				
				// botão de recomeçar 
				if (GUI.Button(rect_bt_restart, "", style_bt_restart) && paused_menu_ativo) {
		      StartCoroutine(executar_restart());
				}	// end bt_restart
				
				
				// voltar para o levelmenu
				if (GUI.Button(rect_bt_backtomenu, "", style_bt_backtomenu) && paused_menu_ativo) {
		      StartCoroutine(executar_levelmenu());
				}	// end bt_backtomenu
				
			} else {
				
			} // emd PAUSED
			
			
			// On the scene named "fim" the opening is never run; this draws a fixed letterbox with
			// the ending title instead.
			if(fim) {
			
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0f,0f, screenWidth,60f), tarja_preta);
			
			GUI.color = new Color(0.2f,0.2f,0.2f,0.6f);
			
				
				
			GUI.DrawTexture(new Rect(0f,224f,screenWidth,32f), tarja_preta);
			GUI.color = new Color(1f,1f,1f,.8f);
			GUI.Label(new Rect(280,224,640,40),"FIM",font_quadrangle);

			
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0f,420f, screenWidth,60f), tarja_preta);
			
		}
		
		
	} //end OnGUI
	
	
	// ---------- PARTE PRINCIPAL --------------
	
	// Update is called once per frame
	void Update () {
		
		// While dead, a new random drift of the flying camera is started only when no iTween is
		// left on it, so moves never stack; each move lasts 8 to 16 seconds after a 2 to 3 second
		// delay, ending inside x 0..40, z -40..0 at height 10.
		if(morto && GameObject.Find("CameraVoadora").camera.enabled && !GameObject.Find("CameraVoadora").GetComponent(typeof(iTween))) {
			iTween.MoveTo(GameObject.Find("CameraVoadora"), iTween.Hash("time",Random.value*8+8, "delay",Random.value + 2, "position",new Vector3(Random.value*40,10,Random.value*-40),"easetype",iTween.EaseType.easeInOutSine));		
		}
	
		// The clock only advances while shown, playing and not paused; otherwise tempo_delay is
		// pushed forward each frame so that on resume tempo continues from where it stopped
		// instead of jumping by the paused duration. Example: tempo 12 at Time.time 30, paused
		// until 40, tempo_delay becomes 28 and tempo resumes at 12.
		if(tempo_ativo && ativo && !paused) {
			tempo = Time.time-tempo_delay;
		}	else {
			tempo_delay = (Time.time-tempo);
		}
		
	}	// end Update	
	
	
	// ---------- FUNÇÕES DO JOGO -------------- 
	
	public string ConvSecToTime(float segundos) {
		
		int segundos2 = Mathf.FloorToInt(segundos%60);
		int minutos = Mathf.FloorToInt(segundos/60);
		
		int minutos2 = Mathf.FloorToInt(minutos%60);
		
		// Prefixing "0" and keeping the last two characters pads to two digits: 5 becomes "05", 12
		// becomes "12". Minutes wrap at 60, so 3725 seconds shows "02:05".
		string minuto = ("0" + minutos2.ToString()).Substring(("0" + minutos2.ToString()).Length - 2, 2);
		string segundo = ("0" + segundos2.ToString()).Substring(("0" + segundos2.ToString()).Length - 2, 2);
		
		return (minuto+":"+segundo);
		
	} // ConvSecToTime
	
	// converte os milissegundos
	public string ConvMillisToTime(float tempo) {
		
		// The invariant culture makes the decimal separator always '.', whatever the device
		// locale. The first two digits after it are shown, padded with zeros: 12.5 gives "50", a
		// whole 12 gives "00". A value printed in exponent form would not split as expected.
		string[] pontoflotante = tempo.ToString(CultureInfo.InvariantCulture).Split('.');
		
		string milissegundos = "00"; 
		
		if(pontoflotante.Length > 1) {
			
			milissegundos = (pontoflotante[1]+"00").Substring(0,2);
		} else {
			
			milissegundos = "00";
		}
		
		return (milissegundos);
		
	} // ConvMillisToTime	
	
	
}
