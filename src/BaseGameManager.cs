using UnityEngine;

/// <summary>
/// Base game manager class. Holds all the general gamepla code that spawns the level and
/// listens to gameplay events. This game manager can work for both 2D and 3D runner setups.
/// </summary>
public abstract class BaseGameManager : MonoBehaviour
{
    public delegate void Pause(bool isPaused);                          // delegate to signals that game is paused
    public const int kMaxHealth = 6;                                    // maximum health that the character can have
    public const int kHealthRegen = 1;                                  // the number of health units added per health potion
    public const float kPowerReduceTime = 5f;                           // the time reduced by the powerup to reduce time
    public const float kPowerCoinDoubleTime = 10f;                      // the duration of the power up to get double coins

    private const float kCriticalLifeThreshold = 2f;                    // for critical life threshold- the high beep will loop
    private const string k50Coins               = "aa_coins_50";
    private const string k75Coins               = "aa_coins_75";
    private const string k100Coins              = "aa_coins_100";

    private const string kContinue3             = "aa_continue_3";
    private const string kContinue30            = "aa_continue_30";
    private const string kContinue50            = "aa_continue_50";

    private const string kRankSpecialist        = "aa_rank_specialist";
    private const string kRankFirstSer          = "aa_rank_1stser";
    private const string kRankGM                = "aa_rank_gm";

    private const string kInvincible20Ach       = "aa_god_20";

    /// <summary>
    /// Static instance for the singleton
    /// </summary>
    private static BaseGameManager m_instance = null;
    
    [SerializeField]
    protected Vector3 m_originalSpawnPoint = new Vector3(-4f, -1.4f, 0f); // the spawn point of the character
	
    // User-assigned
    [SerializeField]
    protected GameHUD m_gameHUD;                                        // reference to the game HUD that was initialized
    [SerializeField]
    private AudioClip[] m_checkpointAudioClips;                         // audio for checkpoint
    [SerializeField]
    protected AudioSource m_criticalLifeAudioSource;                    // audio source for play/stop for critically low life
    [SerializeField]
    private AudioSource m_deathAudioSource;                             // audio source for playing death sound
    [SerializeField]
    protected MusicPlayer m_musicPlayer;                                // reference to the game's music player
    
    public static System.Action OnLevelCompleted;               // event signaled when level is completed
    public static System.Action<int> OnCoinCollected;           // event signaled when coin is collected

    public static System.Action<Vector3> OnRespawn; // event signaled when player is respawned

    public static event Pause onPause;                                  // event signaled when the game is paused or unpaused

    protected GameObject m_spawnedLevelGO;                            // the instantiated level prefab
    private BaseLevel m_spawnedBaseLevel;                               // reference to the spawned level's base level class.

    protected GameObject m_playerCharacterGO;                          // the instantiated character prefab
    protected BasePlayerCharacter m_playerCharacter;                    // reference to the base 2d character scrpit
    
    protected bool m_levelEnded;                                        // checks if level has ended (either game over or completed)
    
    private int m_score;                                                // keeps track of player's score
    private int m_numCheckpointsHit;                                    // number of checkpoints hit so far
    private int m_numEnemiesKilled;                                     // the number of times the enemy has been killed
    private int m_numEnemiesKilledAtLastCheckpoint = 0;                 // the number of times the enemy was killed at the last checkpoint
    private bool m_isPaused;                                            // checks if game is paused or not

    protected int m_characterHP;                                        // the current health points. Can go outside the bounds of kMaxHealth.
    protected int m_coins;                                              // the current coins obtained
    protected Checkpoint m_lastHitCheckpoint;                           // reference to the last hit checkpoint
    
    public LevelData m_levelData;                                       // data about the current level.
    
    /// <summary>
    /// Game manager instance is exposed via this singleton object
    /// </summary>
    public static BaseGameManager Instance 
    {
        get
        {
            if(m_instance == null)
            {
                Debug.LogError("No instance of the BaseGameManager found in the scene.");
            }
            
            return m_instance;
        }
    }
    
    // - other property getters and setters -------------------------------
    
    public bool IsPaused
    {
        get { return m_isPaused; }
    }
    
    public int CharacterHP
    {
        get { return m_characterHP; }
    }

    public int Coins
    {
        get { return m_coins; }
    }
    
