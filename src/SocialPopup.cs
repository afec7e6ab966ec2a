/*
 * Forwards the social manager's init, login and logout events to the login popup as a single
 * logged-in flag.
 */
using UnityEngine;

public class SocialPopup : Singleton<SocialPopup> {

	public LoginPopup loginPopup;
	void Awake () {
		// Subscriptions happen only when DestroIfDuplicate returns false.
		if (!DestroIfDuplicate(this)) {
			SocialAPIManager.Instance.OnInit += OnInit;
			SocialAPIManager.Instance.OnLogin += OnLogin;
			SocialAPIManager.Instance.OnLogout += OnLogout;
		}
	}

	public void OnInit (bool isSuccess, bool isLogin, string UserId) {
		loginPopup.ShowNow(isLogin);
	}
	public void OnLogin (bool isLogin, string userId) {
		loginPopup.ShowNow(isLogin);
	}
	public void OnLogout (bool isLogout) {
		// A successful logout is passed on as not logged in.
		loginPopup.ShowNow(!isLogout);
	}
	void Start () {
	}
	void Update () {
	}
}
