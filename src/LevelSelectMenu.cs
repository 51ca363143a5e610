/*
 * Level-select screen. Start gives every child LevelSelectButton the press callback and shows its
 * stars, or marks it locked. It also files each button in a rank-by-area table, adds the rank
 * panels to the scroll list and jumps to the furthest upper rank completed. Unlock events use that
 * table to play the button's unlock effect and scroll to it. Level presses and multiplayer turn
 * starts both load through LevelChanger.ChangeLevel. Awake subscribes to static events, and
 * OnDestroy removes each of them.
 */
using UnityEngine;

public class LevelSelectMenu : MonoBehaviour {
	[SerializeField] private ScrollList m_scrollList;
	[SerializeField] private ScrollListItem[] m_rankPanels;

	[SerializeField] private AudioSource m_levelSelectedAudioSource;

  [SerializeField] private UIButtonDelegate m_leaderboardButton;
  [SerializeField] private UIButtonDelegate m_multiplayerButton;
  
  [SerializeField] private MultiplayerLevelSelectPanel m_multiplayerLevelSelectPanel;
  [SerializeField] private UILabel m_multiplayerWagerAmountLabel;
  
  // This map exists to get quick access to a level select button given the state was unlocked.
  private LevelSelectButton[,] m_levelSelectButtonMap = new LevelSelectButton[21, 3];

  /// <summary>
  /// Seven keys, picked by how far the rank list is scrolled.
  /// </summary>
  private readonly string[] m_leaderboardKeys = new string[] {
    "aa_private_time",
    "aa_specialist_time",
    "aa_corporal_time",
    "aa_sergeant_time",
    "aa_firstsergeant_time",
    "aa_commandsergeant_time",
    "aa_grandmastersergeant_time"
  };

  //
  // Monobehaviours.
  //

	void Awake() {
		LevelUnlockedEventNotification.OnLevelUnlocked += LevelUnlocked;
    
    if(m_leaderboardButton == null) {
			Debug.LogError("Missing reference to leaderboardButton.");
		} else {
		  m_leaderboardButton.SetCallbackDelegate(LeaderboardButtonPressed);
    }
    
    if (m_multiplayerButton != null) {
      m_multiplayerButton.gameObject.SetActive(false);
    }
    
    if(m_multiplayerLevelSelectPanel == null) {
      Debug.LogError("Missing reference to multiplayer level select panel on level select menu.");
    } 

    // These are static events, so each subscription is paired with a removal in OnDestroy. Without
    // that, a destroyed menu would stay referenced and keep receiving calls.
    MultiplayerManager.OnTurnBegin += MultiplayerTurnBegin;
    MultiplayerManager.OnNotification += MultiplayerManagerNotification;
    MultiplayerManager.OnMatchEvent += MultiplayerMatchEvent;
    MultiplayerManager.OnMatchNeedLevelSelect += MultiplayerMatchNeedLevelSelect;
	}

	void OnDestroy() {
		LevelUnlockedEventNotification.OnLevelUnlocked -= LevelUnlocked;
    MultiplayerManager.OnTurnBegin -= MultiplayerTurnBegin;
    MultiplayerManager.OnNotification -= MultiplayerManagerNotification;
    MultiplayerManager.OnMatchEvent -= MultiplayerMatchEvent;
    MultiplayerManager.OnMatchNeedLevelSelect -= MultiplayerMatchNeedLevelSelect;
	}
  
  void Start () {
    LevelSelectButton[] levelButtons = GetComponentsInChildren<LevelSelectButton>();
    foreach(LevelSelectButton button in levelButtons) {
			button.SetPressedCallback(OnLevelButtonPressed);

      LevelData levelData = button.GetLevelData();
			if(LevelCompletionManager.GetLevelUnlocked(levelData)) {
        button.ReflectRank(LevelCompletionManager.GetLevelStarCompletion(levelData));
      }	else {
        button.SetLocked();
      }
			// Filed by rank and area so LevelUnlocked can find the button directly.
			m_levelSelectButtonMap[levelData.rankNumber - 1, (int)levelData.levelArea] = button;
		}
    
    if (m_scrollList == null) {
      Debug.LogError("Missing ScrollList for the LevelSelectMenu.");
    } else {
      int furthestUpperRankCompleted = LevelCompletionManager.GetFurthestUpperRankComplete();
      for(int i=0; i < m_rankPanels.Length; ++i) {
			
        m_scrollList.Add(m_rankPanels[i]);
      }

      // Runs after every panel is added, so the target rank exists in the list.
      m_scrollList.ScrollToImmediate(furthestUpperRankCompleted);
    }
  }