    /// <summary>
    /// Initializes the game manager when the game awakes, usually before Start.
    /// Context: The level prefab is in the scene at this point.
    /// 
    /// Loads and spawns the level and character prefab on resources. Caches the
    /// instance of the spawned level.
    /// </summary>
    protected virtual void Awake()
    {
        if(m_instance != null)
        {
            Debug.LogError("Multiple GameManagers detected in the scene. Possible memory leak.");
        }
        else
        {
            m_instance = this;
        }

        InvincibilityActivator.OnInvincibilityStart += InvincibilityStart;
        
        m_isPaused = false;
        // Awake runs on scene load and a restart reloads the scene, so time scale is reset here in
        // case the previous run ended while paused.
        Time.timeScale = 1.0f; //unpause time when restarting a level
        // Every run starts at full health; the HUD is initialized with the same maximum just
        // below.
        m_characterHP = kMaxHealth;
        
        if(m_gameHUD == null)
        {
            Debug.LogError("Missing GameHUD reference in GameManager.");
        }
        else
        {
            m_gameHUD.InitializeHP(kMaxHealth);
            m_gameHUD.InitializeRank(LevelCompletionManager.GetFurthestRankComplete());
        }

        m_levelData = LevelChanger.Instance.LevelData;

        string levelPrefabResourcesFullKey = "LevelPrefabs/";
        if(m_levelData != null) // LevelData is set for this level
        {
            levelPrefabResourcesFullKey += m_levelData.GetResourcesPrefabKey();
        }
        else // LevelData is not set. Default back to level 1
        {
            // m_levelData is null on this path, so GetLevelName receives null and must cope with
            // it to produce the default level name. Default data then replaces the null, as below,
            // so that CompleteLevel works on a valid object.
            levelPrefabResourcesFullKey += GetLevelName(m_levelData);
            m_levelData = new LevelData();
        }

        GameObject levelGO = Resources.Load(levelPrefabResourcesFullKey) as GameObject;

        if(levelGO == null) // levelData data seems to be invalid. Warn the developers and go to level 1 default
        {
            Debug.LogWarning("Requested level from Resources folder, " + levelPrefabResourcesFullKey + " does not exist. Defaulting.");
            // Replaces the invalid level data so that later reads such as levelArea and rankNumber
            // in CompleteLevel work on a valid object.
            m_levelData = new LevelData();
            m_levelData.rankNumber = 0;

            string defaultLevelName = GetLevelName(m_levelData);
            levelPrefabResourcesFullKey = "LevelPrefabs/" + defaultLevelName;
            levelGO = Resources.Load(levelPrefabResourcesFullKey) as GameObject;
            if(levelGO == null) // No default level, too. Bail.
            {
                Debug.LogWarning("Missing default level as well. Aborting.");
            }
            else // Default level found. Instantiate that.
            {
                m_spawnedLevelGO = Instantiate(levelGO) as GameObject;
            }
        }
        else // Everything went well. Instantiate the requested level.
        {
            m_spawnedLevelGO = Instantiate(levelGO) as GameObject;
        }
        
        // If neither the requested nor the default prefab loaded, the level reference stays null
        // and every later use of it is guarded.
        if(m_spawnedLevelGO != null)
            m_spawnedBaseLevel = m_spawnedLevelGO.GetComponent<BaseLevel>();
        else
            m_spawnedBaseLevel = null;

        // The character is spawned after the level so it appears at m_originalSpawnPoint inside an
        // already instantiated level.
        SpawnCharacter();
    }
    
    /// <summary>
    /// Called when the game is starting.
    /// Inherited
    /// </summary>
    protected virtual void Start()
    {
        // Runs in Start rather than Awake because the level's own Awake must already have spawned
        // its chunks and filled the checkpoint positions.
        ProcessSpawnedLevel();
        
        // Then Pause the game and show the Power-up Menu
        if (m_gameHUD != null) 
        {
          m_gameHUD.ShowPowerupMenu(); 
          // The game starts paused behind the power-up menu, so time scale is 0 until something
          // calls UnPauseGame.
          PauseGame();

          if(m_levelData != null && m_levelData.rankNumber > 1) // first few levels do not have power up left. 
          {
            m_gameHUD.ShowPowerupReminder();
          }
          
          if(LevelChanger.Instance != null && LevelChanger.Instance.PreviousSceneChangeType == LevelChanger.SceneChangeType.LevelToLevel)
          {
            m_gameHUD.OnRespawn();
          }
        }
    }
    
