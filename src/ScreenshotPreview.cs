/*
 * Shows a texture with its border for a given number of seconds. Start hides it at launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotPreview : Singleton<ScreenshotPreview> {
	public RawImage image;

	public Image border;

	[HideInInspector]
	public bool IsShowing;
	void Start () {
		Hide();
	}

	public void Show (Texture2D texture, float time) {
		image.texture = texture;
		image.enabled = true;
		border.enabled = true;

		// A repeated Show cancels the pending Hide, so the newest call decides how long the
		// preview stays up.
		CancelInvoke("Hide");
		Invoke("Hide", time);
		IsShowing = true;
	}

	public void Hide () {
		image.enabled = false;
		border.enabled = false;

		IsShowing = false;
	}

	void Update () {
	}
}
