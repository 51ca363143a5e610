using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//! Handles the Heads-Up-Display that is active during the game.
/*!
  The HUD is a static GUI that displays important data about a player's status
*/
///////////////////////
[RequireComponent( typeof( MenuTransitionController ) )]
public class GameHUD : MonoBehaviour
{
	// ---------------------------------------------------------------
	// Private Variables
	// ---------------------------------------------------------------
	// Texts shown by the power ups reminder label
	private readonly string[] m_powerUpsReminderStrings =
		{
			"Buy Power\nUps Now!",
			"Power Ups HERE!",
			"Don't Forget!\nPower Up!",
			"Shake it up!\nPower Up!",
			"Pickup\nPower Ups!",
			"Attention!\nPower Ups!",
			"Having trouble?\nPower Up!",
			"Up Up Up!\nPower Up!",
			"Real Men Buy\nPower Ups!",
			"Strength, Honor,\nand Power Ups!",
		};

	// Section for single references to items in the scene or prefabs

	// HUD related elements
	[SerializeField] GameObject m_HUDRoot;
	[SerializeField] UILabel m_coinLabel;
	[SerializeField] UILabel m_timeLabel;
	[SerializeField] PercentageBar m_breathPercentageBar;
	[SerializeField] UILabel m_healthTextLabel;
	[SerializeField] PercentageBar m_healthPercentageBar;
	[SerializeField] UIButtonDelegate m_powerUpsButton;
	[SerializeField] UIButtonDelegate m_pauseButton;
	[SerializeField] Timer m_timer;
	[SerializeField] LevelProgressBar m_levelProgressBar;

	// Power Up Reminder Label, will animate in every so often
	[SerializeField] UILabel m_powerUpsReminderLabel;

	// optionsPanel stuff
	[SerializeField] UIButtonDelegate m_optionsRealMoneyStoreButton;

	// pausePanel stuff
	[SerializeField] UIButtonDelegate m_mainMenuButton;
	[SerializeField] UIButtonDelegate m_pauseRestartButton;

	[SerializeField] GameObject m_pauseMenuPanel;

	// powerupsPanel stuff
	[SerializeField] UIButtonDelegate m_powersRealMoneyStoreButton;

	// Failure stuff
	[SerializeField] GameObject m_panelFail;
	[SerializeField] UIButtonDelegate m_respawnButton;
	[SerializeField] UIButtonDelegate m_failRestartButton;
	[SerializeField] UILabel m_failureMessageLabel;
	[SerializeField] GameObject m_sargeMessageGameObj;
	[SerializeField] UIButtonDelegate m_failureRealMoneyStoreButton;
	[SerializeField] GameObject m_checkpointAvailableText;
	[SerializeField] GameObject m_checkpointNotAvailableText;

	// Results screen
	[SerializeField] protected ResultsScreen3D m_resultsScreen3D;
	[SerializeField] protected GameObject m_resultsScreen3DRoot;	// Used to disable camera when in the results screen

	// AddBlank Panel
	[SerializeField] GameObject m_powerUpMenuPanel;
	[SerializeField] GameObject m_labelCheckpoint;

	[SerializeField] TutorialPopUp m_tutorialPopUp;

	[SerializeField] GameObject m_panelAnchor;
	[SerializeField] GameObject m_storePanelPrefab; // The "PowerUpStore" prefab
	[SerializeField] GameObject m_imagePanel;
	[SerializeField] Renderer m_imageRenderer;
	[SerializeField] GameObject m_blankPrefabPanel;			// A generic panel in which to stick prefabs
	[SerializeField] GameObject m_blankPanelBackButton;	// Since blank panel can show a back button (as part of its contents), keep track of these gameobjects
	GameObject m_blankPrefabPanelContents;	// Gameobj shown in the blank prefab panel

	[SerializeField] AudioClip[] m_deathClips;

	GameObject m_storePanel;
	/// <summary>
	/// Cached at InitializeHP so HealthChange can print "current/max" without being passed the
	/// maximum again.
	/// </summary>
	int m_maxHP;

	private MenuTransitionController m_menuTransitionController;
	
	/// <summary>
	/// Holds the image shown now at its head plus every image waiting behind it; the head is only
	/// removed in PopUpsGone, once the menu stack clears.
	/// </summary>
	private Queue<Texture2D> m_imageQueue;

