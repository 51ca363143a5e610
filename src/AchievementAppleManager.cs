/*
 * Implements the achievement and leaderboard calls on Unity's Social API backed by Game Center,
 * using the game keys directly as platform IDs. Awake turns on the completion banner and starts a
 * quiet sign-in. Any successful sign-in loads all achievements once into a dictionary that later
 * serves as a local progress cache. Show calls made while signed out start a sign-in that tells
 * the player on failure instead of opening the UI.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SocialPlatforms;

public class AchievementAppleManager : AchievementManager
{

	public override void ShowAchievementList()
	{
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();		
		} else {
			// After this sign-in the UI is not opened; the player has to ask again.
			Social.localUser.Authenticate(AuthenticationDone);
		}
	}
	
	/// <summary>
	/// Achievement cache keyed by Game Center ID; it stays null until a non-empty list loads, so
	/// each successful sign-in tries loading again.
	/// </summary>
	private Dictionary<string, IAchievement> m_achievementDictionary;

	protected override void Awake()
	{
		base.Awake();
		
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(AuthenticationDoneStart);
		}
	}

	//Start doesn't pop up the alert
	private void AuthenticationDoneStart(bool success)
	{
		if (success)
		{
			Debug.Log("GameCenter authenticated with user " + Social.localUser.userName);
			if (m_achievementDictionary == null)
			{
				Social.LoadAchievements(AchievementsLoaded);
			}
		}
		else
		{
			Debug.Log("GameCenter failed to authenticate.");
		}
	}

	private void AuthenticationDone(bool success)
	{
		if (success)
		{
			Debug.Log("GameCenter authenticated with user " + Social.localUser.userName);
			if (m_achievementDictionary == null)
			{
				Social.LoadAchievements(AchievementsLoaded);
			}
		}
		else
		{
			Debug.Log("GameCenter failed to authenticate.");
			NotificationManager.Instance.ShowNotification("GameCenter failed to login. Try logging in from the GameCenter App.", "Okay", null);
		}
	}

	/// <summary>
	/// Uses Add, so a repeated ID in the array throws ArgumentException.
	/// </summary>
	private void AchievementsLoaded(IAchievement[] achievements)
	{
		if (achievements == null)
		{
			Debug.LogError("Achievements array recieved from server is null.");
			return;
		}
		if (achievements.Length > 0)
		{
			m_achievementDictionary = new Dictionary<string, IAchievement>(achievements.Length);
			Debug.Log(achievements.Length + " achievements loaded.");
			foreach (IAchievement achievement in achievements) {
				m_achievementDictionary.Add(achievement.id, achievement);
			}
		}
		else
		{
			Debug.Log("No achievements found");
		}
	}

	public override bool IsAchievementComplete(string key)
	{
		if (Social.localUser.authenticated && m_achievementDictionary != null)
		{
			IAchievement achievement = m_achievementDictionary.ContainsKey(key) ? m_achievementDictionary[key] : null;
			if (achievement != null)
				return achievement.completed;
			else
				return false;
		}
		return false;
	}

	/// <summary>
	/// Game Center takes an absolute percent, so this batch is turned into a fraction, added as
	/// percent to the cached achievement, and the cached total is reported. Example: 3 of 10 gives
	/// 0.3, a cached 40 becomes 70, and 70 is reported. With no cached entry, only this batch's 30
	/// is reported.
	/// </summary>
	public override void UpdateAchievement(string key, int increment, int totalIncrements)
	{
		if (Social.localUser.authenticated)
		{
			double progress = increment / (double)totalIncrements;
			double finalProgress = progress;
			
			//Add percent to our cache
			if (m_achievementDictionary != null && m_achievementDictionary.ContainsKey(key))
			{
				IAchievement achievement = m_achievementDictionary[key];
				if (achievement != null)
				{
					achievement.percentCompleted += progress * 100.0;
					finalProgress = achievement.percentCompleted / 100.0;
				}
			}

			Social.ReportProgress(key, finalProgress * 100.0f, delegate (bool success) {
				if (success)
				{
					Debug.Log((success ? "Reported progress successfully for achievement " + key : "Failed to report progress for achievement " + key));
				}
			});
		}
	}

	public override void ShowLeaderboard()
	{
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate(AuthenticationDone);
		}
	}

	/// <summary>
	/// The key is ignored and Game Center's general leaderboard UI opens.
	/// </summary>
	public override void ShowLeaderboard(string key)
	{
		ShowLeaderboard();
	}

	public override void SubmitScore(string leaderboardKey, long score)
	{
		if (Social.localUser.authenticated) { 
			// leaderboardKey is passed unchanged as the Game Center leaderboard ID.
			Social.ReportScore(score, leaderboardKey, delegate (bool success) {
				Debug.Log((success ? "Reported score successfully for leaderboard " + leaderboardKey : "Failed to report score for leaderboard " + leaderboardKey));
			}); 
		}
	}
}
