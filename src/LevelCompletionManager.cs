/*
 * Stores player progress in PlayerPrefs: per-level completion flags, best star counts, the
 * furthest finished rank and the time of the last bonus play. A rank counts as complete when it is
 * at or below the furthest stored rank, or when all three of its areas are flagged. Area 0 unlocks
 * once the previous rank is complete, and later areas also need the prior area of the same rank.
 * CheckFurthestRankComplete moves the stored rank up by one when the next rank is done.
 */
using System;
using UnityEngine;

public static class LevelCompletionManager
{
    private const string kFurthestRankKey = "FurthestRankComplete";
    private const string kLastTimeBonusPlayedKey = "LastBonus";

    public static readonly string[] m_ranks = new string[]
    {
        "Private I", "Private II", "Private III",
        "Specialist I", "Specialist II", "Specialist III",
        "Corporal I", "Corporal II", "Corporal III",
        "Sergeant I", "Sergeant II", "Sergeant III",
        "First Sgt I", "First Sgt II", "First Sgt III",
        "Command Sgt I", "Command Sgt II", "Command Sgt III",
        "Grand Master Sgt I", "Grand Master Sgt II", "Grand Master Sgt III"
    };

    public static bool GetCanAccessBonus()
    {
        // PlayerPrefs has no 64-bit integer, so the ticks are kept as a string; with nothing
        // stored the value is 0, so the first check passes.
        long lastBonusTicks = Convert.ToInt64(PlayerPrefs.GetString(kLastTimeBonusPlayedKey, "0"));
        long nowTicks = DateTime.Now.Ticks;
        // The bonus reopens 30 minutes after the last play by local time; a clock set back gives a
        // negative span and keeps it closed.
        if (new TimeSpan(nowTicks - lastBonusTicks).TotalMinutes >= 30d)
        {
            return true;
        }
        return false;
    }

    public static void SetLastBonusAccessToNow()
    {
        long nowTicks = DateTime.Now.Ticks;
        PlayerPrefs.SetString(kLastTimeBonusPlayedKey, nowTicks.ToString());
    }

    public static void SetFurthestRankComplete(int rank)
    {
        PlayerPrefs.SetInt(kFurthestRankKey, rank);
        // The rank is saved whatever its value, but only multiples of 3 inside the table post a
        // message: rank 3 names "Specialist I", while ranks 0 and 21 or more post nothing.
        if (rank > 0 && rank < m_ranks.Length && rank % 3 == 0 && SocialNetworkingManager.canPublish)
        {
            SocialNetworkingManager.FacebookPostMessage("Attention! I just reached the rank of " + m_ranks[rank] + " in Army Academy!");
        }
    }

    public static int GetFurthestRankComplete()
    {
        return PlayerPrefs.GetInt(kFurthestRankKey, 0);
    }

    public static int GetFurthestUpperRankComplete()
    {
        // Integer division groups ranks in threes, so a stored rank of 7 gives 2.
        return PlayerPrefs.GetInt(kFurthestRankKey, 0) / 3;
    }

    public static bool GetRankComplete(int rankIndex)
    {
        int furthestRank = GetFurthestRankComplete();
        // Any rank up to the furthest stored one counts as complete without checking its levels,
        // so rank 0 always does.
        if (rankIndex <= furthestRank)
        {
            return true;
        }
        LevelData levelData = new LevelData();
        levelData.rankNumber = rankIndex;
        for (int area = 0; area < 3; area++)
        {
            levelData.levelArea = (LevelArea)area;
            if (!GetLevelComplete(levelData))
            {
                return false;
            }
        }
        return true;
    }

    public static bool GetLevelUnlocked(LevelData levelData)
    {
        int areaIndex = (int)levelData.levelArea;
        // Rank 1 has no earlier rank, so its predecessor is treated as complete.
        bool previousRankComplete = levelData.rankNumber > 1 ? GetRankComplete(levelData.rankNumber - 1) : true;
        if (areaIndex == 0)
        {
            if (levelData.rankNumber == 1)
            {
                return true;
            }
            return previousRankComplete;
        }
        if (previousRankComplete)
        {
            // For example, area 2 of rank 5 needs rank 4 complete and area 1 of rank 5 complete.
            return GetLevelComplete(new LevelData
            {
                levelArea = (LevelArea)((int)levelData.levelArea - 1),
                rankNumber = levelData.rankNumber
            });
        }
        return false;
    }

    public static bool GetLevelComplete(LevelData levelData)
    {
        int completed = PlayerPrefs.GetInt(GetLevelKey(levelData), 0);
        return completed == 1;
    }

    public static bool SetLevelComplete(LevelData levelData)
    {
        string levelKey = GetLevelKey(levelData);
        // Returns true if the level was already complete, and false when this call is the first to
        // mark it.
        bool alreadyComplete = 1 == PlayerPrefs.GetInt(levelKey, 0);
        if (alreadyComplete)
        {
            return true;
        }
        PlayerPrefs.SetInt(levelKey, 1);
        return false;
    }

    public static bool CheckFurthestRankComplete()
    {
        int nextRank = GetFurthestRankComplete() + 1;
        if (GetRankComplete(nextRank))
        {
            SetFurthestRankComplete(nextRank);
            return true;
        }
        return false;
    }

    public static int GetLevelStarCompletion(LevelData levelData)
    {
        return PlayerPrefs.GetInt(GetLevelStarKey(levelData), 0);
    }

    public static bool SetLevelStarCompletion(LevelData levelData, int numStars)
    {
        string starKey = GetLevelStarKey(levelData);
        // Only a higher star count is written, and true means a new best was stored.
        if (PlayerPrefs.GetInt(starKey, 0) < numStars)
        {
            PlayerPrefs.SetInt(starKey, numStars);
            return true;
        }
        return false;
    }

    private static string GetLevelStarKey(LevelData levelData)
    {
        // Area 1, rank 5 gives "ls_1_5"; completion keys take the same shape with "lc_".
        return "ls_" + (int)levelData.levelArea + "_" + levelData.rankNumber;
    }

    private static string GetLevelKey(LevelData levelData)
    {
        return "lc_" + (int)levelData.levelArea + "_" + levelData.rankNumber;
    }
}
