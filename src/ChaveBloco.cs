/*
 * A switch pad paired with an oposto pad. When the player enters while status is On, it plays a
 * sound and tweens each objeto to its precomputed destino. It then turns itself Off, turns its
 * partner On and whitens the partner. Finally it rebuilds every Conector's links so paths follow
 * the moved pieces.
 */
using UnityEngine;

public class ChaveBloco : MonoBehaviour {

	public enum chave {Off,On};
	public chave status;

	public GameObject oposto;
	public Transform[] objeto;
	public Vector3[] posicao;
	public bool x,y,z;
	Vector3[] destino;

	AudioClip som;

	void Start() {

		// Targets are fixed once from the starting positions, so later presses send pieces to the
		// same spots.
		destino = new Vector3[objeto.Length];

		// Flagged axes take posicao and the rest keep each piece's starting world position. With
		// any flag set, posicao needs an entry for every objeto.
		for (var i = 0; i < objeto.Length; i++) {
			

			if (x) destino[i].x = posicao[i].x; else destino[i].x = objeto[i].position.x;
			if (y) destino[i].y = posicao[i].y; else destino[i].y = objeto[i].position.y;
			if (z) destino[i].z = posicao[i].z; else destino[i].z = objeto[i].position.z;

		}

		som = Resources.Load("Sounds/Chave") as AudioClip;

	}
	
	void OnTriggerEnter(Collider other) {
		// Any collider entering darkens this pad, even when it is not the player or the switch is
		// Off.
		gameObject.renderer.material.SetColor ("_Color", new Color (0, 0, 0, 1));

		if (other.gameObject.tag == "Player") {

			Debug.Log(status);
			if (status == chave.On) {
				GameObject.FindGameObjectWithTag("Player").audio.PlayOneShot(som, 2);
			}

			if (status == chave.On) 
			{
				for (var i = 0; i < objeto.Length; i++) {
					
					Debug.Log ("-->" + destino[i]);
					// oncomplete calls atualiza_links on this object as each tween ends, so links
					// are recomputed after the pieces settle and not only by the immediate call
					// below.
					iTween.MoveTo(objeto[i].gameObject, iTween.Hash("position", destino[i], "time", 0.25f, "delay", 0,"easetype", iTween.EaseType.spring ,"oncomplete", "atualiza_links", "oncompletetarget", gameObject));
				}
				
				status = chave.Off;
				((oposto.GetComponent(typeof(ChaveBloco))) as ChaveBloco).status = chave.On;
				
				oposto.renderer.material.SetColor ("_Color", new Color (1, 1, 1, 1));
				atualiza_links();

			} 

		}
	}

	void OnTriggerExit(Collider other) {
		
	
		// Leaving the pad recomputes every node's links again.
		if (other.gameObject.tag == "Player") {
			Conector[] pontos = (Object.FindSceneObjectsOfType(typeof(Conector)) as Conector[]);
			foreach(Conector  ponto in pontos)
			{
				ponto.calcula_links();
			}
    	}
	}

	void atualiza_links() {
		Conector[] pontos = (Object.FindSceneObjectsOfType(typeof(Conector)) as Conector[]);
		foreach(Conector  ponto in pontos)
		{
			ponto.calcula_links();
		}
		Debug.Log ("atualiza");
	}

	void Update() {
		
	}
}