	/// <summary>
	/// D2 pads to at least two digits, so 7 shows as "07".
	/// </summary>
	const string kBreathStringFormat = "D2";
	/// <summary>
	/// D3 pads coin counts to at least three digits, so 5 shows as "005"; values of 1000 or more
	/// just grow wider.
	/// </summary>
	const string kCoinStringFormat = "D3";
	
	const string kTimeAch1Name = "aa_time_1";
	const string kTimeAch10Name = "aa_time_10";
	const string kTimeAch50Name = "aa_time_50";
	const string kTimeAch30SecName = "aa_level_30sec";
	

	// ---------------------------------------------------------------
	// Properties
	// ---------------------------------------------------------------
	public float LevelTime
	{
		get
		{
			return m_timer.levelTime;
		}
	}

	// ---------------------------------------------------------------
	// Cycle Methods
	// ---------------------------------------------------------------
	////////////////////
	private void Awake()
	{
		// Check the inspector fields
		if ( m_coinLabel == null )
			Debug.LogError( "Missing reference to coin label in the GameHUD." );

		if ( m_timeLabel == null )
			Debug.LogError( "Missing reference to time label in the GameHUD." );

		if ( m_breathPercentageBar == null )
			Debug.LogError( "Missing reference to breath percentageBar in the GameHUD." );

		if ( m_healthTextLabel == null )
			Debug.LogError( "Missing reference to time healthTextLabel in the GameHUD." );

		if ( m_healthPercentageBar == null )
			Debug.LogError( "Missing reference to health fill percentageBar in the GameHUD." );

		if (m_powerUpsButton == null)
			Debug.LogError("Missing reference to power ups button in the GameHUD.");
		else
			m_powerUpsButton.SetCallbackDelegate(PowerUpsButtonPressed);

		if (m_pauseButton == null)
			Debug.LogError("Missing reference to pause button in the GameHUD.");
		else
			m_pauseButton.SetCallbackDelegate(PauseButtonPressed);

		if (m_pauseRestartButton == null)
			Debug.LogError("Missing reference to pause restart button in the GameHUD.");
		else
			m_pauseRestartButton.SetCallbackDelegate(RestartButtonPressed);

		if (m_respawnButton == null)
			Debug.LogError("Missing reference to respawn button in the GameHUD.");
		else
			m_respawnButton.SetCallbackDelegate(RespawnButtonPressed);

		if (m_failRestartButton == null)
			Debug.LogError("Missing reference to restart button in the GameHUD.");
		else
			m_failRestartButton.SetCallbackDelegate(RestartButtonPressed);

		if (m_resultsScreen3D != null)
			m_resultsScreen3D.SetButtonDelegates(StoreButtonPressed, ContinueButtonPressed, ResultsRestartButtonPressed, BonusButtonPressed);
		else
			Debug.LogError("Missing Results Screen 3D reference in GameHUD");
		
		if( m_resultsScreen3DRoot != null )
			m_resultsScreen3DRoot.SetActive( false );
		else
			Debug.LogError( "Missing Results Screen 3D Root prefab reference in GameHUD" );

		if (m_failureRealMoneyStoreButton != null)
			m_failureRealMoneyStoreButton.SetCallbackDelegate(StoreButtonPressed);
		else
			Debug.LogError("Missing reference to the real money store button on the failure screen.");
	
		// Cache off the transition controller
		m_menuTransitionController = GetComponent< MenuTransitionController >();

		// When popups go away, check what popup is next in the queue
		MenuTransitionController.OnStackClearDelegate += PopUpsGone;

		// Static events: each subscription must be paired with the removal in OnDestroy, or a
		// destroyed HUD would still be called after a scene reload.
		InputControllerManager.OnStartPressed += StartButtonPressed;
		InputControllerManager.OnSelectPressed += SelectButtonPressed;

		// Create the internal panels. Hide them off screen
		if( m_storePanelPrefab != null )
		{
			// The store panel is instantiated once here and reused by every store button, so
			// StoreButtonPressed relies on this having run.
			m_storePanel = NGUITools.AddChild(m_panelAnchor, m_storePanelPrefab );
			
			// Move them off screen
			if( m_menuTransitionController != null )
			{
				// Parked at the transition controller's holding position so it stays off screen
				// until BringIn slides it in.
				m_storePanel.transform.localPosition = m_menuTransitionController.PanelHoldingPosition;
			}
		}
		else
			Debug.LogError( "Missing StorePanel prefab reference in GameHUD" );
		
		// Hook up the GetMoreCoins delegate to the position
		PowerUpStorePanel powerUpStorePanel = m_powerUpMenuPanel.GetComponent<PowerUpStorePanel>();
		if (powerUpStorePanel!=null)
			powerUpStorePanel.SetGetMoreCoinsDelegate( StoreButtonPressed );

		// hook up the "RealMoneyStore" button on the PowerUpMenuPanel
		if (m_powersRealMoneyStoreButton != null)
			m_powersRealMoneyStoreButton.SetCallbackDelegate(StoreButtonPressed);

		// hook up the "RealMoneyStore" button on the OptionsPanel
		if (m_optionsRealMoneyStoreButton != null)
			m_optionsRealMoneyStoreButton.SetCallbackDelegate(StoreButtonPressed);

		// hook up the "MainMenu" button on the OptionsPanel
		if (m_mainMenuButton != null)
			m_mainMenuButton.SetCallbackDelegate(MainMenuButtonPressed);

		// Make sure power ups reminder label is not active
		if (m_powerUpsReminderLabel != null)
			m_powerUpsReminderLabel.gameObject.SetActive(false);
		else
			Debug.Log("Missing reference to power ups reminder label.");

		// Create the image queue
		m_imageQueue = new Queue<Texture2D>();
		
		// Start with all hud elements hidden. HUD will show them when needed
		ClearScreenOfPanels();
	}

