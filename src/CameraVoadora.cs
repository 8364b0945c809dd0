/*
 * Moves the camera on an ellipse at height 4 while Voando, flickers any "lightExplode" light, then
 * aims at LookAt_pos or (5,0,5).
 */
using UnityEngine;

public class CameraVoadora : MonoBehaviour {

	public bool LookAt = false;
	public Vector3 LookAt_pos;
	public bool Voando = true;


	void Start() {
  	camera.nearClipPlane = 0.3f;
    camera.farClipPlane = 1000f;
    camera.fieldOfView = 25;
	}
	
	void Update() {
		
		if (Voando) {
			// x spans -10 to 20 over 21π seconds; z spans -5 to 15 over 4π seconds.
			transform.position = new Vector3(5+Mathf.Sin(Time.time/10.5f)*15,4,5+Mathf.Cos(Time.time/2 )*10);
		}
		
		if (GameObject.Find("lightExplode")) {
			GameObject.Find("lightExplode").light.intensity = 0.8f + Mathf.PerlinNoise(Mathf.PerlinNoise(5,Time.time/4),Time.time*3);
		}



	}

	void LateUpdate() {
		if (LookAt) {
			transform.LookAt(LookAt_pos);
		}
		else 
		{
			transform.LookAt(new Vector3(5,0,5));
		}



	}

}
