/*
 * Abstract base for the platform achievement managers and holder of the shared instance. On first
 * use, Instance creates a persistent GameObject carrying the Android manager. Each subclass
 * registers itself in Awake and clears the slot in OnDestroy.
 */
using UnityEngine;

public abstract class AchievementManager : MonoBehaviour
{
	private static AchievementManager sInstance;

	public static AchievementManager Instance
	{
		get
		{
			SpawnIfNotSpawned();
			return sInstance;
		}
	}
	
	public static void SpawnIfNotSpawned()
	{
		if (sInstance == null)
		{
			// AddComponent runs the new component's Awake at once, which already sets sInstance;
			// the assignment stores the same object.
			GameObject managerObject = new GameObject(typeof(AchievementManager).Name);
			sInstance = managerObject.AddComponent<AchievementAndroidManager>();
		}
	}

	public abstract void ShowAchievementList();
	public abstract bool IsAchievementComplete(string key);
	public abstract void UpdateAchievement(string key, int increment, int totalIncrements);

	public abstract void ShowLeaderboard();
	public abstract void ShowLeaderboard(string key);
	public abstract void SubmitScore(string leaderboardKey, long score);

	// Use this for initialization
	protected virtual void Awake()
	{
		sInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	protected virtual void OnDestroy()
	{
		sInstance = null;
	}
}
