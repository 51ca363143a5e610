/*
 * Logs each achievement and leaderboard call to the Unity console instead of contacting any
 * service, and reports every achievement as not complete.
 */
using UnityEngine;

public class AchievementDebugManager : AchievementManager
{
	public override void ShowAchievementList()
	{
		Debug.Log("Show Achievement List");
	}
	
	public override bool IsAchievementComplete(string key)
	{
		return false;
	}
	
	public override void UpdateAchievement(string key, int increment, int totalIncrements)
	{
		Debug.Log("Update Achievement " + key + " by " + increment + " out of " +totalIncrements);
	}

	public override void ShowLeaderboard()
	{
		Debug.Log("Show Leaderboard");
	}
	
	public override void ShowLeaderboard(string key)
	{
		Debug.Log("Show Specific Leaderboard " + key);
	}

	public override void SubmitScore(string leaderboardKey, long score)
	{
		Debug.Log("Submitting Score " + score + " to " + leaderboardKey);
	}
}
