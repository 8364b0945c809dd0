using UnityEngine;

/// <summary>
/// The ball. Destino is the node it is headed for; the scene sets the first one, and the nodes, the
/// tubes and the springs change it as they send the ball on.
/// </summary>
public class Player : MonoBehaviour {

	public GameObject Destino;

	/// <summary>
	/// Called by the diamond: ends the level through the Jogo of the main camera, which runs the
	/// routine so that it goes on after this component is destroyed.
	/// </summary>
	public void coletaItem() {
		Jogo jogo = GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Jogo)) as Jogo;
		jogo.StartCoroutine(jogo.executar_gravarpontos());
	}
}
