using UnityEngine;

/// <summary>
/// Moves the camera smoothly toward the target's x and y, keeping its own z.
/// </summary>
public class SmoothCamera2D : MonoBehaviour {
	public Transform target;
	public float dampTime = 0.15f;

	void Update () {
		if (target) {
			Vector3 destination = new Vector3(target.position.x, target.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime / dampTime);
		}
	}
}
