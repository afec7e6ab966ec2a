using UnityEngine;

/// <summary>
/// Tells the player, for a moment, whether they are signed in.
/// </summary>
public class LoginPopup : AutohidePopup<LoginPopup> {
	public GameObject SignedIn;
	public GameObject SignedOut;

	protected override void OnHide () {}

	protected override void OnShow () {}

	public void ShowNow (bool isLogin) {
		SignedIn.SetActive(isLogin);
		SignedOut.SetActive(!isLogin);
		Show();
	}
}
