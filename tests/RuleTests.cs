/*
 * These tests drive the game through text commands passed to Run (click, collide, wait, key,
 * pointer). They then check scene state, shown text, the Out and Hits logs, files under Data, and
 * PlayerPrefs. Files and environment variables a test depends on are set up before StartGame or
 * Scenes.Start, and one test deletes a file partway through.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static EgrangMovement.MovementState;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StepCycleAlternatesAndIgnoresTapsUntilTheStiltLands()
    {
        StartGame();
        // Three taps in a row leave the cycle at StopingRight. While the stilt is in the air, the
        // left weight's gravity stays at 0.
        Run("click GameManager Move", "click GameManager Move", "click GameManager Move", "wait 0.1");
        Assert.Equal(StopingRight, Step);
        Assert.Equal(0f, Get<Rigidbody2D>("PemberatLeft").gravityScale);
        // Landing the right stilt sets the left weight's gravity from 0 back to 0.5. Only after
        // that does the next tap advance the cycle to RotatingLeft.
        Run("collide RightEgrang Ground", "wait 0.1");
        Assert.Equal(0.5f, Get<Rigidbody2D>("PemberatLeft").gravityScale);
        Run("click GameManager Move");
        Assert.Equal(RotatingLeft, Step);
        Run("click GameManager Move", "click GameManager Move");
        Assert.Equal(StopingLeft, Step);
        Run("collide LeftEgrang Ground", "wait 0.1", "click GameManager Move");
        Assert.Equal(RotatingRight, Step);
        // Two landings were simulated, once per stilt, and the step sound counts exactly two
        // plays.
        Assert.Equal(2, Get<AudioSource>("StepSound").PlayCount);
    }

    [Fact]
    public void FarthestDistanceHoldsWhenTheCharacterStepsBack()
    {
        StartGame();
        Play(4, -1);
        // Play(4) in DeviceBestIsPublishedOnlyOnceSignedIn also yields a best of 2, so the extra
        // -1 leaves the farthest distance unchanged.
        Assert.Equal("2 M", TextOf("NewBestScore"));
    }

    [Fact]
    public void BestScoreKeepsTiesAndIgnoresLowerScores()
    {
        Scenes.Start();
        ScoreManager scores = ScoreManager.Instance;
        Assert.Equal(0f, scores.Get());
        // Save returns true for an equal score as well as a higher one. The lower 1.5 returns
        // false and the stored best stays 2.
        Assert.True(scores.Save(2));
        Assert.True(scores.Save(2));
        Assert.False(scores.Save(1.5f));
        Assert.Equal(2f, scores.Get());
    }

    [Theory]
    [InlineData("{\"data\":{\"version\":\"1.2.0\"}}", true)]
    [InlineData("not json", false)]
    [InlineData(null, false)]
    public void UpdateAnswerThatDiffersPromptsAndOneThatFailsLetsTheGameLoad(string answer, bool prompt)
    {
        string url = "https://updates.example/version";
        // A null answer writes no file and leaves the URL at the https address; by the test name,
        // this is the failing case.
        if (answer != null)
        {
            Write("version.json", answer);
            // The written answer is served as a file URI, so the checker reads it from Data.
            url = new Uri(Path.Combine(Data, "version.json")).AbsoluteUri;
        }
        Environment.SetEnvironmentVariable("VERSION_URL", url);
        StartGame();
        // A missing GameManager object is taken as the sign that the prompt blocked the game from
        // loading.
        Assert.Equal(prompt, GameObject.Find("GameManager") == null);
        if (prompt)
        {
            Assert.Equal("Show", State("UpdateChecker"));
            Run("click UpdateChecker OnClick");
            Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.game", Out);
        }
    }

    [Fact]
    public void LeaderboardRowsAreReplacedAndAnEmptyAnswerClearsThem()
    {
        Write("scores.json", "{\"Score\":[{\"user\":\"u1\",\"value\":3}]}");
        Environment.SetEnvironmentVariable("FB_USER_ID", "u1");
        StartGame();
        Run("click LeaderboardPopup Login", "click ButtonMainMenu Leaderboard");
        // The single score belongs to the signed-in user u1, so it appears in both the global list
        // and the friend list.
        Assert.Single(Rows("GlobalList"));
        Assert.Single(Rows("FriendList"));
        // With the file gone, the next fetch has no scores. Reopening the leaderboard must empty
        // both lists rather than keep the old rows.
        File.Delete(Path.Combine(Data, "scores.json"));
        Run("click LeaderboardPopup Hide", "click ButtonMainMenu Leaderboard");
        Assert.Empty(Rows("GlobalList"));
        Assert.Empty(Rows("FriendList"));
    }

    [Fact]
    public void DeviceBestIsPublishedOnlyOnceSignedIn()
    {
        StartGame();
        Play(4);
        // Playing without signing in writes no scores file.
        Assert.False(File.Exists(Path.Combine(Data, "scores.json")));
        Environment.SetEnvironmentVariable("FB_USER_ID", "u1");
        Run("click LeaderboardPopup Login");
        // After login, the device best of 2 is published under u1, and PlayerPrefs still holds 2.
        Assert.Contains("{\"user\":\"u1\",\"value\":2}", Board);
        Assert.Equal(2f, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void BuyAnsweredNoChangesNothingAndAPaidBuyGivesTheSet()
    {
        StartGame();
        // Answering No closes the confirmation and starts no purchase.
        Run("click ButtonMainMenu Customization", "click ItemButton_egrang_2 Buy", "click ConfirmationPopup No");
        Assert.Equal("Hide", State("ConfirmationPopup"));
        Assert.Equal("Hide", State("MessagePopup"));
        Assert.DoesNotContain("purchase started", Out);
        SoomlaStore.Paid = true;
        Run("click ItemButton_egrang_2 Buy", "click ConfirmationPopup Yes");
        Assert.Equal("Puchasing finish!", TextOf("MessagePopup/Message"));
        Assert.Equal(1, StoreInventory.GetItemBalance("egrang_2"));
        // Once the item is owned, its buy info is hidden.
        Assert.False(Shown("ItemButton_egrang_2/BuyInfo"));
        Assert.Contains("Analytics event: Buying Item / Success Item egrang_2 / Buying egrang_2 / 1", Hits);
    }

    [Fact]
    public void EscapeClosesOpenPopupsInTheirOrder()
    {
        StartGame();
        Run("click ButtonMainMenu Credit", "click ButtonMainMenu Leaderboard", "click LeaderboardPopup ShareScreenShot", "click ButtonMainMenu Customization");
        // Popups close in reverse of the order they were opened, one per Escape press.
        foreach (string popup in new[] { "CustomizationPopup", "ScreenshotPopup", "LeaderboardPopup", "CreaditPopup" })
        {
            Assert.Equal("Show", State(popup));
            Run("key Escape");
            Assert.Equal("Hide", State(popup));
        }
        Assert.Equal("Hide", State("ConfirmationPopup"));
    }

    [Fact]
    public void TapCounterWithManualStartAndStopCountsOnlyBetweenThem()
    {
        StartGame();
        TouchCounterInput counter = Get<TouchCounterInput>("TouchCounterInput");
        counter.ManualStar = counter.ManualStop = true;
        // The first touch comes before StartCounting and is not counted. The wait shows that
        // nothing is reported until StopCounting is called.
        Run("pointer TouchCounterInput down 0 0", "click TouchCounterInput StartCounting", "pointer TouchCounterInput down 0 0", "pointer TouchCounterInput down 0 0", "wait 1");
        Assert.DoesNotContain("Touches", Out);
        Run("click TouchCounterInput StopCounting");
        Assert.Contains("Touches 2", Out);
    }

    [Fact]
    public void RetrievingLeavesOtherScenesMessages()
    {
        SceneCommunication logo = new SceneCommunication(SceneName.SplashLogo);
        logo.SendMessage(SceneName.SplashGame, 1);
        logo.SendMessage(SceneName.Game, 2);
        // Retrieving messages for SplashGame returns only its message and leaves the Game message
        // waiting.
        Assert.Equal(1, Assert.Single(new SceneCommunication(SceneName.SplashGame).RetrieveMessages()).Data);
        Assert.Equal(2, Assert.Single(new SceneCommunication(SceneName.Game).RetrieveMessages()).Data);
    }
}
