/*
 * Exercises the shared level jobs by starting a host session, entering a level through typed menu
 * commands, and then checking shown labels, engine statics and the persisted managers. Play comes
 * first in each test. It marks the earlier areas complete, starts the session, seeds the coins and
 * lands in the area's scene, paused behind the power-up menu. Tests then click Go to unpause
 * before touching level objects. Finish and Die drive the level to its results or its fail panel
 * with bounded retries, so callers can read ResultTime, FailureMessage and the timer afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The jobs every level shares (L1-L7, L11-L13) and the rules they rest on, driven through the host's typed
/// commands on the level scenes as host/ builds them. The level's "Coin", "Checkpoint", "Enemy" and "End" come from the area's part.</summary>
public class LevelTests : HostTest
{

    /// <summary>Starts the program, opens rank 1 of the area from the menu (the areas before it count as done) with that many coins.</summary>
    private void Play(LevelArea area, int coins = 100)
    {
        // Marks rank 1 of every area with a lower enum value complete, so the level select lists
        // the target's rank 1 as open; the cast makes the enum's order the unlocking order.
        for (int before = 0; before < (int)area; before++)
            LevelCompletionManager.SetLevelComplete(new LevelData((LevelArea)before, 1));
        // The session starts only after the completion flags are written, so the menu it builds
        // already sees them.
        m_session = new HostSession(m_out);
        // The coins are set only after this first short wait, once the session is running, so the
        // chosen amount is what the level sees.
        Run("wait 0.1");
        CurrencyManager.SetCoins(coins);
        // Play opens the level select and the area's rank 1 button loads it; the 2 seconds cover
        // the preloader, which lands in the scene at about 1.8 s.
        Run("click Play", "wait 0.5", "click " + area + " 1", "wait 2");
        Assert.Equal(area + "Scene", Application.loadedLevelName);
    }



    /// <summary>
    /// Turns an "mm:ss" label into total seconds, e.g. "01:05" gives 1 * 60 + 5 = 65; a label that
    /// isn't shown gives null, and Split then throws, failing the test.
    /// </summary>
    private int Seconds(string label)
    {
        string[] time = Shown(label).Split(':');
        return int.Parse(time[0]) * 60 + int.Parse(time[1]);
    }

    /// <summary>Touches the end (in the Jungle, once Jack swung to the last vine and the helicopter came) and waits for the results.</summary>
    private void Finish()
    {
        // In non-Jungle scenes this loop doesn't run; in the Jungle it taps and touches Vine1 to
        // Vine6 in turn, stopping early if the scene changes.
        for (int vine = 1; vine <= 6 && Application.loadedLevelName == "JungleScene"; vine++)
            Run("tap", "touch Vine" + vine);
        Run("touch End");
        // Polls at most 100 times, 0.1 s apart, for about 10 s of game time; a timeout is silent,
        // so the caller's assertions on ResultTime catch it.
        for (int frames = 0; frames < 100 && Shown("ResultTime") == null; frames++)
            Run("wait 0.1");
    }

    /// <summary>Touches the enemy until the fail panel comes in; true if it did.</summary>
    private bool Die()
    {
        // Stops as soon as HP reaches 0; the cap of 12 hits stops a level that never kills from
        // looping forever, and the 3 s gap lets each hit play out before the next.
        for (int hits = 0; hits < 12 && BaseGameManager.Instance.CharacterHP > 0; hits++)
            Run("touch Enemy", "wait 3");
        // Gives the fail panel time to come in before it is looked for.
        Run("wait 1.5");
        return Shown("FailureMessage") != null;
    }

    /// <summary>
    /// Read fresh on each use, so it follows the manager through scene reloads.
    /// </summary>
    private static BaseGameManager Manager { get { return BaseGameManager.Instance; } }

    /// <summary>
    /// Runs once for each of the three areas, with the same checks on the starting HUD and the
    /// first moments of play.
    /// </summary>
    [Theory]
    [InlineData(LevelArea.Mountain)]
    [InlineData(LevelArea.River)]
    [InlineData(LevelArea.Jungle)]
    public void L1_L5_TheLevelStartsPausedBehindThePowerUpsAndTheHudFollowsThePlay(LevelArea area)
    {
        Play(area);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<BasePlayerCharacter>());
        Assert.NotNull(Make.Get(Manager, "m_spawnedLevelGO"));
        Assert.Equal("6/6", Shown("Health"));
        Assert.Equal("000", Shown("Coins"));
        Assert.Equal("00:00", Shown("TimerLabel"));
        Assert.Equal("Power Ups", Shown("PowerUpMenuTitle"));
        // A time scale of zero shows the level is frozen while the power-up menu is open.
        Assert.Equal(0f, Time.timeScale);
        // Each comparison ties one power-up to one area: the label must show in that area and must
        // be absent in the other two.
        Assert.Equal(area == LevelArea.River, Shown("Breath owned") != null);
        Assert.Equal(area == LevelArea.Jungle, Shown("Hippo owned") != null);

        // Go closes the menu, and two seconds of play move the timer to 00:02.
        Run("click Go", "wait 2");
        Assert.Null(Shown("PowerUpMenuTitle"));
        Assert.Equal("00:02", Shown("TimerLabel"));
        Assert.Null(Shown("CheckpointReached"));
        // In the Jungle the checkpoint is a vine Jack jumps to.
        Run("touch Coin", area == LevelArea.Jungle ? "tap" : "wait 0", "touch Checkpoint", "touch Enemy");
        Assert.Equal("001", Shown("Coins"));
        Assert.Equal("Checkpoint reached!", Shown("CheckpointReached"));
        Assert.True(Manager.CharacterHP < 6);
        // The HUD follows the manager's HP; for example, HP 5 reads "5/6".
        Assert.Equal(Manager.CharacterHP + "/6", Shown("Health"));
    }

    [Fact]
    public void L2_BuyingAPowerUpSpendsItsCostAndTooFewCoinsOffersTheStore()
    {
        // 45 coins pay for one Full Health at 30, which leaves 15, too few for a second.
        Play(LevelArea.Mountain, 45);
        Assert.Equal("30", Shown("Full Health cost"));
        Assert.Contains("buy Full Health for 30 coins", Run("click Buy Full Health", "show"));
        Run("click Confirm", "wait 0.5");
        Assert.Equal(15, CurrencyManager.GetCoins());
        Assert.Equal("1", Shown("Full Health owned"));

        // With 15 coins, confirming the buy prompt brings the not-enough message; confirming that
        // opens the store, and the coins and the owned count stay unchanged.
        Assert.Contains("don't have enough coins", Run("click Buy Full Health", "click Confirm", "show"));
        Run("click Confirm", "wait 0.5");
        Assert.Equal("Get More Coins", Shown("StoreTitle"));
        Assert.Equal(15, CurrencyManager.GetCoins());
        Assert.Equal("1", Shown("Full Health owned"));
    }

    [Fact]
    public void L3_UsingAPowerUpRunsItsActivator()
    {
        Play(LevelArea.Jungle);
        // All three buys come out of the default 100 coins.
        Run("click Buy Full Health", "click Confirm", "click Buy Time Reduce", "click Confirm", "click Buy Invincibility", "click Confirm");
        Run("click Go", "wait 7", "touch Enemy");
        Assert.NotEqual("6/6", Shown("Health"));
        Run("click Use Full Health", "click Use Time Reduce", "click Use Invincibility", "wait 0.1");
        Assert.Equal("6/6", Shown("Health"));
        Assert.Equal("0", Shown("Full Health owned"));
        // Seven seconds have passed, yet the timer reads 1 to 3 s, so Time Reduce took time off
        // the clock.
        Assert.InRange(Seconds("TimerLabel"), 1, 3);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<InvincibilityActivator>());
        Run("wait 7.5");
        // Invincibility ends on its own within the extra 7.5 s.
        Assert.Null(UnityEngine.Object.FindObjectOfType<InvincibilityActivator>());
        // The flashing over, the helmet wears its own material again, not the body's.
        SuperJackEffect effect = UnityEngine.Object.FindObjectOfType<SuperJackEffect>();
        Assert.NotSame(effect.Model.renderer.material, effect.Helmet.renderer.material);
    }

    [Fact]
    public void L4_PauseResumeAndTheConfirmedRestartAndMainMenu()
    {
        Play(LevelArea.River);
        Run("click Go", "click Pause", "wait 0.5");
        Assert.Equal("Paused", Shown("PauseTitle"));
        Assert.Equal(0f, Time.timeScale);
        Run("click Resume", "wait 0.5");
        Assert.Null(Shown("PauseTitle"));
        Assert.Equal(1f, Time.timeScale);

        // Dismissing the restart prompt must not reload; only Confirm reloads the scene.
        Assert.DoesNotContain("Scene loaded", Run("click Pause", "wait 0.5", "click Restart", "click Dismiss", "wait 0.5"));
        Assert.Contains("Scene loaded: RiverScene", Run("click Restart", "click Confirm"));
        Assert.Contains("Scene loaded: Menu", Run("click Go", "click Pause", "wait 0.5", "click MainMenu", "click Confirm"));
        // Leaving for the main menu also logs an interstitial request.
        Assert.True(Logged("Play Interstitial"));
    }

    [Fact]
    public void L6_AtZeroHealthTheContinueRespawnsAtTheCheckpointForTwentyFiveCoins()
    {
        Play(LevelArea.River);
        Run("click Go", "wait 6", "touch Checkpoint");
        Assert.True(Die());
        Assert.NotNull(Shown("CheckpointAvailable"));
        // Taken before the 2 s spent dead, so the check below shows that this time is left out.
        int secondsAtDeath = Seconds("TimerLabel");
        Run("wait 2", "click Respawn");
        Checkpoint checkpoint = (Checkpoint)Make.Get(Manager, "m_lastHitCheckpoint");
        Assert.True(Vector3.Distance(checkpoint.RespawnPosition, UnityEngine.Object.FindObjectOfType<BasePlayerCharacter>().transform.position) < 1f);
        // The continue costs 25 of the 100 starting coins.
        Assert.Equal(75, CurrencyManager.GetCoins());
        Run("wait 1");
        Assert.Equal("6/6", Shown("Health"));
        Assert.Null(Shown("FailureMessage"));
        // The time after a continue goes on from the time at death (the dead time left out).
        Assert.InRange(Seconds("TimerLabel"), secondsAtDeath + 1, secondsAtDeath + 2);
    }

    [Fact]
    public void L6_TheContinueIsRefusedWithFewerThanTwentyFiveCoins()
    {
        // Starts one coin short of the 25 a continue costs.
        Play(LevelArea.Mountain, 24);
        Run("click Go", "touch Checkpoint");
        Assert.True(Die());
        Assert.Contains("don't have enough coins to use the Checkpoint", Run("click Respawn", "show"));
        Assert.Equal(24, CurrencyManager.GetCoins());
        Run("click Confirm", "wait 0.5");
        Assert.Equal("Get More Coins", Shown("StoreTitle"));
        // A refused continue leaves Jack dead.
        Assert.True(Manager.CharacterHP <= 0);
    }

    [Theory]
    [InlineData(LevelArea.Mountain)]
    [InlineData(LevelArea.River)]
    [InlineData(LevelArea.Jungle)]
    public void L7_FinishingShowsTheResultsAndOpensTheNextAreaOrAfterJungleTheNextRank(LevelArea area)
    {
        Play(area);
        Run("click Go", "wait 3", "touch Coin");
        Finish();
        // 3 s of waiting plus the finishing touches and the polling in Finish.
        Assert.InRange(Seconds("ResultTime"), 3, 12);
        Assert.Equal("02:00", Shown("BestTime"));
        Assert.Equal("1", Shown("ResultCoins"));
        // The rank shown after Jungle is m_ranks[1]; after Mountain and River it is m_ranks[0].
        Assert.Equal(LevelCompletionManager.m_ranks[area == LevelArea.Jungle ? 1 : 0], Shown("RankName"));
        // The 100 starting coins plus the one collected.
        Assert.Equal(101, CurrencyManager.GetCoins());
        // The life and star lines show only after a further delay.
        Run("wait 4.5");
        Assert.Equal("100% Life =", Shown("Life"));
        Assert.Equal("(Menu_starfull)", Shown("Star3"));

        Assert.Contains("Scene loaded: " + area + "Scene", Run("click Replay"));
        Run("click Go");
        Finish();
        Run("click Continue", "wait 1.5");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("(Menu_starfull)", Shown(area + " 1 star 3"));
        // After Jungle, the next rank opens at Mountain 2; otherwise the next enum value's rank 1
        // opens, e.g. Mountain leads to River 1.
        string next = area == LevelArea.Jungle ? "Mountain 2" : (area + 1) + " 1";
        Assert.Equal("(open)", Shown(next));
    }

    [Fact]
    public void Rules_StarsComeFromTheHealthLeftAndTheBestTimeAndStarsAreKept()
    {
        Play(LevelArea.Mountain);
        LevelData level = new LevelData(LevelArea.Mountain, 1);
        Run("click Go", "wait 4", "touch Enemy");
        // One enemy hit leaves 3 to 5 of 6 HP, which earns two stars.
        Assert.InRange(Manager.CharacterHP, 3, 5);
        Finish();
        Run("wait 4.5");
        Assert.Equal("(Menu_starfull)", Shown("Star2"));
        Assert.Equal("(Menu_starempty)", Shown("Star3"));
        Assert.Equal(2, LevelCompletionManager.GetLevelStarCompletion(level));
        float best = HighScoreManager.GetTime(level);
        Assert.InRange(best, 4f, 10f);

        Run("click Replay", "click Go", "wait 6");
        Finish();
        // The slower replay keeps the earlier best, shown through Util.FormatTime.
        Assert.Equal(Util.FormatTime(best), Shown("BestTime"));
        Assert.Equal(best, HighScoreManager.GetTime(level));
        Run("wait 4.5");
        Assert.Equal("(Menu_starfull)", Shown("Star3"));
        // An unhurt run gives three stars even though its time doesn't count as a best.
        Assert.Equal(3, LevelCompletionManager.GetLevelStarCompletion(level));

        Run("click Replay", "click Go", "wait 1", "touch Enemy");
        Finish();
        // This run waits 1 s instead of 4 s, so the new best is about 3 s lower.
        Assert.InRange(HighScoreManager.GetTime(level), best - 3.5f, best - 2.5f);
        // The hit in this run would earn fewer stars, yet the stored three are kept.
        Assert.Equal(3, LevelCompletionManager.GetLevelStarCompletion(level));
    }

    [Fact]
    public void L11_TutorialsShowTheirPopUpsAndTheGameResumesWhenTheyClose()
    {
        Play(LevelArea.Jungle);
        Run("click Go", "touch TextTutorial", "wait 0.5");
        Assert.StartsWith("Grab the coins", Shown("TutorialText"));
        // Each tutorial pop-up freezes the game until it is closed.
        Assert.Equal(0f, Time.timeScale);
        Run("click CloseTutorial", "touch ImageTutorial", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("TutorialImage").renderer.material.mainTexture);
        Run("click CloseImage", "touch PowerUpTutorial", "wait 0.5");
        Assert.NotNull(Shown("TutorialStep"));
        Assert.Equal(0f, Time.timeScale);
        Run("click TutorialAction");
        // The interactive step resumes play and applies invincibility.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<InvincibilityActivator>());

        // The interactive tutorial is given once.
        Assert.Contains("Nothing to touch: PowerUpTutorial", Run("click Pause", "wait 0.5", "click Restart", "click Confirm", "touch PowerUpTutorial"));
    }

    [Fact]
    public void L12_TouchesBecomeTapsHoldsAndSwipesWhileTheGameRuns()
    {
        Play(LevelArea.Mountain);
        // Upward swipes add 1 and any other direction adds 100, so a swipe in the wrong direction
        // can't pass as a single count.
        int taps = 0, holds = 0, swipes = 0;
        Action<Vector3> onTap = p => taps++, onHold = p => holds++;
        Action<Vector3, Vector3> onSwipe = (from, to) => swipes += to.y > from.y ? 1 : 100;
        InputManager.OnTap += onTap;
        InputManager.OnInputHold += onHold;
        InputManager.OnSwipe += onSwipe;
        try
        {
            // A tap while the power-up menu is up is not reported.
            Run("tap");
            Assert.Equal(0, taps);
            Run("click Go", "wait 0.5", "tap", "hold 0.5", "swipe up");
            Assert.Equal(2, taps);
            // Holds are reported repeatedly during the half-second hold, so they are counted
            // within a range.
            Assert.InRange(holds, 15, 25);
            Assert.Equal(1, swipes);
        }
        finally
        {
            InputManager.OnTap -= onTap;
            InputManager.OnInputHold -= onHold;
            InputManager.OnSwipe -= onSwipe;
        }
    }

    [Fact]
    public void L13_APaidCoinPackAndRemoveAdsAreAwarded()
    {
        Play(LevelArea.River);
        Run("click Store", "wait 0.5");
        // Completes both purchases directly, with no store interaction; the 150-coin pack lifts
        // 100 to 250.
        P31.GoogleIAB.TestCompletePurchase("android_aa_coins0150");
        P31.GoogleIAB.TestCompletePurchase("android_aa_noad");
        Run("wait 0.5");
        Assert.Equal(250, CurrencyManager.GetCoins());
        Assert.True(NonConsumablePurchaseManager.GetPurchased("aa_removeads"));
    }

    [Fact]
    public void L13_TheRealMoneyStoreAnswersUnpaidAndTheAdVideoGivesNoCoins()
    {
        Play(LevelArea.River);
        Run("click Store", "wait 0.5");
        Assert.Equal("150 Coins", Shown("Coins150 name"));
        // Each paid product reports a failed purchase, which must be dismissed before the next
        // click.
        foreach (string product in new[] { "Coins150", "Coins1750", "RemoveAds" })
        {
            Run("click " + product);
            Assert.StartsWith("Purchase Failed", Shown("Message"));
            Run("click Dismiss");
        }
        Assert.False(NonConsumablePurchaseManager.GetPurchased("aa_removeads"));
        Run("click FreeCoins", "wait 1");
        // The ad video leaves the 100 starting coins untouched.
        Assert.Equal(100, CurrencyManager.GetCoins());
        Run("click CloseStore", "wait 0.5");
        // Closing the store returns to the power-up menu the level opened with.
        Assert.Equal("Power Ups", Shown("PowerUpMenuTitle"));
    }
}
