/*
 * One level button: clicking it passes its LevelData to the callback set by its panel, and
 * ReflectRank fills in star sprites.
 */
using UnityEngine;

public class MultiplayerLevelSelectButton : MonoBehaviour 
{
	private const string kUnlockedSpriteName = "Menu_UnLockGlow";
	
	private const string kFullStarSpriteName = "Menu_starfull";
	
	public LevelData m_levelData;
	
	[SerializeField] private GameObject m_starsParentObj;
	
	[SerializeField] private UISprite[] m_stars;
	
	private System.Action<LevelData> m_onPressedCallback;
	
	private void Awake()
	{
		// The stars start hidden; ReflectRank changes their sprites but does not activate this
		// object.
		m_starsParentObj.SetActive(false);
	}
	
	private void OnDestroy()
	{
		m_onPressedCallback = null;
	}
	
	private void OnClick()
	{
		if(m_onPressedCallback != null)
		{
			m_onPressedCallback(m_levelData);
		}
	}
	
	public void SetPressedCallback(System.Action<LevelData> callback)
	{
		m_onPressedCallback = callback;
	}
	
	public void ReflectRank(int numStars)
	{
		// When numStars is greater than the number of stars, no star changes; zero or a negative
		// count also leaves every star as it was.
		if(m_stars.Length >= numStars)
		{
			for(int i=0; i<numStars; i++)
			{
				m_stars[i].spriteName = kFullStarSpriteName;
			}
		}
	}
	
	public LevelData GetLevelData()
	{
		return m_levelData;
	}
}