    protected virtual void OnDestroy()
    {
        InvincibilityActivator.OnInvincibilityStart -= InvincibilityStart;
        // Restores time scale so a scene loaded after a paused exit does not start frozen.
        Time.timeScale = 1f;
        
        // OnLevelCompleted is static and would otherwise keep subscribers from the destroyed scene
        // alive into the next level.
        OnLevelCompleted = null;

        // Clearing the singleton lets the next scene's manager register in Awake without the
        // duplicate-instance error.
        m_instance = null;
    }
    
    /// <summary>
    /// Does custom initialization after the level has finished spawning
    /// </summary>
    protected virtual void ProcessSpawnedLevel()
    {
        if(m_spawnedBaseLevel != null && m_gameHUD != null)
        {
            m_gameHUD.InitializeLevelProgress(m_spawnedBaseLevel.LeftMostPoint, m_spawnedBaseLevel.RightMostPoint, m_spawnedBaseLevel.CheckpointPositions);
        }
    }
    
    /// <summary>
    /// Spawns the character prefab and initializes the base player character component
    /// </summary>
    protected virtual void SpawnCharacter()
    {
        int charLevel = CharacterProgressManager.GetCharacterLevel(); 
        GameObject charGO = Resources.Load(GetCharacterModelKey(charLevel)) as GameObject;
        
        if(charGO != null)
        {
            m_playerCharacterGO = Instantiate(charGO, m_originalSpawnPoint, Quaternion.identity) as GameObject;
            m_playerCharacter = m_playerCharacterGO.GetComponent<BasePlayerCharacter>();
        }
        
        if(m_playerCharacter == null)
        {
            Debug.LogError("Missing base player character in this level.");
        }
    }

    /// <summary>
    /// Respawns the game at a checkpoint. If a checkpoint hasn't been hit, treat this like a full restart.
    /// </summary>
    protected virtual void RespawnOnCheckpoint()
    {
        // Enemy kills roll back to the count recorded when the last checkpoint was hit, so kills
        // made after it are not counted twice.
        m_numEnemiesKilled = m_numEnemiesKilledAtLastCheckpoint;
        
        if(m_spawnedBaseLevel != null)
        {
            m_spawnedBaseLevel.RespawnOnCheckpoint(m_lastHitCheckpoint);
        }
    }
    
    /// <summary>
    /// Respawns the game like a full game restart.
    /// </summary>
    protected virtual void RespawnAtBeginning()
    {
        m_numEnemiesKilled = 0;

        if(m_spawnedBaseLevel != null)
        {
            m_spawnedBaseLevel.RespawnAtBeginning();
        }
    }
    
    /// <summary>
    /// Abstract method for each subclass to impliment on how to configure the loading of the character model
    /// and initialize the character component.
    /// 
    /// Subclasses must extract the character component and do its initialization inside SpawnCharacter().
    /// </summary>
    protected abstract string GetCharacterModelKey(int level);
    
    /// <summary>
    /// Returns if the game has reached at least one checkpoint, used in enabling continues.
    /// </summary>
    protected virtual bool HasReachedCheckpoint()
    {
        return m_lastHitCheckpoint != null;
    }
    
    /// <summary>
    /// Subclasses must return the string constant used for the level
    /// </summary>
    /// <returns>Level name</returns>
    protected abstract string GetLevelName(LevelData levelData);
    
    /// <summary>
    /// Plays a sound when reaching a checkpoint, changes to a new sound after the first checkpoint.
    /// </summary>
    protected void PlayCheckpointSound()
    {
        if(m_checkpointAudioClips != null && m_checkpointAudioClips.Length > 0)
        {

            // The counter stops at the clip count, so every checkpoint after the last clip replays
            // the final clip. Example: with 2 clips, checkpoints 1, 2 and 3 play clips 0, 1 and 1.
            if(m_numCheckpointsHit < m_checkpointAudioClips.Length) // clamp the ClipsList
            {
                m_numCheckpointsHit++;
            }

            // The counter is at least 1 here because the array is non-empty and the counter
            // started at 0, so the index is never negative.
            AudioSource.PlayClipAtPoint(m_checkpointAudioClips[m_numCheckpointsHit - 1], Vector3.zero);
        }
    }
    
