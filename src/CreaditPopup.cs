/*
 * A credits popup whose only behaviour is analytics. Showing and hiding log the Credit and Main
 * Menu screens, and the About and Games buttons log their sub-screens.
 */
using UnityEngine;

public class CreaditPopup : BasicPopup<CreaditPopup> {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Hiding returns the player to the main menu, so that screen is logged.
    /// </summary>
    protected override void OnHide() {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Main Menu");
    }

    protected override void OnShow() {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Credit");
    }



    public void ShowAbout() {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Credit About");
    }

    public void ShowGames() {
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Credit Games");
    }


}