  // 
  // Button Responses.
  //
  
  private void LeaderboardButtonPressed() {
    // Maps 0 to 1 of scroll onto indices 0 to 6. For example, 0.5 gives 3, which is
    // "aa_sergeant_time".
    int keyIndex = Mathf.RoundToInt(m_scrollList.PercentageScrolled * 6);
    if (keyIndex >= 0 && keyIndex < m_leaderboardKeys.Length) {
      if(AchievementManager.Instance != null) {
        AchievementManager.Instance.ShowLeaderboard(m_leaderboardKeys[keyIndex]);
      }
    }
  }
  
  private void MultiplayerButtonPressed() {
    MultiplayerManager.Instance.ShowStartMatchInterface();
  }
	
  //
	// Public.
	//
  private void MultiplayerTurnBegin(string matchID, MultiplayerManager.MultiplayerTurnData turnData) {
    Debug.Log("Starting multipler level from level select menu.");
    
    int wagerAmount = MultiplayerManager.Instance.GetWagerAmount(turnData.levelNum);
    // If coins fall short, the turn gets a notice and no level loads; otherwise the wager is spent
    // before the level starts.
    if (CurrencyManager.GetCoins() < wagerAmount) {
      NotificationManager.Instance.ShowNotification("You don't the "+wagerAmount+" coins to wager.", "Okay", null);
    } else {
      // deduct the wager amount
      CurrencyManager.SpendCoins(wagerAmount);
      
      // Start the level
      LevelData levelData = new LevelData(turnData.levelArea, turnData.levelNum);
      // Marking it Multiplayer makes ChangeLevel record MenuToMultiplayerLevel and adds the "m"
      // prefix to its resource key.
      levelData.specialLevelType = LevelData.SpecialLevelType.Multiplayer;
      LevelChanger.Instance.ChangeLevel(levelData);
      
      FuseAPI.RegisterEvent("Multiplayer", "Initiated", "Click");
    }
  }
  
  private void MultiplayerManagerNotification(string message) {
    NotificationManager.Instance.ShowNotification(message, "Okay", null);
  }
  
  private void MultiplayerMatchEvent(string message, System.Action confirmCallback, System.Action dismissCallback) {
    NotificationManager.Instance.ShowNotificationConfirmation(message + "\nGo to match now?",
       // Dismiss button information.
          "No", dismissCallback, 
       // Dismiss button is red.
          Color.red,
      // Confirm button information
          "Yes", confirmCallback,
      // Confirm button is green
          Color.green);
  }
  
  private void MultiplayerMatchNeedLevelSelect(System.Action<LevelArea, int> callback) {
    if (m_multiplayerLevelSelectPanel != null) {
      // The panel reports a LevelData, which is unpacked into area and rank for the caller.
      m_multiplayerLevelSelectPanel.SetOnSelectionMadeDelegate((LevelData levelData) => {
        if (callback != null) {
          callback(levelData.levelArea, levelData.rankNumber);
        }
      });
      MenuTransitionController.Instance.BringIn(m_multiplayerLevelSelectPanel.gameObject);
    }
  }

	private void LevelUnlocked(LevelData levelUnlocked) {
		int rank = levelUnlocked.rankNumber - 1;
		int area = (int)levelUnlocked.levelArea;

		// Guards only the rank index; the area index is used unchecked.
		if(rank < 0 || rank >= 21) {
			return;
		}

		LevelSelectButton unlockedButton = m_levelSelectButtonMap[rank, area];
		if(unlockedButton != null) {
			unlockedButton.SetLevelJustUnlocked();
		}
		
		// Scroll to rank that was just unlocked.
    m_scrollList.ScrollTo((levelUnlocked.rankNumber - 1) / 3);
	}

	private void OnLevelButtonPressed(LevelData levelData) {
		if(m_levelSelectedAudioSource != null) {
			m_levelSelectedAudioSource.Play();
		}

		LevelChanger.Instance.ChangeLevel(levelData);
	}
	
	public void ShowRankOfLevel(LevelData levelData) {
    // Same rank-to-panel mapping as the unlock scroll, but without animation.
    m_scrollList.ScrollToImmediate((levelData.rankNumber-1)/3);
	}
}