    /// <summary>
    /// Tells the game to complete the run. Called when the character reaches the end of the level.
    /// </summary>
    public virtual void CompleteLevel()
    {
        if(OnLevelCompleted != null)
        {
            OnLevelCompleted();
        }

        // m_levelData is used without a null check here, which relies on Awake always leaving
        // non-null level data.
        bool isMultiplayerLevel = m_levelData.specialLevelType == LevelData.SpecialLevelType.Multiplayer;
        bool hasAchievementsCheckinOpen = AchievementProgressThisLevel.Instance != null;

        // Send the results to the result screen, to display the results. 
        ResultsScreen3D.LevelResultsData results;
        results = new ResultsScreen3D.LevelResultsData();

        results.isMultiplayerLevel = isMultiplayerLevel;
        
        results.oldRank = LevelCompletionManager.GetFurthestRankComplete();
        // Integer division gives one star plus one for every full 3 HP. With kMaxHealth 6: 6 HP
        // gives 3 stars, 3 to 5 HP give 2, and 1 to 2 HP give 1.
        int starsEarned = (m_characterHP / 3) + 1;  // one star for beating the level, one for every 3 health left
        results.starsEarned = starsEarned;
        // Cast to float so the ratio is not truncated by integer division. For example, 4 HP gives
        // about 0.67.
        results.healthPercentage = ((float)m_characterHP) / kMaxHealth;
        
        bool isFirstTimeCompletion;
        if (isMultiplayerLevel)
        {
            isFirstTimeCompletion = false;   // until we do something better with multiplayer, lets not make it dependent on the level completion this way
            results.newRank = results.oldRank; // multiplayer levels don't progress you
            if(MultiplayerManager.Instance != null) // Write multiplayer results
            {
                MultiplayerManager.MultiplayerTurnData turn = MultiplayerManager.Instance.TurnData;
                if(turn != null) // Has the other player done their turn?
                {
                    // If the opponent has submitted, their time is shown as the best time;
                    // otherwise the local run's time is shown.
                    results.bestTime = turn.theirTimeSubmitted ? turn.theirTime : m_gameHUD.LevelTime;
                }

                MultiplayerManager.Instance.SubmitTurn(m_gameHUD.LevelTime, m_levelData);
            }
        }
        else
        {
            // Gather completion data, update LevelCompletionManager if needed
            isFirstTimeCompletion = !LevelCompletionManager.SetLevelComplete(m_levelData);
            // The furthest rank is recomputed before newRank is read, so a rank finished by this
            // level is already counted.
            LevelCompletionManager.CheckFurthestRankComplete();
            results.newRank = LevelCompletionManager.GetFurthestRankComplete();
            results.bestTime = HighScoreManager.GetTime( m_levelData );
            results.improvedResult = LevelCompletionManager.SetLevelStarCompletion(m_levelData, starsEarned);
            // The bonus stage is the last LevelArea value. Example: with 4 areas, index 3 is the
            // bonus stage.
            results.bonusStage = ((int)m_levelData.levelArea == System.Enum.GetNames(typeof(LevelArea)).Length - 1) && LevelCompletionManager.GetCanAccessBonus();
        }
        
        results.isFirstTimeCompletingLevel = isFirstTimeCompletion;

        if(m_levelData.levelArea == LevelArea.River)
        {
            results.showEnemiesKilled = true;
            results.numEnemiesKilled = m_numEnemiesKilled;
        }

        if (hasAchievementsCheckinOpen && results.newRank > 0)
        {
            // Did they complete a rank?
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kRankSpecialist);
            // Rank thresholds are cumulative. A rank above 11 also adds the specialist progress,
            // and a rank above 18 adds all three.
            if (results.newRank > 11)
            {
                AchievementProgressThisLevel.Instance.AddAchievementProgress(kRankFirstSer);
                if (results.newRank > 18)
                {
                    AchievementProgressThisLevel.Instance.AddAchievementProgress(kRankGM);
                }
            }
        }

        results.earnedCoins = m_coins;

