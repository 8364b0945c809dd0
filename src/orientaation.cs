using UnityEngine;

public class orientaation : MonoBehaviour {
	
	public Transform orienta;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnDrawGizmos()
	{
		
		var destino = orienta.position;
        var origem = transform.position;
			
		// This runs on every gizmo redraw, even in the editor, and turns the object to face
		// orienta. The ray runs from this object to orienta.
		transform.LookAt(destino);
		
		Gizmos.DrawRay (origem, (origem-destino)*-1);
   	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