	/// <summary>
	/// Detach from the static events so they do not keep this destroyed object alive or invoke its
	/// handlers.
	/// </summary>
	private void OnDestroy()
	{
		MenuTransitionController.OnStackClearDelegate -= PopUpsGone;

		InputControllerManager.OnStartPressed -= StartButtonPressed;
		InputControllerManager.OnSelectPressed -= SelectButtonPressed;
	}

	private void StartButtonPressed()
	{
		if( BaseGameManager.Instance != null )
		{
			bool isPaused = BaseGameManager.Instance.IsPaused;

			// While paused, Start and Select both act as "back" and close the top panel, rather
			// than opening another panel on top.
			if (isPaused)
				m_menuTransitionController.Back();
			else
				PauseButtonPressed();
		}
	}

	private void SelectButtonPressed()
	{
		if( BaseGameManager.Instance != null )
		{
			bool isPaused = BaseGameManager.Instance.IsPaused;
			
			if (isPaused)
				m_menuTransitionController.Back();
			else
				PowerUpsButtonPressed();
		}
	}

	/// <summary>
	/// Runs every time the menu stack clears. The head of the queue is the image that was just
	/// shown, so it is dequeued before peeking at the next one; the game only resumes once no image
	/// is left.
	/// </summary>
	private void PopUpsGone()
	{
		Texture2D imageToShow = null;

		// Guarded because the stack can also clear after panels that are not images, when the
		// queue is already empty.
		if (m_imageQueue.Count > 0)
		{
			// pop off the image on top
			m_imageQueue.Dequeue();
		}
		
		if (m_imageQueue.Count > 0)
		{
			// look at the one that was queued up next
			imageToShow = m_imageQueue.Peek();
		}

		if (imageToShow != null)
		{
			ShowImage(imageToShow);
		}
		else
		{
			// Resume the game
			BaseGameManager.Instance.UnPauseGame();
		}
	}

	// ---------------------------------------------------------------
	// Button handlers
	// ---------------------------------------------------------------
	// Power Ups Button pressed, bring up power ups panel
	void PowerUpsButtonPressed()
	{
		m_menuTransitionController.BringIn( m_powerUpMenuPanel );

		// Pausing the game also pauses gameplay music
		if( BaseGameManager.Instance != null )
			BaseGameManager.Instance.PauseGame();
	}

	// Pause Button pressed, bring up pause panel
	void PauseButtonPressed()
	{
		m_menuTransitionController.BringIn( m_pauseMenuPanel );

		// Pausing the game also pauses gameplay music
		if( BaseGameManager.Instance != null )
			BaseGameManager.Instance.PauseGame();
	}
	void ResultsRestartButtonPressed() 
	{
		LevelChanger.Instance.ReloadScene();
	}


	void RestartButtonPressed()
	{
		// Bring up a confirmation
		NotificationManager.Instance.ShowNotificationConfirmation(
			"Are you sure? Progress this level will be lost.", "Cancel", null, Color.red,
			"Confirm", RestartConfirmed, Color.green );
	}

	void RestartConfirmed()
	{
		// Reload the game
		BaseGameManager.Instance.Restart();
	}

