/*
 * Maps the game's achievement and leaderboard keys to Google Play Games Services IDs, and forwards
 * achievement, leaderboard and score calls to PlayGameServices. Awake subscribes to the
 * authentication events, builds the key map and initialises the service. It then either loads
 * achievement metadata at once or starts sign-in, and a successful sign-in loads the metadata
 * through the event handler. IsAchievementComplete and UpdateAchievement read that metadata, keyed
 * by service ID, for current progress, so until it loads they treat every achievement as
 * unavailable. While not signed in, the show methods start sign-in and the other calls return
 * false or do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementAndroidManager : AchievementManager
{
	/// <summary>
	/// Game key to Play Games service ID, covering both achievements (ACHIEVEMENT_ID_*) and
	/// leaderboards (LEADERBOARD_ID_*); it is built in Awake, so it is null before then.
	/// </summary>
	private Dictionary<string, string> _keyMap;
	/// <summary>
	/// Key the parameterless ShowLeaderboard opens; it must stay a key of _keyMap, which is why the
	/// map entry for it is written with this constant.
	/// </summary>
	private const string kDefaultLeaderboard = "aa_private_time";

	// achievements
	private Dictionary<string, GPGAchievementMetadata> m_achievementDictionary;

	protected override void Awake()
	{
		// base.Awake registers this component as AchievementManager's instance and keeps it across
		// scene loads before any service work starts.
		base.Awake();
		
		// Subscribed before init and authenticate, so the result of the sign-in started below
		// reaches AuthentificationSuccess and loads the metadata.
		GPGManager.authenticationSucceededEvent += AuthentificationSuccess;
		GPGManager.authenticationFailedEvent += AuthentificationFailed;
		
		_keyMap = new Dictionary<string, string>(49) {
			{"aa_coins_50", "ACHIEVEMENT_ID_COINS_50"},
			{"aa_coins_75", "ACHIEVEMENT_ID_COINS_75"},
			{"aa_coins_100", "ACHIEVEMENT_ID_COINS_100"},
			{"aa_time_1", "ACHIEVEMENT_ID_TIME_1"},
			{"aa_time_10", "ACHIEVEMENT_ID_TIME_10"},
			{"aa_time_50", "ACHIEVEMENT_ID_TIME_50"},
			{"aa_level_30sec", "ACHIEVEMENT_ID_LEVEL_30SEC"},
			{"aa_rank_specialist", "ACHIEVEMENT_ID_RANK_SPECIALIST"},
			{"aa_rank_1stser", "ACHIEVEMENT_ID_RANK_1STSER"},
			{"aa_rank_gm", "ACHIEVEMENT_ID_RANK_GM"},
			{"aa_hp_20", "ACHIEVEMENT_ID_HP_20"},
			{"aa_freeze_20", "ACHIEVEMENT_ID_FREEZE_20"},
			{"aa_freeze_50", "ACHIEVEMENT_ID_FREEZE_50"},
			{"aa_freeze_75", "ACHIEVEMENT_ID_FREEZE_75"},
			{"aa_god_20", "ACHIEVEMENT_ID_GOD_20"},
			{"aa_continue_3", "ACHIEVEMENT_ID_CONTINUE_3"},
			{"aa_continue_30", "ACHIEVEMENT_ID_CONTINUE_30"},
			{"aa_continue_50", "ACHIEVEMENT_ID_CONTINUE_50"},
			{"aa_heli_1", "ACHIEVEMENT_ID_HELI_1"},
			{"aa_heli_10", "ACHIEVEMENT_ID_HELI_10"},
			{"aa_heli_30", "ACHIEVEMENT_ID_HELI_30"},
			{"aa_hp_jungle_1", "ACHIEVEMENT_ID_HP_JUNGLE_1"},
			{"aa_hp_jungle_10", "ACHIEVEMENT_ID_HP_JUNGLE_10"},
			{"aa_hp_jungle_50", "ACHIEVEMENT_ID_HP_JUNGLE_50"},
			{"aa_swing_10", "ACHIEVEMENT_ID_SWING_10"},
			{"aa_swing_25", "ACHIEVEMENT_ID_SWING_25"},
			{"aa_swing_50", "ACHIEVEMENT_ID_SWING_50"},
			{"aa_bite_10", "ACHIEVEMENT_ID_BITE_10"},
			{"aa_bite_20", "ACHIEVEMENT_ID_BITE_20"},
			{"aa_bite_30", "ACHIEVEMENT_ID_BITE_30"},
			{"aa_hp_mount_1", "ACHIEVEMENT_ID_HP_MOUNT_1"},
			{"aa_hp_mount_10", "ACHIEVEMENT_ID_HP_MOUNT_10"},
			{"aa_hp_mount_20", "ACHIEVEMENT_ID_HP_MOUNT_20"},
			{"aa_log_10", "ACHIEVEMENT_ID_LOG_10"},
			{"aa_log_25", "ACHIEVEMENT_ID_LOG_25"},
			{"aa_log_50", "ACHIEVEMENT_ID_LOG_50"},
			{"aa_drone_5", "ACHIEVEMENT_ID_DRONE_5"},
			{"aa_drone_20", "ACHIEVEMENT_ID_DRONE_20"},
			{"aa_drone_50", "ACHIEVEMENT_ID_DRONE_50"},
			{"aa_thorn_5", "ACHIEVEMENT_ID_THORN_5"},
			{"aa_thorn_20", "ACHIEVEMENT_ID_THORN_20"},
			{"aa_thorn_50", "ACHIEVEMENT_ID_THORN_50"},
			{"aa_hp_river_1", "ACHIEVEMENT_ID_HP_RIVER_1"},
			{"aa_hp_river_10", "ACHIEVEMENT_ID_HP_RIVER_10"},
			{"aa_hp_river_20", "ACHIEVEMENT_ID_HP_RIVER_20"},
			{"aa_air_100", "ACHIEVEMENT_ID_AIR_100"},
			{"aa_fish_5", "ACHIEVEMENT_ID_FISH_5"},
			{"aa_fish_25", "ACHIEVEMENT_ID_FISH_25"},
			{"aa_fish_50", "ACHIEVEMENT_ID_FISH_50"},
			{kDefaultLeaderboard, "LEADERBOARD_ID_PRIVATE_TIME"},
			{"aa_specialist_time", "LEADERBOARD_ID_SPECIALIST_TIME"},
			{"aa_corporal_time", "LEADERBOARD_ID_CORPORAL_TIME"},
			{"aa_sergeant_time", "LEADERBOARD_ID_SERGEANT_TIME"},
			{"aa_firstsergeant_time", "LEADERBOARD_ID_FIRSTSERGEANT_TIME"},
			{"aa_commandsergeant_time", "LEADERBOARD_ID_COMMANDSERGEANT_TIME"},
			{"aa_grandmastersergeant_time", "LEADERBOARD_ID_GRANDMASTERSERGEANT_TIME"}
		};
		
		PlayGameServices.init(string.Empty, false, true, true);
		
		// When already signed in, no authentication event follows, so metadata has to be loaded
		// here directly.
		if (PlayGameServices.isSignedIn())
		{
			FillAchievementMetadata();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Unsubscribing keeps the static events from calling into a destroyed component.
		GPGManager.authenticationSucceededEvent -= AuthentificationSuccess;
		GPGManager.authenticationFailedEvent -= AuthentificationFailed;
	}
	
	private void AuthentificationSuccess(string userID)
	{
		Debug.Log("Google Play Games Services auth succeeded: " + userID);
		FillAchievementMetadata();
	}
	
	private void AuthentificationFailed(string error)
	{
		Debug.LogError("Google Play Games Services auth failed: " + error);
	}
	
	/// <summary>
	/// Rebuilds the metadata index from the service's full list, keyed by achievementId, and a
	/// later duplicate ID overwrites the earlier entry. If the service returns null, the previous
	/// dictionary, or null, is kept.
	/// </summary>
	private void FillAchievementMetadata()
	{
		List<GPGAchievementMetadata> allAchievements = PlayGameServices.getAllAchievementMetadata();
		if (allAchievements != null)
		{
			m_achievementDictionary = new Dictionary<string, GPGAchievementMetadata>(allAchievements.Count);
			foreach (GPGAchievementMetadata achievement in allAchievements)
			{
				m_achievementDictionary[achievement.achievementId] = achievement;
			}
		}
	}
	
	/// <summary>
	/// Takes a service ID (a _keyMap value), not a game key. Returns null while metadata is not
	/// loaded; once it is loaded, an ID missing from the service list makes the indexer throw
	/// KeyNotFoundException.
	/// </summary>
	private GPGAchievementMetadata GetAchievement(string realKey)
	{
		if (m_achievementDictionary != null)
		{
			return m_achievementDictionary[realKey];
		}
		return null;
	}
	
	public override void ShowAchievementList()
	{
		
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
		else
		{
			Debug.Log("Authenticate with Google Play Games Services.");
			PlayGameServices.authenticate();
		}
	}
	
	/// <summary>
	/// Complete means service progress of at least 1. Returns false when not signed in or when
	/// metadata is not loaded. The key goes through _keyMap unchecked, so an unmapped key throws
	/// KeyNotFoundException.
	/// </summary>
	public override bool IsAchievementComplete(string key)
	{
		if (PlayGameServices.isSignedIn())
		{
			GPGAchievementMetadata achievement = GetAchievement(_keyMap[key]);
			if (achievement != null)
			{
				return achievement.progress >= 1d;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Sends nothing when not signed in, when metadata is not loaded yet, or when progress is
	/// already 1 or more. A totalIncrements of 1 unlocks the achievement outright; any other value
	/// sends increment as a step count, e.g. (aa_swing_10, 3, 10) increments
	/// ACHIEVEMENT_ID_SWING_10 by 3. Unmapped game keys are logged, not thrown.
	/// </summary>
	public override void UpdateAchievement(string key, int increment, int totalIncrements)
	{
		if (PlayGameServices.isSignedIn())
		{
			if (_keyMap.ContainsKey(key))
			{
				string realKey = _keyMap[key];
				GPGAchievementMetadata achievement = GetAchievement(realKey);
				if (achievement != null && achievement.progress < 1d)
				{
					if (totalIncrements == 1)
					{
						PlayGameServices.unlockAchievement(realKey, true);
					}
					else
					{
						PlayGameServices.incrementAchievement(realKey, increment);
					}
				}
			}
			else
			{
				Debug.LogError("Achievement key not recognized. " + key);
			}
		}
	}

	/// <summary>
	/// Opens the board mapped from kDefaultLeaderboard.
	/// </summary>
	public override void ShowLeaderboard()
	{
		ShowLeaderboard(kDefaultLeaderboard);
	}
	
	/// <summary>
	/// Shows the all-time scope of the mapped leaderboard, and an unmapped key throws. When not
	/// signed in it only starts sign-in, so the caller has to ask again afterwards.
	/// </summary>
	public override void ShowLeaderboard(string key)
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboard(_keyMap[key], GPGLeaderboardTimeScope.All_Time);
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
	
	/// <summary>
	/// Scores are dropped without a log while not signed in, and an unmapped key throws.
	/// </summary>
	public override void SubmitScore(string leaderboardKey, long score)
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.submitScore(_keyMap[leaderboardKey], score);
		}
	}

}
