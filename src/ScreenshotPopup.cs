/*
 * Screenshot popup that opens its meme list at index 0 on show and logs screen changes for
 * analytics.
 */
using UnityEngine;

public class ScreenshotPopup : BasicPopup<ScreenshotPopup> 
{
	public ListMeme listMeme;

	protected override void OnHide ()
	{
		AnalyticAPIManager.Instance.LogScreen("Leaderboard");
	}
	protected override void OnShow ()
	{
		listMeme.Show(0);
		AnalyticAPIManager.Instance.LogScreen("Screenshot");
	}
}
