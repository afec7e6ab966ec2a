/*
 * Drives the game through GameTest's console commands. Each fact starts the scenes, steps time
 * with wait, and taps with click, pointer and key. It moves and collides objects, then checks
 * animator states, texts, shown children, analytics hits, console lines and saved data. Timed jobs
 * are checked just under and just over their limit. Every run follows one rule: the offset moved
 * is halved, so a move of 4 ends as 2 M, 2 as 1 M and 8 as 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static EgrangMovement.MovementState;

/// <summary>
/// One test for each job of JOBS.md, in its order, run from the start's scenes.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void J01_SplashLogoWaitsThenLoadsSplashGame()
    {
        Scenes.Start();
        // At 1.9 s the logo scene is still there, and by 2.1 s the splash game has replaced it, so
        // the switch falls between the two.
        Run("wait 1.9");
        Assert.NotNull(GameObject.Find("SplashLogo"));
        Assert.Null(GameObject.Find("UpdateChecker"));
        Run("wait 0.2");
        Assert.Null(GameObject.Find("SplashLogo"));
        Assert.NotNull(GameObject.Find("UpdateChecker"));
    }

    [Fact]
    public void J02_SplashGameActivatesGameAfterMinimumTimeAndCheck()
    {
        Scenes.Start();
        // Times count from the start: at 6.9 s the splash game is still up and at 7.2 s the game
        // is there, which is why StartGame waits 8.
        Run("wait 6.9");
        Assert.NotNull(GameObject.Find("UpdateChecker"));
        Assert.Null(GameObject.Find("GameManager"));
        Run("wait 0.3");
        Assert.Null(GameObject.Find("UpdateChecker"));
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void J03_TapsStepTheStiltsWithStepSound()
    {
        StartGame();
        // Half a second lets the right stilt turn, so its rotation z is positive. The second tap
        // then starts the stop and plays the step sound, and only ground contact plus a frame
        // gives StopRight.
        Run("click GameManager Move", "wait 0.5");
        Assert.Equal("Hide", State("ButtonMainMenu"));
        Assert.Equal(RotatingRight, Step);
        Assert.True(Find("RightEgrang").transform.rotation.z > 0);
        Run("click GameManager Move");
        Assert.Equal(StopingRight, Step);
        Assert.Contains("Sound StepSound", Out);
        Run("collide RightEgrang Ground", "wait 0.1");
        Assert.Equal(StopRight, Step);
    }

    [Fact]
    public void J04_DistanceIsTheFarthestOffsetHalvedAndRounded()
    {
        StartGame();
        // A move of 1.234 gives 0.62: half is 0.617, which rounds to 0.62 at two places.
        Run("click GameManager Move", "move Character(Clone) 1.234 0", "wait 0.1");
        Assert.Equal(0.62f, GameManager.Instance.Distance);
    }

    [Fact]
    public void J05_BodyOnGroundEndsRunWithNewBest()
    {
        StartGame();
        // The body is held before the run so that the same object can be checked once its collider
        // and joints are removed.
        GameObject body = Find("Body");
        // A move of 4 gives 2 M, the first score, so it shows as a new best and is saved as 2
        // under score.
        Play(4);
        Assert.Equal("Show", State("PostgamePopup"));
        Assert.Equal("2 M", TextOf("NewBestScore"));
        Assert.False(Shown("PostgamePopup/NotNewBest"));
        Assert.Null(body.GetComponent<Collider2D>());
        Assert.Empty(body.GetComponents<Joint2D>());
        Assert.Equal(StopRight, Step);
        Assert.Equal(2f, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void J06_ReplayRespawnsWithDistanceResetAndMenu()
    {
        StartGame();
        Play(4);
        // The first character is kept so that Assert.False can show that Replay destroyed it.
        GameObject first = Find("Character(Clone)");
        Run("click PostgamePopup Replay");
        Assert.Equal("Hide", State("PostgamePopup"));
        Assert.Equal("Show", State("ButtonMainMenu"));
        Assert.False(first);
        Assert.Equal(0f, GameManager.Instance.Distance);
        Assert.True(Shown("Character(Clone)/egrang_1"));
        Run("click InputManager Move");
        Assert.Equal(RotatingRight, Step);
        // Play(2) gives 1 M, below the saved 2, so the not-new-best panel shows it.
        Play(2);
        Assert.True(Shown("PostgamePopup/NotNewBest"));
        Assert.Equal("1 M", TextOf("NotNewBestScore"));
    }

    [Fact]
    public void J07_CustomizationEquipsOwnedSetAndRespawnsWithIt()
    {
        StartGame();
        // egrang_2 is owned while egrang_1 stays equipped. Clicking the unowned egrang_3 keeps
        // egrang_1 equipped and previewed and shows egrang_3's buy panel.
        StoreInventory.GiveItem("egrang_2", 1);
        Run("click ButtonMainMenu Customization", "click ItemButton_egrang_3 OnClick");
        Assert.Equal("Show", State("CustomizationPopup"));
        Assert.True(Shown("ItemButton_egrang_1/EqInfo"));
        Assert.True(Shown("ItemButton_egrang_3/BuyInfo"));
        Assert.True(Shown("ItemPreview/Preview_egrang_1"));
        Run("click ItemButton_egrang_2 OnClick");
        Assert.True(Shown("ItemButton_egrang_2/EqInfo"));
        Assert.False(Shown("ItemButton_egrang_2/BuyInfo"));
        Assert.False(Shown("ItemButton_egrang_1/EqInfo"));
        Assert.True(Shown("ItemPreview/Preview_egrang_2"));
        Assert.False(Shown("ItemPreview/Preview_egrang_1"));
        // Closing the popup respawns the character in the equipped set, so egrang_2 sits under it
        // and no egrang_1 is active anywhere.
        Run("click CustomizationPopup Hide");
        Assert.True(Shown("Character(Clone)/egrang_2"));
        Assert.Null(GameObject.Find("egrang_1"));
    }

    [Fact]
    public void J08_ConfirmedBuyStartsPurchaseThatIsCancelled()
    {
        StartGame();
        Run("click ButtonMainMenu Customization", "click ItemButton_egrang_2 Buy");
        Assert.Equal("Show", State("ConfirmationPopup"));
        Assert.Equal("Do you want to buy?", TextOf("ConfirmationPopup/Message"));
        // SoomlaStore.Paid is left unset here, so the confirmed purchase ends cancelled and the
        // balance stays 0.
        Run("click ConfirmationPopup Yes");
        Assert.Equal("Hide", State("ConfirmationPopup"));
        Assert.Equal("Show", State("MessagePopup"));
        Assert.Equal("Puchasing cenceled!", TextOf("MessagePopup/Message"));
        Assert.Equal(0, StoreInventory.GetItemBalance("egrang_2"));
    }

    [Fact]
    public void J09_StoreApiReportsEachPurchaseEvent()
    {
        Scenes.Start();
        Run("wait 0.1");
        List<string> events = new List<string>();
        PuchasingCallback callback = new PuchasingCallback((status, item, payload, extra) => events.Add(status + " " + item.Id));
        // With Paid false, the first buy reports Started then Cenceled. After Paid is set, the
        // second reports Started then Success, all through the one callback in that order.
        StoreAPIManager.Instance.Buy(new EGRANG_THREE(), callback);
        SoomlaStore.Paid = true;
        StoreAPIManager.Instance.Buy(new EGRANG_TWO(), callback);
        Assert.Equal(new[] { "Started egrang_3", "Cenceled egrang_3", "Started egrang_2", "Success egrang_2" }, events);
    }

    [Fact]
    public void J10_LoginAndLogoutShowTheSignInState()
    {
        StartGame();
        Assert.True(FB.IsInitialized);
        // With no FB_USER_ID the login is cancelled and the signed-out view stays.
        Run("click LeaderboardPopup Login");
        Assert.True(Shown("LoginPopup/SignedOut"));
        Assert.Contains("User cancelled login", Out);
        Environment.SetEnvironmentVariable("FB_USER_ID", "u1");
        // After 1.1 s, and with the user id set, the second login succeeds: the popup shows signed
        // in and hides itself after a further 1.1 s.
        Run("wait 1.1", "click LeaderboardPopup Login");
        Assert.Equal("Show", State("LoginPopup"));
        Assert.True(Shown("LoginPopup/SignedIn"));
        Assert.False(Shown("LoginPopup/SignedOut"));
        Run("wait 1.1");
        Assert.Equal("Hide", State("LoginPopup"));
        Run("click SocialAPIManager Logout Facebook");
        Assert.False(FB.IsLoggedIn);
        Assert.True(Shown("LoginPopup/SignedOut"));
    }

    [Fact]
    public void J11_LoginTakesBoardBestAndNewBestIsPublished()
    {
        // The board holds 3 for u1, and logging in copies it into the local best. The run of 8
        // gives 4, which beats it and is written to the board.
        Write("scores.json", "{\"Score\":[{\"user\":\"u1\",\"value\":3}]}");
        Environment.SetEnvironmentVariable("FB_USER_ID", "u1");
        StartGame();
        Run("click LeaderboardPopup Login");
        Assert.Equal(3f, PlayerPrefs.GetFloat("score"));
        Play(8);
        Assert.Contains("{\"user\":\"u1\",\"value\":4}", Board);
    }

    [Fact]
    public void J12_LeaderboardListsRankedRowsWhenSignedIn()
    {
        Write("scores.json", "{\"Score\":[{\"user\":\"u1\",\"value\":3},{\"user\":\"u2\",\"value\":5}]}");
        Write("fb_users.json", "{\"u2\":\"Bob\"}");
        StartGame();
        Run("click ButtonMainMenu Leaderboard");
        Assert.Equal("Show", State("LeaderboardPopup"));
        Assert.True(Shown("LeaderboardPopup/LoginButton"));
        Environment.SetEnvironmentVariable("FB_USER_ID", "u1");
        Environment.SetEnvironmentVariable("FB_USER_NAME", "Ann");
        Run("click LeaderboardPopup Login", "wait 0.1");
        Assert.False(Shown("LeaderboardPopup/LoginButton"));
        // Rows are ranked by score, 5 before 3. Bob's name comes from fb_users.json and Ann's from
        // FB_USER_NAME. The signed-in user gets the ItemUser style, and no photo arrives.
        string[] rows = { "ItemOther(Clone) 1 Bob 5 -", "ItemUser(Clone) 2 Ann 3 -" };
        Assert.Equal(rows, Rows("GlobalList"));
        Assert.Equal(rows, Rows("FriendList"));
        // The hidden tab is shrunk to x scale 0, not deactivated; ShowFriend swaps the two scales.
        Assert.Equal(0f, Find("Friend").transform.localScale.x);
        Run("click LeaderboardPopup ShowFriend");
        Assert.True(Shown("LeaderboardPopup/FriendTab"));
        Assert.False(Shown("LeaderboardPopup/GlobalTab"));
        Assert.Equal(1f, Find("Friend").transform.localScale.x);
        Assert.Equal(0f, Find("Global").transform.localScale.x);
    }

    [Fact]
    public void J13_ScreenshotOpensOnFirstPictureAndPreviewHidesAfterItsTime()
    {
        StartGame();
        Run("click ButtonMainMenu Leaderboard", "click LeaderboardPopup ShareScreenShot", "wait 0.1");
        Assert.Equal("Show", State("ScreenshotPopup"));
        Assert.True(Shown("ListMeme/Meme1"));
        Assert.False(Shown("ListMeme/Meme2") || Shown("ListMeme/Meme3"));
        Assert.Equal(0f, Find("ShareButton").transform.localScale.x);
        Run("click ScreenshotPopup Hide", "wait 0.1");
        Assert.Equal(1f, Find("ShareButton").transform.localScale.x);
        ScreenshotPreview preview = Get<ScreenshotPreview>("ScreenshotPreview");
        // The preview is shown for 1 s, so image, border and IsShowing are all off again after 1.1
        // s.
        preview.Show(new Texture2D(1, 1, TextureFormat.DXT1, false), 1);
        Assert.True(preview.image.enabled && preview.border.enabled && preview.IsShowing);
        Run("wait 1.1");
        Assert.False(preview.image.enabled || preview.border.enabled || preview.IsShowing);
    }

    [Fact]
    public void J14_CreditsOpenSwitchTabsOpenLinksAndClose()
    {
        StartGame();
        // Hits from starting are counted first and skipped, so only this visit's four screens are
        // compared. Link clicks add no hits but print their URLs.
        int n = Hits.Count;
        Run("click ButtonMainMenu Credit");
        Assert.Equal("Show", State("CreaditPopup"));
        Run("click CreaditPopup ShowAbout", "click CreaditPopup ShowGames", "pointer AboutLink click 0 0", "pointer GamesLink click 0 0", "click CreaditPopup Hide");
        Assert.Equal("Hide", State("CreaditPopup"));
        Assert.Equal(new[] { "Credit", "Credit About", "Credit Games", "Main Menu" }.Select(s => "Analytics screen: " + s), Hits.Skip(n));
        Assert.Contains("Open URL: https://example.com/about", Out);
        Assert.Contains("Open URL: https://example.com/games", Out);
    }

    [Fact]
    public void J15_SoundIsOnByDefaultAndSwitchedOffAcrossRuns()
    {
        StartGame();
        Assert.True(Shown("SoundButton/OnButton"));
        Assert.False(Shown("SoundButton/OffButton"));
        Run("click SoundButton SoundToOff", "click GameManager Move", "click GameManager Move");
        Assert.False(Shown("SoundButton/OnButton"));
        Assert.True(Shown("SoundButton/OffButton"));
        Assert.Contains("Sound StepSound (muted)", Out);
        Engine.Reset();
        StartGame();
        Assert.True(Shown("SoundButton/OffButton"));
        Assert.True(Get<AudioSource>("StepSound").mute);
        Run("click SoundButton SoundToOn");
        Assert.False(Get<AudioSource>("StepSound").mute);
    }

    [Fact]
    public void J16_EscapeClosesPopupThenAsksToExit()
    {
        StartGame();
        Run("click ButtonMainMenu Credit", "click ButtonMainMenu Leaderboard");
        // Escape is held for one frame of 0.05 s and then released, so only the top popup, the
        // leaderboard opened last, closes.
        Engine.HeldKeys.Add(KeyCode.Escape);
        Run("wait 0.05");
        Engine.HeldKeys.Clear();
        Assert.Equal("Hide", State("LeaderboardPopup"));
        Assert.Equal("Show", State("CreaditPopup"));
        // A frame without the key passes first. Then one Escape closes the credits, the next, with
        // nothing open, asks to exit, and only Yes sets HasQuit.
        Run("wait 0.05", "key Escape");
        Assert.Equal("Hide", State("CreaditPopup"));
        Assert.Equal("Hide", State("ConfirmationPopup"));
        Run("key Escape");
        Assert.Equal("Show", State("ConfirmationPopup"));
        Assert.Equal("Are you sure to exit?", TextOf("ConfirmationPopup/Message"));
        Run("click ConfirmationPopup No");
        Assert.False(Engine.HasQuit);
        Run("key Escape", "click ConfirmationPopup Yes");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void J17_ScreensAndEventsReachEveryEnabledAdapter()
    {
        StartGame();
        Play(4);
        // The 2 M run is reported with 200 in its finish and new-best events, between the Playing
        // and Post Game screens.
        Assert.Equal(new[] { "screen: Splash Game", "screen: Main Menu", "screen: Playing", "event: Playing / Start",
            "event: Playing / Finish / Finish Playing / 200", "event: Playing / New Best Score / New Best Score / 200", "screen: Post Game" }
            .Select(s => "Analytics " + s), Hits);
        // With a second adapter added, one Credit screen is recorded twice. Once it is destroyed
        // and a frame passes, the next opening adds one hit, making 3.
        GoogleAnalyticAPIAdapter second = Find("AnalyticAPIManager").AddComponent<GoogleAnalyticAPIAdapter>();
        Run("click ButtonMainMenu Credit");
        Assert.Equal(2, Hits.Count(h => h == "Analytics screen: Credit"));
        UnityEngine.Object.Destroy(second);
        Run("wait 0.1", "click ButtonMainMenu Credit");
        Assert.Equal(3, Hits.Count(h => h == "Analytics screen: Credit"));
    }

    [Fact]
    public void J18_CameraSizedFromScreenFollowsBody()
    {
        Screen.width = 1440;
        StartGame();
        Camera camera = Get<Camera>("Camera");
        // At a height of 720 the size follows the width: 1440 gives 10 and 360 gives 2.5, a
        // quarter of the size for a quarter of the width.
        Assert.Equal(10f, camera.orthographicSize);
        // After a move of 4 and one second, the camera has nearly reached (4, 2) and keeps z at
        // -10.
        Run("move Character(Clone) 4 0", "wait 1");
        Vector3 at = camera.transform.position;
        Assert.InRange(at.x, 3.9f, 4f);
        Assert.InRange(at.y, 1.9f, 2f);
        Assert.Equal(-10f, at.z);
        Engine.Reset();
        Screen.width = 360;
        StartGame();
        Assert.Equal(2.5f, Get<Camera>("Camera").orthographicSize);
    }

    [Fact]
    public void J19_SwipeReportsDragReleasedInTime()
    {
        StartGame();
        // A drag of (60, -20) released at once and one of (30, 0) held 0.5 s are both reported;
        // one held 1.1 s is not, so the limit lies between.
        Run("pointer SwipeInput down 100 200", "pointer SwipeInput up 160 180", "wait 0.7", "pointer SwipeInput down 0 0", "wait 0.5", "pointer SwipeInput up 30 0");
        Run("wait 1", "pointer SwipeInput down 0 0", "wait 1.1", "pointer SwipeInput up 50 50");
        Assert.Contains("Swipe 60 -20", Out);
        Assert.Contains("Swipe 30 0", Out);
        Assert.DoesNotContain("Swipe 50", Out);
    }

    [Fact]
    public void J20_TapCounterReportsTapsWhenWindowCloses()
    {
        StartGame();
        // The three taps are reported as one count only once 0.5 s has passed and the window
        // closes.
        Run("pointer TouchCounterInput down 0 0", "pointer TouchCounterInput down 0 0", "pointer TouchCounterInput down 0 0");
        Assert.DoesNotContain("Touches", Out);
        Run("wait 0.5");
        Assert.Contains("Touches 3", Out);
        // With ManualStop set, the window stays open past one second, and only StopCounting
        // reports the single tap.
        Get<TouchCounterInput>("TouchCounterInput").ManualStop = true;
        Run("pointer TouchCounterInput down 0 0", "wait 1");
        Assert.DoesNotContain("Touches 1", Out);
        Run("click TouchCounterInput StopCounting");
        Assert.Contains("Touches 1", Out);
    }

    [Fact]
    public void J21_SceneMessageIsKeptUntilItsSceneRetrievesIt()
    {
        // A message to Game waits across instances until a Game instance retrieves it, and
        // retrieving empties it, so a second call finds nothing.
        new SceneCommunication(SceneName.SplashLogo).SendMessage(SceneName.Game, "hi");
        SceneCommunication game = new SceneCommunication(SceneName.Game);
        CommunicationData message = Assert.Single(game.RetrieveMessages());
        Assert.Equal((SceneName.SplashLogo, SceneName.Game, (object)"hi"), (message.Sender, message.Reciever, message.Data));
        Assert.Empty(game.RetrieveMessages());
    }
}
