/*
 * Leaderboard popup with global and friend tabs. On show it logs the screen and, if the user is
 * logged into Facebook, asks ScoreManager for both leaderboards. Otherwise it shows a login
 * button. Results come back through the handlers hooked up in Start, which rebuild each list from
 * prefabs. A login event simply re-runs the show logic.
 */
using UnityEngine;

public class LeaderboardPopup : BasicPopup<LeaderboardPopup> {

	public GameObject FriendTab;
	public GameObject GlobalTab;
	public GameObject Friend;
	public GameObject Global;

	public GameObject ItemUser;
	public GameObject ItemOther;

	public RectTransform ParentFriend;
	public RectTransform ParentGlobal;

	public GameObject LoginButton;

	public void Start() {
		ShowGlobal();
		// The popup subscribes without ever unsubscribing, so these handlers keep firing for as
		// long as the managers raise them.
		SocialAPIManager.Instance.OnLogin += Instance_OnLogin;

		ScoreManager.Instance.OnFriendLeaderboard += OnGetLeaderboardFriend;
		ScoreManager.Instance.OnGlobalLeaderboard += OnGetLeaderboardGlobal;
	}
	protected override void OnHide () {
		AnalyticAPIManager.Instance.LogScreen("Main Menu");
		// Closing the leaderboard also closes a screenshot popup that is still open.
		if (ScreenshotPopup.Instance.IsShowing) {
			ScreenshotPopup.Instance.Hide();
		}
	}

	protected override void OnShow () {
		AnalyticAPIManager.Instance.LogScreen("Leaderboard");
		// The lists are only requested when logged in. Otherwise they keep whatever rows were
		// built earlier.
		if (FB.IsLoggedIn) {
			HideLoginButton();
			ScoreManager.Instance.GetGlobalLeaderboard();
			ScoreManager.Instance.GetFriendLeaderboard();
		} else {
			ShowLoginButton();
		}
	}

	protected void ShowLoginButton() {
		LoginButton.SetActive(true);
	}

	protected void HideLoginButton() {
		LoginButton.SetActive(false);
	}

	public void Login () {
		SocialAPIManager.Instance.Login(SocialProvider.Facebook);
	}

	private void Instance_OnLogin (bool isLogin, string userID)
	{
		// The login flag is ignored here; OnShow checks FB.IsLoggedIn itself to decide between
		// fetching and showing the button.
		OnShow();
	}

	public void ShowGlobal () {
		GlobalTab.SetActive(true);
		FriendTab.SetActive(false);			
		// Tabs are hidden by shrinking them to zero scale, not by deactivating them, so their
		// child rows stay active. Vector2.zero converts to a Vector3 with z set to 0.
		Friend.transform.localScale = Vector2.zero;
		Global.transform.localScale = new Vector3(1, 1, 1);
	}

	public void ShowFriend () {
		GlobalTab.SetActive(false);
		FriendTab.SetActive(true);		
		Friend.transform.localScale = new Vector3(1, 1, 1);
		Global.transform.localScale = Vector2.zero;
	}
 
	private void OnGetLeaderboardFriend (ScoreManager.UserScore[] userScore) {
		Debug.Log("Jawa" +userScore.Length);
		// Destroy takes effect at the end of the frame, so childCount stays the same during this
		// loop and every old row is removed.
		for (int i = 0; i < ParentFriend.transform.childCount; i++) {
			Destroy (ParentFriend.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < userScore.Length; i++) {
			// Rank comes from array order: index 0 is shown as 1. The current user's row uses the
			// ItemUser prefab and every other row uses ItemOther.
			if (userScore[i].UserId == FB.UserId) {
				GameObject newItem = (GameObject) Instantiate(ItemUser);
				newItem.GetComponent<ItemLeaderboard>().Set(
					i + 1,
					userScore[i].UserId,
					userScore[i].Name,
					userScore[i].Score);

				// SetParent keeps world scale by default, so localScale is reset to 1 after
				// parenting to match the list.
				newItem.GetComponent<RectTransform>().SetParent(ParentFriend);
				newItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			} else {
				GameObject newItem = (GameObject) Instantiate(ItemOther);
				newItem.GetComponent<ItemLeaderboard>().Set(
					i + 1,
					userScore[i].UserId,
					userScore[i].Name,
					userScore[i].Score);

				newItem.GetComponent<RectTransform>().SetParent(ParentFriend);
				newItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			}
		}
	}

	private void OnGetLeaderboardGlobal (ScoreManager.UserScore[] userScore) {
		Debug.Log("Pripos" + userScore.Length);
		for (int i = 0; i < ParentGlobal.transform.childCount; i++) {
			Destroy (ParentGlobal.transform.GetChild(i).gameObject);
		}

		Debug.Log(userScore.Length);
		for (int i = 0; i < userScore.Length; i++) {
			if (userScore[i].UserId == FB.UserId) {
				GameObject newItem = (GameObject) Instantiate(ItemUser);
				// Global rows use the three-argument Set, which takes no display name.
				newItem.GetComponent<ItemLeaderboard>().Set(
					i + 1,
					userScore[i].UserId,
					userScore[i].Score);

				newItem.GetComponent<RectTransform>().SetParent(ParentGlobal);
				newItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			} else {
				GameObject newItem = (GameObject) Instantiate(ItemOther);
				newItem.GetComponent<ItemLeaderboard>().Set(
					i + 1,
					userScore[i].UserId,
					userScore[i].Score);

				newItem.GetComponent<RectTransform>().SetParent(ParentGlobal);
				newItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			}
		}
	}

	public void ShareScreenShot () {
		ScreenshotPopup.Instance.Show();
	}
}
