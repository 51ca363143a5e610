/*
 * Tests the menu by clicking through the host session and reading the text dump from "show" and
 * the log lines. Start begins a new session without clearing the saved preferences, so tests can
 * check what survives a restart, such as the coin grant and the sound setting. The hiding Run
 * empties Logs before each batch, so Logged only matches lines from the latest commands. Service
 * calls are checked through their logged requests and refusals.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs M1-M8, driven through the host's typed commands on the Menu scene as host/ builds it.</summary>
public class MenuTests : HostTest
{
    /// <summary>
    /// This line appears in the dump only while no panel covers the title.
    /// </summary>
    private const string kTitle = "Title: Main Menu";

    /// <summary>Starts the program (again, keeping the saved preferences).</summary>
    private void Start()
    {
        m_session = new HostSession(m_out);
    }

    /// <summary>Runs the commands; the log lines collected are theirs alone.</summary>
    private new string Run(params string[] commands)
    {
        // Emptied first, so lines from earlier commands can't satisfy a later Logged check.
        Logs.Clear();
        return base.Run(commands);
    }

    [Fact]
    public void M1_TheFirstStartGivesOneHundredCoinsOnce()
    {
        Assert.Contains("Coins: 100", Run("show"));
        Start();
        // After a restart the count is still 100, not 200, so the grant is given once.
        Assert.Contains("Coins: 100", Run("show"));
    }

    [Fact]
    public void M2_PanelsSlideInAndBackReturnsTheTitle()
    {
        Assert.Contains(kTitle, Run("show"));
        // Each triple gives the button to click, the heading expected, and the button that closes
        // the panel.
        foreach (string[] panel in new[] { new[] { "Play", "Level Select", "Back" }, new[] { "Settings", "Settings", "Done" },
            new[] { "Gifts", "Gifts", "Done" }, new[] { "More Games", "More Games", "Back" } })
        {
            string shown = Run("click " + panel[0], "wait 0.5", "show");
            Assert.Contains("Heading: " + panel[1], shown);
            Assert.DoesNotContain(kTitle, shown);
            shown = Run("click " + panel[2], "wait 0.5", "show");
            Assert.Contains(kTitle, shown);
            Assert.DoesNotContain("Heading: ", shown);
        }
    }

    [Fact]
    public void M3_LevelSelectShowsProgressScrollsAndMarksTheLevelJustUnlocked()
    {
        // Mountain 1 done with two stars should show star 2 full, star 3 empty, River 1 open and
        // Jungle 1 still locked.
        LevelCompletionManager.SetLevelComplete(new LevelData(LevelArea.Mountain, 1));
        LevelCompletionManager.SetLevelStarCompletion(new LevelData(LevelArea.Mountain, 1), 2);
        string shown = Run("click Play", "wait 0.5", "show");
        Assert.Contains("Mountain 1 star 2: (Menu_starfull)", shown);
        Assert.Contains("Mountain 1 star 3: (Menu_starempty)", shown);
        Assert.Contains("River 1: (open)", shown);
        Assert.Contains("Jungle 1: (locked)", shown);
        Assert.Contains("Rank: Private", shown);
        // Swiping the list left scrolls to the next rank.
        Assert.Contains("Rank: Specialist", Run("swipe left Level List", "wait 0.5", "show"));

        // Back from River 1, the level that unlocked Jungle 1, as the level scene leaves things.
        LevelCompletionManager.SetLevelComplete(new LevelData(LevelArea.River, 1));
        // Writes the private m_levelData directly, so the menu loads as if coming back from River
        // 1.
        Make.Set(LevelChanger.Instance, "m_levelData", new LevelData(LevelArea.River, 1));
        // The posted notification names Jungle 1 as just unlocked, so the menu returns to the
        // level select, not the title, and shows the glow.
        EventNotification.Add<LevelUnlockedEventNotification>().m_levelUnlocked = new LevelData(LevelArea.Jungle, 1);
        LevelChanger.Instance.LoadMainMenu();
        shown = Run("wait 1.5", "show");
        Assert.DoesNotContain(kTitle, shown);
        Assert.Contains("Rank: Private", shown);
        Assert.Contains("Jungle 1: (open)", shown);
        Assert.Contains("Unlock Glow: (Menu_UnLockGlow)", shown);
    }

    [Fact]
    public void M4_PickingAnOpenLevelLoadsItsAreaAfterThePreloader()
    {
        // River 1 stays locked until Mountain 1 is done, so its button can't be clicked.
        Assert.Contains("Nothing to click: River 1", Run("click Play", "wait 0.5", "click River 1"));
        Assert.Contains("Loading: Loading...", Run("click Mountain 1", "show"));
        // The scene is still Menu at 1.6 s and MountainScene by 1.8 s.
        Run("wait 1.6");
        Assert.Equal("Menu", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("MountainScene", Application.loadedLevelName);
        Assert.Equal(LevelArea.Mountain, LevelChanger.Instance.LevelData.levelArea);
        Assert.Equal(1, LevelChanger.Instance.LevelData.rankNumber);
    }

    [Fact]
    public void M5_SettingsSavesSoundAndReachesTheServices()
    {
        Assert.Contains("Sound On: (lit)", Run("click Settings", "wait 0.5", "show"));
        Run("click Sound");
        // Restarting shows that Sound Off was saved and is applied to the listener volume.
        Start();
        Assert.Contains("Sound Off: (lit)", Run("click Settings", "wait 0.5", "show"));
        Assert.Equal(0f, AudioListener.volume);
        Run("click Notifications");
        Assert.True(Logged("Toggle notification True"));
        // The purchase manager is spawned first so that Restore has a handler to log from.
        RealMoneyPurchaseManager.SpawnIfNotSpawned();
        Run("click Restore");
        Assert.True(Logged("RESTORING PURCHASES."));
        // As after a session had opened: the logout ends it, so the login is offered again.
        SocialNetworkingManager.isFacebookLoggedIn = true;
        Run("click Logout", "click Done", "wait 0.5", "click Facebook");
        Assert.True(Logged("Log out of facebook") && Logged("login refused"));
    }

    [Fact]
    public void M6_AchievementsAndLeaderboardsAskForSignIn()
    {
        Run("click Achievements");
        Assert.True(Logged("Authenticate with Google Play Games Services.") && Logged("auth failed"));
        Run("click Play", "wait 0.5", "click Leaderboard");
        Assert.True(Logged("authenticate refused"));
    }

    [Fact]
    public void M7_GiftsAreFetchedClaimedAndGivenOncePerFourHours()
    {
        // Clears the received requests and adds one, so the gifts panel lists exactly this sender.
        Facebook.TestClearReceivedRequests();
        Facebook.TestReceiveRequest("req1", "Here's 10 coins", "Ann", "42");
        Run("click Facebook");
        Assert.True(Logged("login refused"));
        Assert.Contains("Sender: Ann", Run("click Gifts", "wait 0.5", "show"));
        // Claiming the 10-coin gift takes the coins from 100 to 110; the second Claim finds no
        // button.
        Assert.Contains("Coins: 110", Run("click Claim", "show", "click Claim"));
        // m_out holds all output since the session started, unlike the string Run returns.
        Assert.Contains("Nothing to click: Claim", m_out.ToString());

        Run("click Give");
        Assert.True(Logged("dialog apprequests refused") && SocialNetworkingManager.isGiftingAvailable);
        // A gift time of now, stored as a binary DateTime string, should show the full 4-hour
        // wait.
        PlayerPrefs.SetString("GiftTime", DateTime.Now.ToBinary().ToString());
        Assert.Contains("Timer: You'll be able to send gifts again in 4 hours and 0 minutes.", Run("click Give", "wait 0.5", "show"));
    }

    [Fact]
    public void M8_MoreGamesTwitterAndPrivacyOpenTheirLinks()
    {
        string shown = Run("click More Games", "wait 0.5", "show");
        // Keeps the dump lines that list games; Substring(6) strips the 6-character "Game: "
        // prefix to get the button name.
        string[] games = System.Array.FindAll(shown.Split('\n'), line => line.StartsWith("Game: "));
        Assert.True(games.Length > 1);
        Run("click " + games[0].Substring(6).Trim(), "click Back", "wait 0.5", "click Twitter", "click Privacy");
        Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id="));
        Assert.True(Logged("OpenURL: https://twitter.com/") && Logged("OpenURL: http://www.gamestudio.example/privacyAA.html"));
    }
}
