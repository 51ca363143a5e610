/*
 * Checks level unlocking and the coin wallet by calling the static methods of
 * LevelCompletionManager and CurrencyManager and asserting on what they return. Levels are keyed
 * by area and rank. Within a rank the areas open in the order Mountain, River, Jungle, and the
 * next rank opens only when all three are complete. Each test's expected values assume it starts
 * with no completed levels and a zero balance.
 */
using UnityEngine;
using Xunit;

/// <summary>Saved progress (LevelCompletionManager) and the coin wallet (CurrencyManager).</summary>
public class ProgressTests : EngineTest
{
    private static LevelData Level(LevelArea area, int rank)
    {
        return new LevelData(area, rank);
    }

    [Fact]
    public void OnlyRankOneMountainIsOpenAtFirst()
    {
        Assert.True(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Mountain, 1)));
        Assert.False(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.River, 1)));
        Assert.False(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Mountain, 2)));
    }

    [Fact]
    public void AnAreaOpensOnceTheAreaBeforeItInTheRankIsComplete()
    {
        // Completing Mountain opens River but not Jungle, so each area waits only on the area
        // directly before it.
        LevelCompletionManager.SetLevelComplete(Level(LevelArea.Mountain, 1));
        Assert.True(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.River, 1)));
        Assert.False(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Jungle, 1)));
        LevelCompletionManager.SetLevelComplete(Level(LevelArea.River, 1));
        Assert.True(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Jungle, 1)));
    }

    [Fact]
    public void ANewRankOpensOnlyOnceAllThreeAreasOfThePreviousRankAreComplete()
    {
        LevelCompletionManager.SetLevelComplete(Level(LevelArea.Mountain, 1));
        LevelCompletionManager.SetLevelComplete(Level(LevelArea.River, 1));
        Assert.False(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Mountain, 2)));
        // With Jungle still missing, rank 1 does not count as complete and rank 2 stays closed.
        Assert.False(LevelCompletionManager.CheckFurthestRankComplete());

        LevelCompletionManager.SetLevelComplete(Level(LevelArea.Jungle, 1));
        Assert.True(LevelCompletionManager.GetLevelUnlocked(Level(LevelArea.Mountain, 2)));
        Assert.True(LevelCompletionManager.CheckFurthestRankComplete());
        // Once Jungle is done, rank 1 is reported as the furthest complete rank.
        Assert.Equal(1, LevelCompletionManager.GetFurthestRankComplete());
    }

    [Fact]
    public void TheStartingCoinsAreGivenOnlyOnce()
    {
        // The first award minus 30 leaves 70, so the award is 100 and the second call adds
        // nothing.
        CurrencyManager.AwardInitialCoins();
        CurrencyManager.SpendCoins(30);
        CurrencyManager.AwardInitialCoins();
        Assert.Equal(70, CurrencyManager.GetCoins());
    }

    [Fact]
    public void SpendingMoreThanTheBalanceFailsAndChangesNothing()
    {
        CurrencyManager.AddCoins(40);
        // Asking for 41 against 40 is one coin over and must fail, while spending exactly the
        // balance succeeds and leaves 0.
        Assert.False(CurrencyManager.SpendCoins(41));
        Assert.Equal(40, CurrencyManager.GetCoins());
        Assert.True(CurrencyManager.SpendCoins(40));
        Assert.Equal(0, CurrencyManager.GetCoins());
    }
}
