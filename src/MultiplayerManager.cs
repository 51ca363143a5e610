using UnityEngine;

/// <summary>
/// An abstract class that provides the structure for sending time data back and forth between
/// clients over the network.
/// </summary>
public abstract class MultiplayerManager : MonoBehaviour
{
    /// <summary>
    /// Container for multiplayer match of local user and his/her opponent.
    /// </summary>
    public class MultiplayerTurnData
    {
        /// <summary>
        /// Opponent's time.
        /// </summary>
        public float theirTime;

        /// <summary>
        /// Local user's time.
        /// </summary>
        public float myTime;

        /// <summary>
        /// The level's area.
        /// </summary>
        public LevelArea levelArea;

        /// <summary>
        /// The level's number, 1-3.
        /// </summary>
        public int levelNum;

        /// <summary>
        /// True once the local user's time has been submitted.
        /// </summary>
        public bool myTimeSubmitted;

        /// <summary>
        /// True once the opponent's time has been submitted.
        /// </summary>
        public bool theirTimeSubmitted;

        public override string ToString()
        {
            return string.Format("[MultiplayerTurnData: theirTime - {0}, myTime - {1}, levelArea - {2}, levelNum - {3}, myTurnSubmitted - {4}, theirTurnSubmitted - {5}]",
                theirTime, myTime, levelArea, levelNum, myTimeSubmitted, theirTimeSubmitted);
        }
    }

    /// <summary>
    /// Null means no match is in progress; IsInMultiplayerGame and the level-load notice both test
    /// this.
    /// </summary>
    protected MultiplayerTurnData m_turnData;

    private static MultiplayerManager sInstance;
    public static MultiplayerManager Instance
    {
        get
        {
            SpawnIfNotSpawned();
            
            return sInstance;
        }
    }

    public MultiplayerTurnData TurnData
    {
        get { return m_turnData;}
    }

    public delegate void MatchEventDelegate(string message, System.Action confirmCallback,
        System.Action dismissCallback);

    /// <summary>
    /// Callback for when the current player's turn begins. If that player is not the local player, he / she
    /// has recently seen this opponent's submitted time for the current level and the next level should be
    /// loaded.
    /// </summary>
    public static System.Action<string, MultiplayerTurnData> OnTurnBegin;

    public static System.Action<System.Action<LevelArea, int>> OnMatchNeedLevelSelect;

    public static System.Action<string> OnNotification;

    public static MatchEventDelegate OnMatchEvent;

    protected MultiplayerManager ()
    {
    }

    /// <summary>
    /// AddComponent runs the new component's Awake at once, so whatever that Awake assigns is in
    /// place before Instance returns.
    /// </summary>
    public static void SpawnIfNotSpawned()
    {
        if (sInstance == null)
        {
            GameObject manager = new GameObject("MultiplayerManager");
            manager.AddComponent<MultiplayerDebugManager>();
        }
    }

    /// <summary>
    /// Grabs the level's name from the area and its number.
    /// </summary>
    protected string GetMessageLevelName(LevelArea area, int levelNum)
    {
        // Levels 1, 2 and 3 append " Easy", " Medium" and " Hard". Any other number logs an error
        // and returns the bare area name.
        string levelName = area.ToString();
        switch (levelNum)
        {
        case 1:
            levelName += " Easy";
            break;
        case 2:
            levelName += " Medium";
            break;
        case 3:
            levelName += " Hard";
            break;
        default:
            Debug.LogError("Multiplayer level number not recognized: " + levelNum);
            break;
        }

        return levelName;
    }

    protected virtual void Awake()
    {
        if (sInstance != null)
        {
            Debug.LogError("Multiple instances of MultiplayerManager exist. Possible memory leak.");
        }

        sInstance = this;
        // Kept across scene loads so the turn data survives the move into and between multiplayer
        // levels.
        DontDestroyOnLoad(this);
    }

    protected virtual void OnDestroy()
    {
        // Clearing the static lets the next Instance access spawn a fresh manager.
        sInstance = null;
    }

    /// <summary>
    /// Unity's level-loaded callback, exposed for subclasses.
    /// </summary>
    protected virtual void OnLevelWasLoaded(int sceneIndex)
    {
        // Any scene change other than menu-to-multiplayer-level or level-to-level ends the match.
        LevelChanger.SceneChangeType type = LevelChanger.Instance.PreviousSceneChangeType;
        if (type != LevelChanger.SceneChangeType.MenuToMultiplayerLevel &&
            type != LevelChanger.SceneChangeType.LevelToLevel)
        {
            ClearMatchData();
            return;
        }

        // The target time is shown only once the opponent has submitted theirs.
        if (m_turnData != null && m_turnData.theirTimeSubmitted)
        {
            ShowNotification("You have to beat " + Util.FormatTime(m_turnData.theirTime));
        }
    }

    public virtual bool IsInMultiplayerGame()
    {
        return m_turnData != null;
    }

    public virtual void ClearMatchData()
    {
        m_turnData = null;
    }

    /// <summary>
    /// Shows a notification, using NotificationManager.
    /// </summary>
    protected void ShowNotification(string message)
    {
        if (NotificationManager.Instance != null)
        {
            NotificationManager.Instance.ShowNotification(message, "Okay", null);
        }
    }

    /// <summary>
    /// The "smp_" + matchid key persists in PlayerPrefs, so the flag holds across sessions on this
    /// device.
    /// </summary>
    protected bool GetHasSeenMatchOutcome(string matchid)
    {
        return PlayerPrefs.GetInt("smp_" + matchid, 0) == 1;
    }

    protected void SetHasSeenMatchOutcome(string matchid)
    {
        PlayerPrefs.SetInt("smp_" + matchid, 1);
    }

    /// <summary>
    /// Returns the number of coins a user should spend to enter a game of level.
    /// </summary>
    public int GetWagerAmount(int levelNum)
    {
        return 10;
    }

    /// <summary>
    /// Awards the use a prize if the match prize has not been awarded.
    /// </summary>
    protected void AwardEndMatchPrize(string matchid, int amount)
    {
        // Pays once per match id. Coins are added before the flag is written, so if AddCoins
        // throws, a later call pays again.
        if (!GetHasSeenMatchOutcome(matchid))
        {
            CurrencyManager.AddCoins(amount);
            SetHasSeenMatchOutcome(matchid);
        }
    }

    public abstract void SubmitTurn(float time, LevelData levelData);

    public abstract void ShowStartMatchInterface();
}