	void RespawnButtonPressed()
	{
		// Check the player has enough money to respawn
		if( CurrencyManager.SpendCoins( 25 ) == false )
		{
			// Show a popup letting the player get more coins
			NotificationManager.Instance.ShowNotificationConfirmation(
				"You don't have enough coins to use the Checkpoint.", "Cancel", null,
				Color.yellow, "Get More", StoreButtonPressed, new Color( .5f, 0f, 0f ) );
		}
		else
		{
			// This pops the failure panel, so doesn't need to be done here
			BaseGameManager.Instance.Respawn( true );
		}
	}

	void StoreButtonPressed()
	{
		m_menuTransitionController.BringIn( m_storePanel );
	}

	void ContinueButtonPressed()
	{
		// Load up the main menu
		LevelChanger.Instance.LoadMainMenu();
	}

	void BonusButtonPressed()
	{
		LevelChanger.Instance.LoadShootingGallery();
	}

	void MainMenuButtonPressed()
	{
		// Bring up a confirmation
		NotificationManager.Instance.ShowNotificationConfirmation(
			"Are you sure? Progress this level will be lost.", "Cancel", null, Color.red,
			"Confirm", MainMenuConfirmed, Color.green );
	}

	void MainMenuConfirmed()
	{
		// Go to the main menu
		LevelChanger.Instance.LoadMainMenu();
	}

	// Allow queueing up many images
	public void QueueImage(Texture2D image)
	{
		// Queue the image
		m_imageQueue.Enqueue(image);

		// If it is the first image, show it
		if (m_imageQueue.Count == 1)
		{
			ShowImage(image);
		}
	}

	// Show a popup image with the given texture
	// Do not call this method directly, it is for use only with the QueueImage() call
	void ShowImage( Texture2D image )
	{
		// Show the given image popup - no need to queue this since the menu transition manager manages transitions of images showing.
		if( m_imageRenderer != null )
		{
			m_imageRenderer.material.mainTexture = image;
			
			// Scale it
			Vector3 scale = m_imageRenderer.transform.localScale;
			// Keeps the texture's aspect ratio, using x as the width axis and z as the height: a
			// 512x256 image with scale.x 2 gives scale.z 1.
			scale.z = image.height * scale.x / image.width;
			
			m_imageRenderer.transform.localScale = scale;
		}
		
		if( m_menuTransitionController != null )
			m_menuTransitionController.BringIn( m_imagePanel );
	}

	public GameObject ShowPrefab( GameObject prefabToShow, bool showCloseButton, bool bringInImmediate )
	{
		// Check we can add prefabs (IE, this is not the main menu scene)
		if( m_blankPrefabPanel == null )
			return null;

		if( m_blankPanelBackButton != null )
			m_blankPanelBackButton.SetActive( showCloseButton );
		
		// Create the contents just in time
		m_blankPrefabPanelContents = NGUITools.AddChild( m_blankPrefabPanel, prefabToShow );
		m_blankPrefabPanelContents.transform.localPosition = Vector3.zero;
		
		// Bring it in
		if( bringInImmediate )
			m_menuTransitionController.BringInImmediate( m_blankPrefabPanel );
		else
			m_menuTransitionController.BringIn( m_blankPrefabPanel );

		return m_blankPrefabPanelContents;
	}

	////////////////////
	public void ShowPowerupMenu()
	{
		m_menuTransitionController.BringInImmediate(m_powerUpMenuPanel);
	}

	////////////////////
	public void ShowPowerupReminder()
	{
		// start the power up reminder label animation and forget about it
		StartCoroutine(AnimatePowerUpReminder());
	}

	////////////////////
	IEnumerator AnimatePowerUpReminder()
	{
		if( m_powerUpsReminderLabel != null )
		{
			m_powerUpsReminderLabel.gameObject.SetActive(true);

			// randomize the text we show on the power up reminder
			int	rand = UnityEngine.Random.Range(0,m_powerUpsReminderStrings.Length);
			m_powerUpsReminderLabel.text = m_powerUpsReminderStrings[rand];

			// get the power up menu location
			Vector3 pos = m_powerUpsButton.transform.position;

			// move the reminder to the right next to the power ups button			
			pos.x += 0.8f;
			iTween.MoveTo(m_powerUpsReminderLabel.gameObject, pos, 1.3f);

			// scale boom up
			iTween.ScaleFrom(m_powerUpsReminderLabel.gameObject, iTween.Hash ( "scale", new Vector3(100,100,1), "time", 1.5f, "easetype", iTween.EaseType.easeOutBounce) );
			
			// wait for the animation to finish
			yield return new WaitForSeconds(3);

			// fade out
			TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(m_powerUpsReminderLabel.gameObject, 0.80f);
			tweenAlpha.from = 1;
			tweenAlpha.to = 0;
			tweenAlpha.Play(true);
		}
	}
	
