using UnityEngine;

public class losango : MonoBehaviour {
		
	public GameObject Particula;
	public AudioClip sound_item;
	// Use this for initialization
	void Start () {
		sound_item = Resources.Load("Sounds/Item") as AudioClip;
	}
	
	void OnTriggerEnter(Collider other)
    {
        if(other.name=="Player")
        {
			other.audio.PlayOneShot(sound_item);
			(other.gameObject.GetComponent(typeof(Player)) as Player).coletaItem();
			DestroyObject(gameObject);
			// The pickup's own destroy is deferred to the end of the frame, so its position can
			// still be read here. The copy is moved onto it; the prefab itself stays as it is.
			GameObject copia = Instantiate(Particula) as GameObject;
			copia.transform.position = gameObject.transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround(Vector3.down, 1 * Time.deltaTime);
	}
}
