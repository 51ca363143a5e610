/*
 * Plays the River level through HostSession text commands (wait, click, tap, touch) and checks the
 * on-screen text and the game manager's state. Shown reads a named piece of displayed text, Run
 * returns the session's output, and Make.Get reads a game manager field by its name. Every test
 * starts inside River rank 1, which the constructor reaches through the menu.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The River level (L9) through the River scene as host/ builds it: swimming, the punch, the end vine,
/// and the breath and hit rules. Each test opens River rank 1 from the menu and closes the power-up menu.</summary>
public class RiverTests : HostTest
{

    public RiverTests()
    {
        // River rank 1 is locked until Mountain rank 1 is complete, so it is marked complete
        // before the menu is opened.
        LevelCompletionManager.SetLevelComplete(new LevelData(LevelArea.Mountain, 1));
        m_session = new HostSession(m_out);
        Run("wait 0.1", "click Play", "wait 0.5", "click River 1", "wait 2", "click Go");
    }



    private int Breath()
    {
        // Breath is displayed as a percentage such as "57%", so the sign is trimmed before
        // parsing.
        return int.Parse(Shown("Breath").TrimEnd('%'));
    }

    private static float JackX
    {
        get { return Object.FindObjectOfType<RiverCharacter>().transform.position.x; }
    }

    [Fact]
    public void L9_JackSwimsRightAPunchKillsAPiranhaAndTheEndVineShowsTheKills()
    {
        Assert.Equal("RiverScene", Application.loadedLevelName);
        float x = JackX;
        Run("wait 1.5");
        // Jack covers 5 to 6 units in 1.5 seconds, which is about 3.3 to 4 units per second.
        Assert.InRange(JackX - x, 5f, 6f);
        Run("tap", "wait 0.5");
        Assert.Equal(1, (int)Make.Get(BaseGameManager.Instance, "m_numEnemiesKilled"));
        // Once the punch has killed the piranha, touching it is reported as having nothing to
        // touch.
        Assert.Contains("Nothing to touch: Piranha", Run("wait 2", "touch Piranha"));
        Run("touch End", "wait 3");
        Assert.NotNull(Shown("ResultTime"));
        Assert.Equal("1", Shown("EnemiesKilled"));
    }

    [Fact]
    public void BreathRunningOutDrownsJack()
    {
        Run("wait 29");
        // Breath is almost gone after 29 seconds but Jack has not failed yet, and it runs out
        // within the next 3 seconds.
        Assert.InRange(Breath(), 1, 4);
        Assert.Null(Shown("FailureMessage"));
        Run("wait 3");
        Assert.NotNull(Shown("FailureMessage"));
        Assert.Equal(6, BaseGameManager.Instance.CharacterHP);
    }

    [Fact]
    public void AirRestoresBreathUpToTheMost()
    {
        Run("wait 10");
        int before = Breath();
        Run("touch Air");
        // One Air restores about 25 breath, and two more can only bring it up to the cap of 100.
        Assert.InRange(Breath() - before, 24, 26);
        Run("touch Air", "touch Air");
        Assert.Equal(100, Breath());
    }

    [Fact]
    public void AHitDuringAPunchKeepsItsSlowdown()
    {
        Run("tap", "touch Enemy");
        float x = JackX;
        Run("wait 0.6");
        // 1 to 1.4 units in 0.6 seconds is well below the free swimming speed, which shows that
        // the hit's slowdown still applied during the punch.
        Assert.InRange(JackX - x, 1f, 1.4f);
    }

    [Fact]
    public void AContinueAfterADeathInAPunchSwimsOnAndPunchesAgain()
    {
        Run("wait 1");
        for (int i = 0; i < 5; i++)
            Run("touch Enemy", "wait 1.6");
        Run("wait 1.3", "touch Checkpoint", "tap", "touch Enemy", "wait 3", "click Respawn", "wait 1");
        float x = JackX;
        Run("wait 2");
        Assert.True(JackX - x > 5f);
        int breath = Breath();
        Run("tap", "wait 1");
        // A drop of at least 6 breath in the second after the tap shows that a punch ran again
        // after the respawn.
        Assert.True(breath - Breath() >= 6);
    }

    [Fact]
    public void TheEelsArcCostsHealthWhileOnAndCantBeTouchedWhileOff()
    {
        // The arc starts off, is on after 1.5 seconds, and is off again 2 seconds later.
        Assert.Contains("Nothing to touch: Eels", Run("touch Eels"));
        Run("wait 1.5", "touch Eels");
        Assert.Equal(5, BaseGameManager.Instance.CharacterHP);
        Assert.Contains("Nothing to touch: Eels", Run("wait 2", "touch Eels"));
    }
}