	////////////////////
	public void ShowResults( ResultsScreen3D.LevelResultsData levelResultsData )
	{
		// Called first so no pause or fail panel stays on top of the results screen.
		ClearScreenOfPanels();

		// Hide the HUD
		if( m_HUDRoot != null )
			m_HUDRoot.SetActive( false );

		// Stop the timer, and enroll the score
		if( m_timer != null )
		{
			levelResultsData.time = m_timer.levelTime;	// Store the player's record
			if (AchievementProgressThisLevel.Instance != null)
			{
				// A level finished in 60 seconds or less adds one step to the 1, 10 and 50
				// completion achievements; 30 seconds or less also counts for the 30-second one.
				if (m_timer.levelTime <= 60.0f) {
					AchievementProgressThisLevel.Instance.AddAchievementProgress(kTimeAch1Name, 1, 1);
					AchievementProgressThisLevel.Instance.AddAchievementProgress(kTimeAch10Name, 1, 10);
					AchievementProgressThisLevel.Instance.AddAchievementProgress(kTimeAch50Name, 1, 50);
					// if time was under 30 seconds, unlock this achievement as well
					if(m_timer.levelTime <= 30.0f)
					{
						AchievementProgressThisLevel.Instance.AddAchievementProgress(kTimeAch30SecName, 1, 1);
					}
				}
			}
			// Stopped after the time has been read, so the recorded time and the achievement
			// checks both use the final value.
			m_timer.SetActive(false);
		}

		// Switch off the cameras, this is the "on" results screen camera
		if (m_resultsScreen3DRoot != null)
		{
			// The results screen brings its own camera, so the gameplay camera is switched off to
			// stop both from rendering.
			Camera.main.enabled = false;
			m_resultsScreen3DRoot.SetActive(true);
		}

		if (m_resultsScreen3D != null)
			m_resultsScreen3D.Activate(levelResultsData);
	}

	///////////////////////
	public void ShowEnding()
	{
		// Allow us to initialize
		StartCoroutine(Ending());
	}
	
	///////////////////////
	IEnumerator Ending()
	{
		yield return new WaitForSeconds( 1f );
		ShowTutorialPopUp( "Congratulations, boy, you completed training! Now can you beat your [888800]Best Times[-] " +
			"in every level?" );
	}
	
	///////////////////////
	public void SetFailureMessage( string message )
	{
		if( m_failureMessageLabel != null )
			m_failureMessageLabel.text = message;
		else
			Debug.LogError( "Missing reference to failure message label." );
	}

	////////////////////
	public void PlayerDied( bool hasCheckpointOption )
	{
		// Stop the timer from updating
		if( m_timer != null )
			m_timer.SetActive( false );
		
		// Disable the respawn button
		if( hasCheckpointOption == false )
		{
			// These two text objects are not null-checked, so both must be assigned in the
			// inspector before a death happens.
			m_checkpointNotAvailableText.SetActive( true );
			m_checkpointAvailableText.SetActive( false );

			if (m_respawnButton != null)
			{
				if (m_respawnButton.collider != null)
				{
					m_respawnButton.collider.enabled = false;
				}

				UIButton[] respawnButtons = m_respawnButton.GetComponents<UIButton>();
				if (respawnButtons != null)
				{
					foreach(UIButton button in respawnButtons)
					{				
						// Don't set state, but reset color to state
						button.UpdateColor(false, true);
					}
				}
			}
		}
		else
		{
			m_checkpointNotAvailableText.SetActive( false );
			m_checkpointAvailableText.SetActive( true );
		}
		
		// allow sarge to say something first
		StartCoroutine(GameOverScreen());
	}
	////////////////////
	IEnumerator GameOverScreen()
	{
		// The one-second delay lets the death play out before the fail panel and the voice clip
		// arrive.
		yield return new WaitForSeconds( 1f );
		
		if( m_panelFail != null && m_menuTransitionController != null )
		{
			// Check a Sarge voice clip exists, and play it
			if (m_deathClips != null && m_deathClips.Length > 0) {
				int rand = UnityEngine.Random.Range(0,m_deathClips.Length);
				if( m_deathClips[rand] != null )
				{
					AudioSource.PlayClipAtPoint( m_deathClips[rand], transform.position );
				}
			}
		
			// Set a delegate so we get the signal to show the sarge balloon during the transition
			m_menuTransitionController.SetTempTransitionDoneDelegate( GameOverScreenTransitionDone );
			
			// Hide the sarge message
			if( m_sargeMessageGameObj != null )
				m_sargeMessageGameObj.SetActive( false );
			
			// Bring in the panel
			m_menuTransitionController.BringIn( m_panelFail );
		}
	}

