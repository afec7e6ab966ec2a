/*
 * End-of-game popup. Show logs analytics, writes the score into both the new-best and not-new-best
 * panels, and activates exactly one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostgamePopup : BasicPopup<PostgamePopup> {
	public GameObject NewBest;
	public GameObject NotNewBest;

	public Text NewBestScore;
	public Text NotNewBestScore;

	protected override void OnHide () {
		AnalyticAPIManager.Instance.LogScreen("Main Menu");
	}
	
	protected override void OnShow ()
	{
		AnalyticAPIManager.Instance.LogScreen("Post Game");
	}

	public void Show (float score, bool isNewBestScore) {
		// The score is sent in hundredths, truncated to a long: 12.345 becomes 1234.
		AnalyticAPIManager.Instance.LogEvent("Playing", "Finish", "Finish Playing", (long)(score*100));
		if (isNewBestScore) {
			AnalyticAPIManager.Instance.LogEvent("Playing", "New Best Score", "New Best Score", (long)(score*100));
		}
		// Both labels get the same text, so whichever panel is active shows the score followed by
		// " M".
		NewBestScore.text = score + " M";
		NotNewBestScore.text = score + " M";

		NewBest.SetActive(isNewBestScore);
		NotNewBest.SetActive(!isNewBestScore);
		Show();
	}

	/// <summary>
	/// The popup is hidden before the game manager replays.
	/// </summary>
	public void Replay () {
		Hide();
		GameManager.Instance.Replay();
	}
}