        // determine if the next level is unlocked, and if there's a special character update
        if (isFirstTimeCompletion) // completing a level for the first time unlocks the next one
        {
            LevelUnlockedEventNotification levelUnlockedNotification = EventNotification.Add<LevelUnlockedEventNotification>();
            LevelData nextLevel = new LevelData();
            // This uses the same last-enum-value test as above, so adding a LevelArea after the
            // bonus area changes which level triggers a rank-up.
            if ((int)m_levelData.levelArea == System.Enum.GetNames(typeof(LevelArea)).Length - 1)
            {
                // you're at the Bonus stage, which is the last level in this area. unlock the next rank basically
                nextLevel.levelArea = LevelArea.Mountain;
                // Finishing the bonus stage moves to the next rank and starts it at the Mountain
                // area.
                nextLevel.rankNumber = m_levelData.rankNumber + 1;
                
                // show rank unlocks in the next level
                RankUpEventNotification rankUpNotification = EventNotification.Add<RankUpEventNotification>();
                rankUpNotification.m_rankUnlocked = nextLevel.rankNumber;

                results.upgradeCharacterLooks = CharacterProgressManager.SetCharacterLevelOnRankUp(nextLevel.rankNumber);
            }
            else
            {
                // it's just a level in the middle of the ranks
                nextLevel.levelArea = (LevelArea)(((int)m_levelData.levelArea) + 1);
                nextLevel.rankNumber = m_levelData.rankNumber;
            }
            levelUnlockedNotification.m_levelUnlocked = nextLevel;
        }

        // Send the results to the HUD to initialize the appropriate UI
        if (m_gameHUD != null)
        {
            if (m_levelData != null)
            {
                // The time is recorded after results.bestTime was read above, so the results show
                // the best time from before this run.
                HighScoreManager.SetTime(m_gameHUD.LevelTime, m_levelData);
            }
            
            m_gameHUD.ShowResults(results);
            
            // Rank 21 or above on a first completion is treated as finishing the game.
            if (isFirstTimeCompletion && results.newRank >= 21)
            {
                // you're at the end of the game for the first time...
                m_gameHUD.ShowEnding();
            }
        }