	void GameOverScreenTransitionDone()
	{
		// Show the sarge message
		if( m_sargeMessageGameObj != null )
			m_sargeMessageGameObj.SetActive( true );
	}

	////////////////////
	public void OnRespawn()
	{
		if (m_powerUpsButton != null)
		{
			// Get the power ups button to flash to draw attention
			iTween.PunchScale(m_powerUpsButton.gameObject, m_powerUpsButton.transform.localScale * 2.0f , 2.0f);
		}
	}

	////////////////////
	public void CoinCollected( int numCoins )
	{
		if ( m_coinLabel != null )
		{
			m_coinLabel.text = numCoins.ToString( kCoinStringFormat );
		}
	}

	public void InitializeRank( int rank )
	{
		if( m_resultsScreen3D != null )
			m_resultsScreen3D.InitializeRank( rank );
	}
	
	////////////////////
	public void InitializeBreath()
	{
		if( m_breathPercentageBar != null )
			m_breathPercentageBar.gameObject.SetActive( true );
	}
	
	////////////////////
	public void ShowBreath( float breathTime )
	{
		if( m_breathPercentageBar != null )
			m_breathPercentageBar.GoToPercentage( breathTime / 40f );
	}

	////////////////////
	public void HitCheckpoint()
	{
		// add the respawn text to the hud
		if(m_labelCheckpoint != null)
		{
			m_labelCheckpoint.SetActive(true);
		}
	}
	
	////////////////////
	public void InitializeHP( int maxHP )
	{
		m_maxHP = maxHP;
		if (m_healthTextLabel != null)
		{
			// Health starts out full, so both sides show the maximum, for example "6/6".
			m_healthTextLabel.text = maxHP + "/" + maxHP;
		}
	}

	////////////////////
	// Update the players health HUD
	public void HealthChange( int newValue, int oldValue )
	{
		// Clamped so overkill damage shows "0/6" and never a negative value.
		if (newValue < 0)
		{
			newValue = 0;
		}
		// Update the text
		if (m_healthTextLabel != null)
		{
			m_healthTextLabel.text = newValue + "/" + m_maxHP;
		}

		if (m_healthPercentageBar == null)
			return;

		// Change the percentage of the bar based on the health change
		// Updated to count HEALTH now, rather than damage
		float percentage = newValue / (float)m_maxHP;
		m_healthPercentageBar.GoToPercentage(percentage);
	}

	// Used for showing player / helicopter location on bar during gameplay
	public void InitializeLevelProgress(Vector3 leftMost, Vector3 rightMost, List<Vector3> checkpointPositions)
	{
		if (m_levelProgressBar != null)
		{
			m_levelProgressBar.InitializeCheckpointData(leftMost, rightMost, checkpointPositions);
		}
	}

	// Used for popping up an instructional type popup during gameplay
	public void ShowTutorialPopUp( string text )
	{		
		if ( m_tutorialPopUp != null )
		{
			m_tutorialPopUp.SetText(text);
			m_menuTransitionController.BringIn(m_tutorialPopUp.gameObject);
		}
	}

	public void ShowLevelCompletion( float percentage )
	{
		if (m_levelProgressBar != null)
		{
			m_levelProgressBar.ShowPlayerProgress(percentage);
		}
	}

	public void ShowHelicopterCompletion( float percentage )
	{
		if (m_levelProgressBar != null)
		{
			m_levelProgressBar.ShowHelicopterProgress(percentage);
		}
	}

	public void ClearScreenOfPanels()
	{
		// Not null-checked, and also called from Awake, so m_labelCheckpoint must be assigned or
		// the HUD fails on startup.
		m_labelCheckpoint.SetActive(false);
		m_menuTransitionController.DismissAll();
	}

	public void PowerReduceTime(float time)
	{
		m_timer.PowerReduceTime(time);
	}
}
