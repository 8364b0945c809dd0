/*
 * Node of a grid path the player moves along. Each node keeps up to four neighbor objects. With a
 * *_auto flag set, that neighbor is found by raycasting along a world axis and following the hit
 * node's chain. Otherwise the inspector value is kept and only checked for line of sight. Once the
 * player arrives and Jogo is active, arrow keys tween the player to a neighbor at constant speed
 * and make that neighbor the destination. calcula_links is public so switches and key presses can
 * refresh every node after pieces move.
 */
using UnityEngine;

public class Conector : MonoBehaviour {


	public GameObject up;
	public GameObject right;
	public GameObject left;
	public GameObject down;

	/// <summary>
	/// *_auto picks raycast discovery, and the matching *_ativo records whether that direction may
	/// be used; it gates both movement and gizmos.
	/// </summary>
	public bool up_auto = true;
	bool up_ativo = true;
	public bool right_auto = true;
	bool right_ativo = true;
	public bool left_auto = true;
	bool left_ativo = true;
	public bool down_auto = true;
	bool down_ativo = true;

	/// <summary>
	/// True while the player rests on this node: set on trigger enter, cleared when a move starts
	/// or on exit.
	/// </summary>
	bool ativo;


	AudioClip sound_move;

	void Start() {
		// Auto directions drop any inspector value before the first scan, so only raycast results
		// count.
		if (up_auto) up = null;
		if (down_auto) down = null;
		if (left_auto) left = null;
		if (right_auto) right = null;

		calcula_links();

		MeshRenderer malha_renderer = (MeshRenderer) GetComponent(typeof(MeshRenderer));
		// The marker mesh is hidden at runtime; links appear only as editor gizmos.
		malha_renderer.enabled = false;

		sound_move = Resources.Load("Sounds/Pheew3") as AudioClip;
		
	}

