public class CameraVoadora : UnityEngine.MonoBehaviour {

	public bool LookAt = false;
	public UnityEngine.Vector3 LookAt_pos;
	public bool Voando = true;


	void Start() {
  	camera.nearClipPlane = 0.3f;
    camera.farClipPlane = 1000f;
    camera.fieldOfView = 25;
	}
	
	void Update() {
		
		if (Voando) {
			// Orbit: x spans -10 to 20 and z spans -5 to 15, at a fixed height of 4.
			transform.position = new UnityEngine.Vector3(5+UnityEngine.Mathf.Sin(UnityEngine.Time.time/10.5f)*15,4,5+UnityEngine.Mathf.Cos(UnityEngine.Time.time/2 )*10);
		}
		
		if (UnityEngine.GameObject.Find("lightExplode")) {
			UnityEngine.GameObject.Find("lightExplode").light.intensity = 0.8f + UnityEngine.Mathf.PerlinNoise(UnityEngine.Mathf.PerlinNoise(5,UnityEngine.Time.time/4),UnityEngine.Time.time*3);
		}



	}

	/// <summary>
	/// Runs after Update, so aiming uses this frame's new position.
	/// </summary>
	void LateUpdate() {
		if (LookAt) {
			transform.LookAt(LookAt_pos);
		}
		else 
		{
			transform.LookAt(new UnityEngine.Vector3(5,0,5));
		}



	}

}
