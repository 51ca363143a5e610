using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jungle play (L8) driven through the host's typed commands on the JungleScene as host/ builds it: taps jump
/// vine to vine (`touch VineN` is the grab contact), swipes climb, the water drowns, the helicopter ends the level.</summary>
public class JungleTests : HostTest
{

    private static JungleGameManager Manager { get { return (JungleGameManager)BaseGameManager.Instance; } }
    private static JungleCharacter Jack { get { return Manager.Character; } }

    /// <summary>Starts the program and opens that Jungle rank (rank 4 plays rank 1's level), then closes the power-up menu.</summary>
    private void Play(int rank)
    {
        m_session = new HostSession(m_out);
        EngineHost.RegisterResource("LevelPrefabs/jl04", Resources.Load("LevelPrefabs/jl01"));
        LevelChanger.Instance.ChangeLevel(new LevelData(LevelArea.Jungle, rank));
        Run("wait 2", "click Go");
        Assert.Equal("JungleScene", Application.loadedLevelName);
    }



    /// <summary>Jumps and grabs each vine in turn.</summary>
    private void SwingTo(params string[] vines)
    {
        foreach (string vine in vines)
            Run("tap", "touch " + vine);
    }

    private GameObject SavedVine { get { return (GameObject)Make.Get(Manager, "savedVine"); } }

    [Fact]
    public void L8_JackSwingsVineToVineClimbsAndTheHelicopterAtTheLastVineEndsTheLevel()
    {
        Play(1);
        Assert.Equal("at -4.0, 8.9", Shown("Jack"));
        Run("tap");
        Assert.True(Jack.isInFlight);
        Run("touch Vine1");
        Assert.Equal("on Vine1 link 3", Shown("Jack"));
        Run("swipe down", "wait 0.6");
        Assert.Equal("on Vine1 link 5", Shown("Jack"));
        Run("swipe up", "wait 0.6");
        Assert.Equal("on Vine1 link 3", Shown("Jack"));
        Run("touch Enemy");
        Assert.Equal("5/6", Shown("Health"));

        SwingTo("Vine2", "Vine3", "Vine4", "Vine5");
        Assert.Equal("on Vine5 link 3", Shown("Jack"));
        Assert.Equal("away", Shown("Helicopter"));
        SwingTo("Vine6");
        Assert.Equal("here", Shown("Helicopter"));
        Run("tap");
        Assert.Equal("on Vine6 link 3", Shown("Jack"));
        Run("touch End");
        Assert.Equal("on the rope ladder", Shown("Jack"));
        // On the rope ladder his collider is off: the blades can't reach him.
        Assert.Contains("Nothing to touch: Blades", Run("wait 1", "touch Blades"));
        Run("wait 7");
        Assert.NotNull(Shown("ResultTime"));
        // A cleared level leaves Jack out of play: enemies no longer hurt him.
        Assert.False(Jack.isAlive);
        Run("touch Enemy2");
        Assert.Equal(5, Manager.CharacterHP);
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(2, 3)]
    [InlineData(4, 6)]
    public void Rules_TheWaterCostsThreeUpToRankThreeAndSixAbove(int rank, int damage)
    {
        Play(rank);
        SwingTo("Vine1", "Vine2");
        Run("tap", "wait 0.5", "touch Water", "wait 2");
        Assert.Equal(6 - damage, Manager.CharacterHP);
        if (damage == 3)
            Assert.Equal("on Vine2 link 2", Shown("Jack"));
        else
            Assert.NotNull(Shown("CheckpointAvailable"));
    }

    [Fact]
    public void Rules_AVineOfACheckpointChunkIsSavedWhenJackLatchesOn()
    {
        Play(1);
        Assert.Null(SavedVine);
        SwingTo("Checkpoint");
        Assert.Equal("Vine1", SavedVine.name);
        Assert.Equal("Checkpoint reached!", Shown("CheckpointReached"));
        SwingTo("Vine2", "Vine3", "Vine4");
        Assert.Equal("Vine1", SavedVine.name);
        SwingTo("Checkpoint2");
        Assert.Equal("Vine5", SavedVine.name);
    }

    [Fact]
    public void Rules_TheAntKnockedOffItsVineComesBackToItsLinkOnARespawn()
    {
        Play(1);
        Ant ant = Object.FindObjectOfType<Ant>();
        Run("wait 3.5", "touch Enemy2");
        Assert.Null(ant.transform.parent);
        Run("tap", "touch Vine1", "tap", "touch Water", "tap", "touch Water", "wait 2", "click Respawn", "wait 0.5");
        // Placed on link 2, it patrols down from there again: on to link 3.
        Assert.Equal("Link03", ant.transform.parent.name);
    }

    [Fact]
    public void Rules_ARespawnReturnsJackToTheSavedVineOrElseToTheSpawnPoint()
    {
        Play(1);
        SwingTo("Vine1", "Vine2");
        Run("tap", "touch Water", "tap", "touch Water", "tap", "swipe up");
        // Dead and fallen off, he neither jumps nor climbs.
        Assert.False(Jack.isInFlight);
        Assert.StartsWith("at ", Shown("Jack"));
        Run("wait 2", "click Respawn", "wait 0.5");
        Assert.Equal("on Vine1 link 2", Shown("Jack"));
        Assert.Equal("6/6", Shown("Health"));
        Assert.Equal(75, CurrencyManager.GetCoins());
        SwingTo("Vine2");
        Assert.Equal("on Vine2 link 3", Shown("Jack"));

        // With no vine saved (the HUD offers no continue then), the manager's respawn puts Jack back at the spawn point.
        Play(1);
        Run("tap", "touch Water", "tap", "wait 0.5", "touch Water", "wait 2");
        Assert.NotNull(Shown("NoCheckpoint"));
        Manager.Respawn(true);
        Run("wait 1.5");
        Assert.Equal("at -4.0, 8.9", Shown("Jack"));
        Assert.True(Jack.isAlive);
    }
}