	void Update() {
	
		// Nothing happens until the player has arrived here and the Jogo on the MainCamera-tagged
		// object reports ativo.
		if (ativo && (GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Jogo)) as Jogo).ativo) {

		// Nodes that also carry ConectorBezier skip this key handling.
		if (!gameObject.GetComponent(typeof(ConectorBezier))) 
			{

			bool seta_cima = false;
			bool seta_esquerda = false;
			bool seta_direita = false;
			bool seta_baixo = false;

			if (Input.GetKeyDown ("up"))
				seta_cima = true;

			if (Input.GetKeyDown ("left"))
					seta_esquerda = true;

			if (Input.GetKeyDown ("right"))
					seta_direita = true;

			if (Input.GetKeyDown ("down"))
					seta_baixo = true;


			// Any key press other than a mouse button refreshes all links before a move is chosen,
			// so the branches below see current neighbors.
			if (Input.anyKeyDown && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2)) {
					Conector[] pontos = (Object.FindSceneObjectsOfType(typeof(Conector)) as Conector[]);
					foreach(Conector ponto in pontos)
					{
						ponto.calcula_links();
					}
				// A second pass lets chain walks read fields already updated by the first pass,
				// since each result depends on other nodes' values when it runs.
				foreach(Conector ponto in pontos)
				{
					ponto.calcula_links();
				}
				}			
		
			// Tween time is distance over this speed, e.g. a neighbor 6 units away takes 6/30 =
			// 0.2 s.
			float velocidade = 30;

		// Keys reach differently named directions: right goes to up, down to right, left to down,
		// up to left. Several pressed keys can start several tweens in one frame, and the last
		// branch's Destino stands.
		if (seta_direita && up != null && up_ativo) 
				{

					GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(sound_move, 0.05f);
					float distancia = Vector3.Distance(transform.position, up.transform.position);
					float tempo = distancia/velocidade;

					iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("position", up.transform.position, "time", tempo, "delay", 0,"easetype", iTween.EaseType.linear));
					// Clearing ativo and setting Player.Destino to the target lets only the target
					// re-arm in OnTriggerEnter when the player reaches it.
					ativo = false;
					((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))) as Player).Destino = up;
				}

				if (seta_baixo && right != null && right_ativo) 
				{

					GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(sound_move, 0.05f);
					float distancia = Vector3.Distance(transform.position, right.transform.position);
					float tempo = distancia/velocidade;

					iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"),iTween.Hash("position", right.transform.position, "time", tempo, "delay", 0,"easetype", iTween.EaseType.linear));
					ativo = false;
					((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))) as Player).Destino = right;
				}


				if (seta_esquerda && down != null && down_ativo) 
				{

					GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(sound_move, 0.05f);
					float distancia = Vector3.Distance(transform.position, down.transform.position);
					float tempo = distancia/velocidade;
					
					iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("position", down.transform.position, "time", tempo, "delay", 0, "easetype", iTween.EaseType.linear));
					ativo = false; 
					((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))) as Player).Destino = down;
				}


		if (seta_cima && left != null && left_ativo) 
				{

					GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(sound_move, 0.05f);
					float distancia = Vector3.Distance(transform.position, left.transform.position);
					float tempo = distancia/velocidade;

					iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("position", left.transform.position, "time", tempo, "delay", 0, "easetype", iTween.EaseType.linear));
					ativo = false;
					((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))) as Player).Destino = left;
				}
			}
		}
	}


	void OnTriggerEnter(Collider other) {
	
			// Any collider triggers this, but it arms only when this node is the player's
			// destination, so nodes passed on the way stay unarmed.
			if (((GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player))) as Player).Destino == gameObject) {
				ativo = true;
			}
	
	}
	
	void OnTriggerExit(Collider other) {
		
		// Any collider leaving disarms the node.
		ativo = false;
	}

	void OnDrawGizmos() {

		// Editor lines are drawn only for links that are set and usable.
		if (up != null && up_ativo) {
			Gizmos.DrawLine(gameObject.transform.position, up.transform.position);
					}

		if (down != null && down_ativo) {
			Gizmos.DrawLine(gameObject.transform.position, down.transform.position);
					}
	
		if (left != null && left_ativo) {
			Gizmos.DrawLine(gameObject.transform.position, left.transform.position);
					}
	
		if (right != null && right_ativo) {
			Gizmos.DrawLine(gameObject.transform.position, right.transform.position);
					}

	}

	/// <summary>
	/// For each direction, auto mode casts a ray along a world axis: down -Z, up +Z, left -X, right
	/// +X. If the first collider hit has a Conector, it follows that node's same-direction field
	/// until null, so the link jumps to the chain's end. Example: A hits B, B.up = C, C.up null
	/// gives A.up = C. A hit without Conector leaves the link null. Manual mode keeps the set
	/// neighbor and blocks it only if a linecast meets something else.
	/// </summary>
	public void calcula_links() {
		RaycastHit hit;
		hit = new RaycastHit();
		
		//Down
		if (down_auto) {
			down = null;
			Ray ray_down = new Ray(gameObject.transform.position,Vector3.back );
			
			if (Physics.Raycast (ray_down, out hit)) {
				if (hit.collider.GetComponent(typeof(Conector))) 
				{
					down_ativo = false;
					down = hit.collider.gameObject;
					GameObject auxiliar = down;
					bool flag_novo_down = false;
					if (auxiliar.GetComponent(typeof(Conector))) {
						flag_novo_down = true;
					}
				
					while(flag_novo_down) {
						// The loop always runs at least once because the hit carries a Conector,
						// so a found link always ends usable.
						down_ativo = true;
						Conector script_nov = (auxiliar.GetComponent(typeof(Conector))) as Conector;
						if (script_nov.down != null ) {
							auxiliar = script_nov.down;
						} 
						else 
						{
							flag_novo_down = false;
							break;
						}
					}
		
					down = auxiliar;
				}
			}
			
		}
		else
		{
			if (down != null  ) {
					// Manual link: assume usable, then block it if the linecast meets an obstacle
					// first.
					down_ativo = true;
					RaycastHit hit_down;
				if (Physics.Linecast(transform.position, down.transform.position, out hit_down)) {

						// Hitting another Conector or ConectorBezier does not block, so a manual
						// link may pass over other nodes.
						if (hit_down.collider.gameObject != down) {
							if (!hit_down.collider.gameObject.GetComponent(typeof(Conector))) {							
								if (!hit_down.collider.gameObject.GetComponent(typeof(ConectorBezier))) {
									down_ativo = false;
								}
							}
						}
				}
			}
		}
		
		//UP
		if (up_auto) {
			up = null;
			// Same chain walk as down, along +Z through each node's up field.
			Ray ray_up = new Ray(gameObject.transform.position,Vector3.forward);
			if (Physics.Raycast (ray_up, out hit)) {
				if (hit.collider.GetComponent(typeof(Conector))) 
				{
					up_ativo = false;
					up = hit.collider.gameObject;
					GameObject auxiliar = up;
					bool flag_novo_up = false;
					if (auxiliar.GetComponent(typeof(Conector))) {
						flag_novo_up = true;
					}
				
					while(flag_novo_up) {
						up_ativo = true;
						Conector script_nov = (auxiliar.GetComponent(typeof(Conector))) as Conector;
						if (script_nov.up != null ) {
							auxiliar = script_nov.up;
						} 
						else 
						{
							flag_novo_up = false;
							break;
						}
					}
		
					up = auxiliar;
				}
			}
		}
		else
		{
			if (up != null  ) { 
					// Same line-of-sight check as the manual down link.
					up_ativo = true;
					RaycastHit hit_up;
				if (Physics.Linecast(transform.position, up.transform.position, out hit_up)) {

				
						if (hit_up.collider.gameObject != up) {
							if (!hit_up.collider.gameObject.GetComponent(typeof(Conector))) {
								if (!hit_up.collider.gameObject.GetComponent(typeof(ConectorBezier))) {
									up_ativo = false;
								}
							}
						}
				}
			}
		}

		//Left
		if (left_auto) {
			left = null;
			// Same chain walk along -X through each node's left field.
			Ray ray_left = new Ray(gameObject.transform.position,Vector3.left);
			
			if (Physics.Raycast (ray_left, out hit)) {
				if (hit.collider.GetComponent(typeof(Conector))) 
				{
					left_ativo = false;
					left = hit.collider.gameObject;
					GameObject auxiliar = left;
					bool flag_novo_left = false;
					if (auxiliar.GetComponent(typeof(Conector))) {
						flag_novo_left = true;
					}
				
					while(flag_novo_left) {
						left_ativo = true;
						Conector script_nov = (auxiliar.GetComponent(typeof(Conector))) as Conector;
						if (script_nov.left != null ) {
							auxiliar = script_nov.left;
						} 
						else 
						{
							flag_novo_left = false;
							break;
						}
					}
		
					left = auxiliar;
				}
			}
		}
		else
		{
			if (left != null ) {
					// Same line-of-sight check as the manual down link.
					left_ativo = true;
					RaycastHit hit_left;
				if (Physics.Linecast(transform.position, left.transform.position,out hit_left)) {
						if (hit_left.collider.gameObject != left) {
							if (!hit_left.collider.gameObject.GetComponent(typeof(Conector))) {
								
								if (!hit_left.collider.gameObject.GetComponent(typeof(ConectorBezier))) {
									left_ativo = false;
								}
							}
						}
					}
			}
		}


		//right
		if (right_auto) {
			right = null;
			// Same chain walk along +X through each node's right field.
			Ray ray_right = new Ray(gameObject.transform.position,Vector3.right);
			
			if (Physics.Raycast (ray_right, out hit)) {
				if (hit.collider.GetComponent(typeof(Conector))) 
				{
					right_ativo = false;
					right = hit.collider.gameObject;
					GameObject auxiliar = right;
					bool flag_novo_right = false;
					if (auxiliar.GetComponent(typeof(Conector))) {
						flag_novo_right = true;
					}
				
					while(flag_novo_right) {
						right_ativo = true;
						Conector script_nov = (auxiliar.GetComponent(typeof(Conector))) as Conector;
						if (script_nov.right != null ) {
							auxiliar = script_nov.right;
						} 
						else 
						{
							flag_novo_right = false;
							break;
						}
					}
		
					right = auxiliar;
				}
			}						
		}
		else
		{
			if (right != null  ) {
					// Same line-of-sight check as the manual down link.
					right_ativo = true;
					RaycastHit hit_right;
				if (Physics.Linecast(transform.position, right.transform.position, out hit_right)) {
						if (hit_right.collider.gameObject != right) {
							if (!hit_right.collider.gameObject.GetComponent(typeof(Conector))) {
								
								if (!hit_right.collider.gameObject.GetComponent(typeof(ConectorBezier))) {
									right_ativo = false;
								}
							}
						}
					}
			}
		}
	}
}
