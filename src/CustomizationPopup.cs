/*
 * Keeps Soomla's in-app billing service running in the background only while customization is
 * open. Showing starts it. Hiding stops it, resets the game through GameManager and logs the
 * return to the main menu.
 */
using UnityEngine;

public class CustomizationPopup : BasicPopup<CustomizationPopup> {
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnHide()
    {
        Singleton<GameManager>.Instance.ResetGame();
        Soomla.Store.SoomlaStore.StopIabServiceInBg();
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Main Menu");
    }

    protected override void OnShow()
    {
        Soomla.Store.SoomlaStore.StartIabServiceInBg();
        Singleton<AnalyticAPIManager>.Instance.LogScreen("Customization");
    }
}