        // Progress is submitted last, after all rank and coin additions for this level have been
        // queued.
        if (hasAchievementsCheckinOpen)
        {
            // lets log these now, before they change thier answer
            AchievementProgressThisLevel.Instance.SubmitAchievementProgress();
        }
    }
    
    /// <summary>
    /// Call this to tell the game to fail. Could be multiple individual death events. Called by the character.
    /// </summary>
    public virtual void GameOver(bool didClear )
    {
        // Guards against repeated death events in the same run; Respawn clears the flag again.
        if(m_levelEnded)
        {
            return;
        }
        
        m_levelEnded = true;
        
        // reset audio
        if(m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Stop();
        }
        
        if(m_musicPlayer != null)
        {
            m_musicPlayer.Pause();
        }
        
        if(!didClear)
        {
            // play sound
            if(m_deathAudioSource != null)
            {
                m_deathAudioSource.Play();
            }
            
            // pass information to the game HUD
            if (m_gameHUD != null)
            {
                m_gameHUD.PlayerDied(HasReachedCheckpoint());
            }
        }
        else
        {
            // A cleared level goes through the same audio reset and then banks the run's coins
            // into the persistent currency.
            CompleteLevel();
            
            CurrencyManager.AddCoins(m_coins);
        }
    }
    
    /// <summary>
    /// Convenience method that can be called by classes that have earlier knowledge about why the player
    /// character died. Example: Player touches enemy, tells GM that player died by enemy.
    /// </summary>
    public void GameOver(bool didClear, string deathMessage)
    {
        // This is checked before setting the message so a second death cannot overwrite the text
        // already shown.
        if(m_levelEnded)
        {
            return;
        }
        
        if(m_gameHUD != null)
        {
            m_gameHUD.SetFailureMessage(deathMessage);
        }
        
        GameOver(didClear);
    }
    
    /// <summary>
    /// Called every frame by the player character class
    /// </summary>
    public virtual void ReportPlayerPosition(Vector3 position)
    {
        // pass information to the game HUD
        if (m_gameHUD != null && m_spawnedBaseLevel != null)
        {
            // This is the fraction of the distance between the level's start and end x positions,
            // made positive. Example: from -4 to 96, x = 46 gives 0.5. It is not clamped, so
            // positions before the start or past the end give values outside 0 to 1.
            float progress = Mathf.Abs((position.x - m_spawnedBaseLevel.LeftMostPoint.x) / (m_spawnedBaseLevel.RightMostPoint.x - m_spawnedBaseLevel.LeftMostPoint.x));

            m_gameHUD.ShowLevelCompletion(progress);
        }
    }
    
    public void ReportHelicopterPosition(Vector3 position)
    {
		// pass information to the game HUD
		if (m_gameHUD != null && m_spawnedBaseLevel != null)
		{
			float progress = Mathf.Abs((position.x - m_spawnedBaseLevel.LeftMostPoint.x) / (m_spawnedBaseLevel.RightMostPoint.x - m_spawnedBaseLevel.LeftMostPoint.x));

			m_gameHUD.ShowHelicopterCompletion(progress);
		}
    }
    
    /// <summary>
    /// Adds coins to the total amount collected. It updates the hud to reflect the new collected coins.
    /// </summary>
    public void AddCoins(int coinValue)
    {
        m_coins += coinValue;
        
        if(m_gameHUD != null)
        {
            m_gameHUD.CoinCollected(m_coins);
        }
        
        if(OnCoinCollected != null)
        {
            OnCoinCollected(m_coins);
        }
        
        // The score rises by a flat 100 per pickup, whatever coinValue is.
        m_score += 100;
        
        // achievements
        if (AchievementProgressThisLevel.Instance != null)
        {
            // Each pickup adds one unit of progress toward these goals, whatever coinValue is.
            AchievementProgressThisLevel.Instance.AddAchievementProgress(k50Coins, 1, 50);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(k75Coins, 1, 100);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(k100Coins, 1, 500);
        }
    }
    
    /// <summary>
    /// Character takes damage, usually from the enemy.
    /// </summary>
    /// <param name="damage">Damage.</param>
    public int CharacterLoseHP(int damage)
    {
        // Health is not clamped at 0, so large damage can take it negative.
        int oldHP = m_characterHP;  // caching this so we can determine there was a change
        
        // modifies the character's health points
        m_characterHP -= damage;
        
         if(m_gameHUD != null)
        {
            m_gameHUD.HealthChange(m_characterHP, oldHP);
        }
        
        // The beep restarts on every hit at or below 2 HP, including the fatal one, until GameOver
        // stops it.
        if(m_characterHP <= kCriticalLifeThreshold && m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Play();
        }
        
        // die if no more health
        if(m_characterHP <= 0)
        {
            GameOver(false);
        }
        
        return m_characterHP;
    }
    
    /// <summary>
    /// Checkpoint is hit. Play audio, tell HUD that we hit a new checkpoint.
    /// </summary>
    public void CheckpointHit(Checkpoint checkpoint)
    {
        // Touching the same checkpoint again does nothing, so the sound and the kill snapshot only
        // update on a new checkpoint.
        if(m_lastHitCheckpoint != checkpoint)
        {
            m_lastHitCheckpoint = checkpoint;
            PlayCheckpointSound();
            
            if(m_gameHUD != null)
            {
                m_gameHUD.HitCheckpoint();
            }
            
            m_numEnemiesKilledAtLastCheckpoint = m_numEnemiesKilled;
        }
    }
    
    /// <summary>
    /// Pauses the game.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;
        m_isPaused = true;
        
        // The beep is paused, not stopped, so UnPauseGame can resume it.
        if(m_characterHP <= kCriticalLifeThreshold && m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Pause();
        }
        if(onPause != null)
            onPause(true);
    }
    
    /// <summary>
    /// Unpauses the game.
    /// </summary>
    public void UnPauseGame()
    {
        Time.timeScale = 1f;
        m_isPaused = false;
        
        if(m_characterHP <= kCriticalLifeThreshold && m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Play();
        }
        if(onPause != null)
            onPause(false);
    }
    
    /// <summary>
    /// Calls the LevelChanger level restart, using its own instance of this level.
    /// </summary>
    public void Restart()
    {
        LevelChanger.Instance.ReloadScene();
    }

    private void InvincibilityStart(float duration)
    {
        AchievementManager.Instance.UpdateAchievement(kInvincible20Ach, 1, 20);
    }
    
    /// <summary>
    /// Adds a health point due to picking up a health potion. Will cap out at max health
    /// </summary>
    public void AddHealth()
    {
        int oldHP = m_characterHP;

        // Adding health never goes above kMaxHealth, even if health was already below zero.
        if(m_characterHP + kHealthRegen <= kMaxHealth)
        {
            m_characterHP += kHealthRegen;
        }
        else
        {
            m_characterHP = kMaxHealth;                    
        }

        // stop critical life audio and update the HUD
        if(m_characterHP > kCriticalLifeThreshold && m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Stop();
        }
        
        if(m_gameHUD != null)
        {
            m_gameHUD.HealthChange(m_characterHP, oldHP);
        }
    }
    
    /// <summary>
    /// Fils health to max, usually by getting an invincible potion
    /// </summary>
    public void FillHealth()
    {
        int oldHP = m_characterHP;

        m_characterHP = kMaxHealth;

        // stop critical life audio and update the HUD
        if(m_characterHP > kCriticalLifeThreshold && m_criticalLifeAudioSource != null)
        {
            m_criticalLifeAudioSource.Stop();
        }
        
        if(m_gameHUD != null)
        {
            m_gameHUD.HealthChange(m_characterHP, oldHP);
        }
    }
    
    /// <summary>
    /// Reduces the player's time because of a power up.
    /// </summary>
    public void ReduceTime()
    {
        // m_gameHUD is not null-checked here, unlike in the other HUD calls.
        m_gameHUD.PowerReduceTime(kPowerReduceTime);
    }
    
    // --------- Skill Shot Methods ------------------
    
    /// <summary>
    /// Called when the player enters a skill shot.
    /// </summary>
    public virtual void PlayerEnteredSkillShot()
    {
    }
    
    /// <summary>
    /// In response to falling into a hole or running out of gas, call this function to restart the run,
    /// either from the beginning or before the last checkpoint (if used)
    /// </summary>
    public virtual void Respawn(bool onCheckpoint)
    {
        // Asking for a checkpoint respawn before any checkpoint was hit falls back to the level
        // start.
        bool didRespawnOnCheckpoint = onCheckpoint && m_lastHitCheckpoint != null;
        
        m_levelEnded = false;
        m_characterHP = kMaxHealth;
        
        // set up the HUD
        if(m_gameHUD != null)
        {
            m_gameHUD.OnRespawn();
            // Passing 0 as the old value makes the HUD treat this as a full refill.
            m_gameHUD.HealthChange(m_characterHP, 0);
            m_gameHUD.ClearScreenOfPanels();
        }
        
        // m_lastHitCheckpoint is only dereferenced when didRespawnOnCheckpoint is true, so it is
        // non-null here.
        Vector3 respawnPosition = didRespawnOnCheckpoint ? m_lastHitCheckpoint.RespawnPosition : m_originalSpawnPoint;
        
        // play respawn particles and place the character on the respawn position
        if(m_playerCharacter != null)
        {
            m_playerCharacter.Respawn(respawnPosition);
        }
        
        // invoke OnRespawn delegate
        if(OnRespawn != null)
        {
            OnRespawn(respawnPosition);
        }
        
        // achievements
        AchievementManager.Instance.UpdateAchievement(kContinue3, 1, 3);
        AchievementManager.Instance.UpdateAchievement(kContinue30, 1, 30);
        AchievementManager.Instance.UpdateAchievement(kContinue50, 1, 50);
        
        // respawn the level
        if(didRespawnOnCheckpoint)
        {
            // Resets the enemy-kill count and level chunks to match the chosen respawn point.
            RespawnOnCheckpoint();
        }
        else
        {
            RespawnAtBeginning();
        }
        
        // sound stuff
        if(m_deathAudioSource != null)
        {
            m_deathAudioSource.Stop();
        }
        
        if(m_musicPlayer != null)
        {
            m_musicPlayer.Play();
        }
    }
    
    public void ShowTutorial(string text)
    {
        if(m_gameHUD != null)
        {
            PauseGame();
            m_gameHUD.ShowTutorialPopUp(text);
        }
    }
    
    public void KilledEnemy()
    {
        m_numEnemiesKilled++;
    }

    /// <summary>
    /// Queues an image to the HUD.
    /// </summary>
    /// <param name="image">Image.</param>
    public void ShowImage(Texture2D image)
    {
        if(m_gameHUD != null)
        {
            PauseGame();
            m_gameHUD.QueueImage(image);
        }
    }

    /// <summary>
    /// Utility function that loads and displays a UI prefab on the HUD. 
    /// </summary>
    /// <returns>The created UI prefab's instance.</returns>
    public GameObject ShowUIPrefab(GameObject uiPrefab, bool showCloseButton, bool bringInImmediate)
    {
        if (m_gameHUD != null)
        {
            PauseGame();
            return m_gameHUD.ShowPrefab(uiPrefab, showCloseButton, bringInImmediate);
        }
        
        return null;
    }
}
