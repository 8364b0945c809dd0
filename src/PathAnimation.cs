using UnityEngine;

/// <summary>
/// On the parent of a curved tube: the waypoints of the tube, set in the scene, that its two
/// ConectorBezier ends send the ball along.
/// </summary>
public class PathAnimation : MonoBehaviour {

	public Vector3[] path;
}
