/*
 * Runs the main menu popup. Showing or hiding it logs a screen view through the analytics
 * singleton. Its buttons open the customization, leaderboard and credit popups. Escape closes one
 * open popup, checked in a fixed order, and asks for quit confirmation only when none is open. The
 * answer comes back through ExitConfirmation as the ConfirmationPopup callback.
 */
using UnityEngine;

public class ButtonMainMenu : BasicPopup<ButtonMainMenu> {
    // Use this for initialization
    void Start()
    {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Main Menu");
    }

    protected override void OnHide()
    {
        // Hiding the main menu counts as the start of play, so both a screen view and an event are
        // logged.
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Playing");
        Singleton<AnalyticAPIManager>.Instance.LogEvent("Playing", "Start");
    }

    protected override void OnShow()
    {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Main Menu");
    }

    public void Customization() {
        Singleton<CustomizationPopup>.Instance.Show();
    }

    public void Leaderboard() {
        Singleton<LeaderboardPopup>.Instance.Show();
    }

    public void Credit() {
        Singleton<CreaditPopup>.Instance.Show();
    }

    // Update is called once per frame
    void Update() {
        // GetKeyDown is true only on the frame the key goes down, so a long press closes one popup.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The checks run in this order, so with several popups open only the first one found
            // is closed. The exit prompt needs all four closed and this menu showing.
            if (Singleton<CustomizationPopup>.Instance.IsShowing) {
                Singleton<CustomizationPopup>.Instance.Hide();
            }
            else if (Singleton<ScreenshotPopup>.Instance.IsShowing) {
                Singleton<ScreenshotPopup>.Instance.Hide();
            }
            else if (Singleton<LeaderboardPopup>.Instance.IsShowing) {
                Singleton<LeaderboardPopup>.Instance.Hide();
            }
            else if (Singleton<CreaditPopup>.Instance.IsShowing) {
                Singleton<CreaditPopup>.Instance.Hide();
            }
            else if (IsShowing) {
                Singleton<ConfirmationPopup>.Instance.Show("Are you sure to exit?", ExitConfirmation);
            }       
        }
    }

    /// <summary>
    /// Passed to ConfirmationPopup.Show as its callback; a no answer does nothing.
    /// </summary>
    public void ExitConfirmation(bool isYes) {
        Debug.Log("ExitConfirmation");
        if (isYes) {
            Debug.Log("Masuk");
            Application.Quit();
        }
    }
}
