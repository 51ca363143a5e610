/*
 * Stores each level's best time in PlayerPrefs under a key built from area and rank number,
 * defaulting to 120 seconds when nothing is saved. Setting a new best sums the best times of that
 * rank group's nine levels and submits the total to the group's leaderboard.
 */
using UnityEngine;

public static class HighScoreManager
{
	private const float kDefaultLevelTime = 120f;
	
	private static readonly string[] kLeaderboardKeys =
	{
		"aa_private_time",
		"aa_specialist_time",
		"aa_corporal_time",
		"aa_sergeant_time",
		"aa_firstsergeant_time",
		"aa_commandsergeant_time",
		"aa_grandmastersergeant_time"
	};
	
    public static float GetTime(LevelData levelData)
    {
		return PlayerPrefs.GetFloat(GetHighScoreKey(levelData), kDefaultLevelTime);
    }
	
	/// <summary>
	/// Covers rank numbers rankIndex*3+1 to rankIndex*3+3 in areas 0 to 2; for index 1 that is
	/// ranks 4, 5 and 6, and nine unsaved levels give 1080.
	/// </summary>
	private static float GetCumulativeRankTime(int rankIndex)
	{
		float cumulativeTime = 0;

		LevelData levelData = new LevelData();
		for(int i = 1; i <= 3; i++)
		{
			levelData.rankNumber = (rankIndex * 3) + i;
			for(int j = 0; j < 3; j++)
			{
				levelData.levelArea = (LevelArea)j;
				cumulativeTime += GetTime(levelData);
			}
		}
		
		return cumulativeTime;
	}
    public static void SetTime(float newTime, LevelData levelData)
    {
		string levelPrefsKey = GetHighScoreKey(levelData);

		float bestTime = PlayerPrefs.GetFloat(levelPrefsKey, kDefaultLevelTime);
        
		if (bestTime > newTime)
        {
            PlayerPrefs.SetFloat(levelPrefsKey, newTime);

			// Rank number 5 gives (5-1)/3 = 1, and the result is then clamped into the leaderboard
			// array.
			int rankIndex = ((levelData.rankNumber - 1)/3);
			
			if(rankIndex >= kLeaderboardKeys.Length)
				rankIndex = kLeaderboardKeys.Length - 1;
			
			else if(rankIndex < 0)
				rankIndex = 0;


			float cumulativeTime = GetCumulativeRankTime(rankIndex);
			
			AchievementManager.Instance.SubmitScore(kLeaderboardKeys[rankIndex], (long)cumulativeTime);
        }
    }
	
	private static string GetHighScoreKey(LevelData levelData)
	{
		return "time_" + ((int)levelData.levelArea) + "_" + levelData.rankNumber;
	}
}
