/*
 * Persistent singleton that performs every scene change. Each load method fires OnSceneLoad and
 * records a SceneChangeType, which the next scene reads through PreviousSceneChangeType, before
 * loading. ChangeLevel also keeps the chosen LevelData and waits 1.75 seconds before loading
 * "<area>Scene". LoadMainMenu plays an interstitial ad before loading the menu.
 */
using System;
using UnityEngine;
using System.Collections;

public class LevelChanger : MonoBehaviour {
  
  public enum SceneChangeType : int { 
    MenuToLevel = 0,
    LevelToMenu,
    LevelToLevel,
    MenuToMultiplayerLevel
  };

	private const string kMainMenuSceneName = "Menu";
  private const string kShootingGallerySceneName = "ShootingGallery";
	private const string kScenePostfix = "Scene";

	/// <summary>
	/// Set only by ChangeLevel. The other loads leave it untouched, so it still holds the last
	/// level chosen.
	/// </summary>
	private LevelData m_levelData;
	public LevelData LevelData {
		get { return m_levelData; }
	}

  
	
	//
	// Newly added for Singleton-ness.
	//

  private static LevelChanger m_instance;

  private SceneChangeType m_sceneChangeType;
  
  public static Action OnSceneLoad;

	/// <summary>
	/// Creates a GameObject on first access; Awake sets m_instance during AddComponent, so the
	/// getter returns the new component.
	/// </summary>
	public static LevelChanger Instance {
		get {
			if (m_instance == null) {
				Debug.Log("No instance of LevelChanger found. Creating singleton.");
				GameObject changerObject = new GameObject("LevelChanger");
				changerObject.AddComponent<LevelChanger>();
			}

			return m_instance;
		}
	}
  
  public SceneChangeType PreviousSceneChangeType {
    get { return m_sceneChangeType; }
  }
  
	void Awake() {
		if (m_instance != null) {
			Debug.LogError("Multiple instances of LevelChanger detected. This is a Singleton. Possible memory leak.");
		}
		
		m_instance = this;

		// Surviving the load is what lets the stored level data and the scene-change type reach
		// the next scene.
		DontDestroyOnLoad(gameObject);
	}
  
  public int GetLastLevelPlayedRank () {
    // With no level chosen yet, this falls back to one less than the furthest completed rank.
    if (m_levelData != null) return m_levelData.rankNumber;
    else return LevelCompletionManager.GetFurthestRankComplete()-1;
  }
  
	public void ChangeLevel(LevelData levelData) {
    m_levelData = levelData;
    
    // Listeners are notified before the scene type is set and before the delayed load starts.
    if (OnSceneLoad != null) OnSceneLoad();
    
    if (levelData.specialLevelType == LevelData.SpecialLevelType.Multiplayer) {
      m_sceneChangeType = SceneChangeType.MenuToMultiplayerLevel;
    } else {
      m_sceneChangeType = SceneChangeType.MenuToLevel;
    }
    
    StartCoroutine(DelayedSceneChange(levelData));
	}
  
  private IEnumerator DelayedSceneChange (LevelData levelData) {
		yield return new WaitForSeconds(1.75f);
    
    // Only the area picks the scene; for example, River loads "RiverScene". The rank reaches that
    // scene only through the stored LevelData.
    Application.LoadLevel(levelData.levelArea.ToString() + kScenePostfix);
  }
  
  public void LoadShootingGallery () {
    if (OnSceneLoad != null) OnSceneLoad();
    m_sceneChangeType = SceneChangeType.LevelToLevel;
    Application.LoadLevel(kShootingGallerySceneName);
  }
	
	public void LoadMainMenu() {
     if (OnSceneLoad != null) OnSceneLoad();
    m_sceneChangeType = SceneChangeType.LevelToMenu;
    AdManager.PlayInterstitial();
    Application.LoadLevel(kMainMenuSceneName);
	}
	
	public void ReloadScene() {
    if (OnSceneLoad != null) OnSceneLoad();
     m_sceneChangeType = SceneChangeType.LevelToLevel;
    // Reloads the current scene by its index.
    Application.LoadLevel(Application.loadedLevel);
	}
}
