/*
 * Covers the Mountain run and its rules. Each test's constructor opens Mountain 1 in a new session
 * and clicks Go, so every test starts with the run underway. Jack, Helicopter and JumpState look
 * up the scene on each read, so they stay current after respawns. Tests steer events by touching
 * named triggers and check Jack's parent, position and private jump state.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The Mountain run (L10) and its rules, driven through the host's typed commands on MountainScene as host/ builds it.</summary>
public class MountainTests : HostTest
{

    public MountainTests()
    {
        // xUnit builds a new instance for each test, so every test gets its own session and level.
        m_session = new HostSession(m_out);
        Run("wait 0.1", "click Play", "wait 0.5", "click Mountain 1", "wait 2", "click Go");
        Assert.Equal("MountainScene", Application.loadedLevelName);
    }



    private static JackMountain Jack { get { return Object.FindObjectOfType<JackMountain>(); } }
    private static Transform Helicopter { get { return Object.FindObjectOfType<MountainHelicopter>().transform; } }

    /// <summary>
    /// Reads the private m_jumpState and compares it by its name as a string.
    /// </summary>
    private static string JumpState { get { return Make.Get(Jack, "m_jumpState").ToString(); } }

    [Fact]
    public void L10_JackJumpsOffTheIntroHelicopterRunsJumpsAndTheFinishShowsTheResults()
    {
        Run("wait 1.5");
        // For about the first 1.5 s Jack hangs under the helicopter; by 3 s he has dropped off and
        // is running.
        Assert.Equal("HangPoint", Jack.transform.parent.name);
        Run("wait 1.5");
        Assert.Null(Jack.transform.parent);
        Assert.Equal("Running", JumpState);
        float x = Jack.transform.position.x;
        Run("wait 1");
        // Running covers about 5 units per second.
        Assert.InRange(Jack.transform.position.x - x, 4.5f, 5.5f);

        // Two taps 0.1 s apart give the second jump; he then lands back at ground height.
        Run("tap", "wait 0.1", "tap");
        Assert.Equal("SecondJump", JumpState);
        Run("wait 1.5");
        Assert.Equal("Running", JumpState);
        Assert.InRange(Jack.transform.position.y, -1.5f, -1.3f);

        Run("touch End", "wait 1");
        Assert.NotNull(Shown("ResultTime"));
        Run("wait 1.5");
        x = Jack.transform.position.x;
        Run("wait 1");
        // After the results show, Jack stays in place.
        Assert.Equal(x, Jack.transform.position.x);
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void Rule_TheHelicopterCatchesASlowRunnerWithTheFailureMessageAndTheContinue()
    {
        Run("wait 4", "touch Checkpoint", "wait 3");
        Assert.Null(Shown("FailureMessage"));
        // Before any stun, Jack keeps more than 5 units ahead of the helicopter.
        Assert.True(Jack.transform.position.x - Helicopter.position.x > 5f);

        // Two stuns let the helicopter catch up; being caught fails the run without costing HP.
        Run("touch Stun", "wait 0.6", "touch Stun", "wait 3");
        Assert.Equal("Too slow! Do it again!", Shown("FailureMessage"));
        Assert.NotNull(Shown("CheckpointAvailable"));
        Assert.Equal(6, BaseGameManager.Instance.CharacterHP);
        Run("click Respawn", "wait 1");
        // The continue costs 25 of 100 coins.
        Assert.Equal(75, CurrencyManager.GetCoins());
        Assert.Null(Shown("FailureMessage"));
    }

    [Fact]
    public void Rule_OnAContinueTheHelicopterGoesBackBehindTheCheckpoint()
    {
        // Not jumping the rock at x 80, Jack stands there until the helicopter comes.
        Run("touch Checkpoint", "wait 30");
        Assert.Equal("Too slow! Do it again!", Shown("FailureMessage"));
        Assert.InRange(Jack.transform.position.x, 78f, 80f);
        Run("click Respawn");
        Vector3 checkpoint = ((Checkpoint)Make.Get(BaseGameManager.Instance, "m_lastHitCheckpoint")).RespawnPosition;
        // Respawning puts the helicopter 8 units behind the checkpoint. It holds there for 1.9 s,
        // then in 4 s moves 17 to 19 units.
        Assert.InRange(Helicopter.position.x - (checkpoint.x - 8f), -0.01f, 0.01f);
        Assert.InRange(Jack.transform.position.x - checkpoint.x, 0f, 0.5f);
        Run("wait 1.9");
        Assert.InRange(Helicopter.position.x - (checkpoint.x - 8f), -0.01f, 0.01f);
        Run("wait 4");
        Assert.Null(Shown("FailureMessage"));
        Assert.InRange(Helicopter.position.x - (checkpoint.x - 8f), 17f, 19f);
    }

    [Fact]
    public void Rule_AHitWhileStunnedEndsTheStunAndJackRunsOn()
    {
        Run("wait 4", "touch Stun", "wait 0.2", "touch Enemy", "wait 2");
        float x = Jack.transform.position.x;
        Run("wait 1");
        // The hit ends the stun, and Jack again covers about 5 units per second.
        Assert.InRange(Jack.transform.position.x - x, 4.5f, 5.5f);
    }

    [Fact]
    public void Rule_OnlyTheEndOfTheChunkJackIsInAdvancesTheLevel()
    {
        // Knocked back, Jack enters the first chunk's end again and again.
        for (int entries = 0; entries < 5; entries++)
            Run("touch Start(Clone)");
        // Repeated entries into the first chunk's end advance the index to 1 only once.
        Assert.Equal(1, Make.Get(Object.FindObjectOfType<BaseLevel>(), "m_chunkIndexPlayerIsIn"));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void Rule_AContinueSetsTheRolledBoulderWaitingAgainEvenThroughAFreeze()
    {
        Run("click PowerUps", "wait 0.5", "click Buy Freeze Bomb", "click Confirm", "click Go", "wait 3");
        // Rolls the boulder, falls into the pit and continues, so the boulder is reset to its
        // waiting position.
        Run("touch Checkpoint", "touch BoulderZone", "wait 1", "touch Pit", "wait 3", "click Respawn", "wait 1");
        Vector3 waiting = GameObject.Find("Boulder").transform.position;
        Run("click Use Freeze Bomb", "wait 6");
        Assert.True(GameObject.Find("Boulder").rigidbody.isKinematic);
        // Through the freeze it stays kinematic and exactly at its waiting position.
        Assert.Equal(waiting, GameObject.Find("Boulder").transform.position);
    }

    [Fact]
    public void Rule_StompingAnEnemyGivesACoinAndABounce()
    {
        Run("wait 3", "touch EnemyHead");
        Assert.Equal("001", Shown("Coins"));
        Assert.Equal(6, BaseGameManager.Instance.CharacterHP);
        // The bounce sends Jack upward faster than 8, and the stomped enemy can no longer be
        // touched.
        Assert.True(Jack.rigidbody.velocity.y > 8f);
        Assert.Contains("Nothing to touch: Enemy", Run("touch Enemy"));
    }
}
