/*
 * Every frame, shrinks this object to zero scale while the screenshot popup is showing and
 * restores it otherwise.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	void Start () {
	}
	void Update () {
		if (ScreenshotPopup.Instance.IsShowing) {
			transform.localScale = Vector2.zero;
		} else {
			transform.localScale = new Vector3(1,1,1);
		}
	}
}
