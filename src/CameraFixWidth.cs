/*
 * Once at start, scales the orthographic size by the screen aspect. For example, size 5 on
 * 1080×1920 becomes 2.8125.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class CameraFixWidth : MonoBehaviour {

	private Camera mainCamera;

	void Start () {
		mainCamera = GetComponent<Camera>();
		mainCamera.orthographicSize *= (float)Screen.width / Screen.height;
	}

	void Update () {
	}
}
