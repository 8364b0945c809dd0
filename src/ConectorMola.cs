/*
 * When something enters this trigger, stops any tween on the object tagged Player. It plays a
 * press-and-rebound scale on the sibling bt_mola and moves that object to this spring's x and z at
 * height 0.5. It then moves it on to Destino, which also becomes Player's Destino.
 */
using UnityEngine;

public class ConectorMola : MonoBehaviour {

    public GameObject Destino;

	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        iTween.Stop(GameObject.FindGameObjectWithTag("Player"));

        //anima��o da base
        iTween.ScaleTo(transform.parent.transform.Find("bt_mola").gameObject, iTween.Hash("scale", new Vector3(1,1,0.3F), "time", 0.3F, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleTo(transform.parent.transform.Find("bt_mola").gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2F, "delay", 0.2F, "easetype", iTween.EaseType.easeOutBack));

        //anima a esfera
        iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("position", new Vector3(transform.position.x, .5F, transform.position.z), "time", 0.5F, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
        // The 0.2 delay starts this move before the 0.5-second move above would end.
        iTween.MoveTo(GameObject.FindGameObjectWithTag("Player"), iTween.Hash("position", Destino.transform.position, "time", 0.2F, "delay", .2F, "easetype", iTween.EaseType.linear));

        //atualiza o destino de Player
        (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Player)) as Player).Destino = Destino;
    }


}
