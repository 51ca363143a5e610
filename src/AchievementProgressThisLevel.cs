/*
 * Collects achievement progress during a level and forwards it to AchievementManager in one batch.
 * Calls for the same key add their increments, while totalIncrements and minimumIncrement come
 * from the latest call. SubmitAchievementProgress sends each key whose summed increment reaches
 * its minimum and then empties the collection, so one level's progress is not sent twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementProgressThisLevel : MonoBehaviour
{
	private static AchievementProgressThisLevel sInstance;
	/// <summary>
	/// Nothing creates this instance on demand: it is null until a component's Awake runs and again
	/// after that component is destroyed.
	/// </summary>
	public static AchievementProgressThisLevel Instance
	{
		get
		{
			return sInstance;
		}
	}

	private Dictionary<string, AchievementData> m_achievementProgressData;

	private void Awake()
	{
		if (sInstance != null)
		{
			Debug.LogError("Instance not null on AchievementProgressThisLevel. Possible memory leak.");
		}
		sInstance = this;
		m_achievementProgressData = new Dictionary<string, AchievementData>();
	}

	private void OnDestroy()
	{
		sInstance = null;
	}

	public void AddAchievementProgress(string key)
	{
		AddAchievementProgress(key, 1, 1, 0);
	}

	public void AddAchievementProgress(string key, int increment, int totalIncrements)
	{
		AddAchievementProgress(key, increment, totalIncrements, 0);
	}

	/// <summary>
	/// Example: (key, 2, 10, 5) then (key, 4, 10, 5) stores 6 of 10 with minimum 5, so it is
	/// submitted; a single call of 2 alone would be dropped on submit.
	/// </summary>
	public void AddAchievementProgress(string key, int increment, int totalIncrements, int minimumIncrement)
	{
		AchievementData data = new AchievementData();
		data.incrementValue = increment;
		data.totalIncrements = totalIncrements;
		data.minimumIncrement = minimumIncrement;
		if (m_achievementProgressData.ContainsKey(key))
		{
			data.incrementValue += m_achievementProgressData[key].incrementValue;
			m_achievementProgressData[key] = data;
		}
		else
		{
			m_achievementProgressData[key] = data;
		}
	}

	public void SubmitAchievementProgress()
	{
		if (m_achievementProgressData == null)
		{
			return;
		}
		foreach (string key in m_achievementProgressData.Keys)
		{
			AchievementData data = m_achievementProgressData[key];
			if (data.minimumIncrement <= data.incrementValue)
			{
				// Instance spawns the platform manager if none exists yet.
				AchievementManager.Instance.UpdateAchievement(key, data.incrementValue, data.totalIncrements);
			}
		}
		m_achievementProgressData.Clear();
	}

	private struct AchievementData
	{
		public int incrementValue;
		public int totalIncrements;
		public int minimumIncrement;
	}
}
