/*
 * Runs the main menu's title screen. Awake hooks each assigned button to a handler and subscribes
 * to the transition controller's stack-clear event. Start jumps straight to the level select panel
 * when the scene was entered from a level. Buttons that open a panel first tween the title root up
 * to its holding position, then push their panel onto MenuTransitionController's stack; when that
 * stack empties, the title tweens back down. The other buttons open an external page or call a
 * manager without moving anything.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour 
{
	private const float kTweenDuration = 0.25f;
	
	private const string kTwitterURL = "https://twitter.com/moxygames";
	private const string kPrivacyPolicyURL = "http://www.gamestudio.example/privacyAA.html";
	
	[SerializeField] private GameObject m_titleScreenRoot;
	
	[SerializeField] private GameObject m_levelSelectPanel;
	[SerializeField] private GameObject m_settingsPanel;
	[SerializeField] private GameObject m_giftPanel;
	[SerializeField] private GameObject m_moreGamesPanel;
	
	[SerializeField] private UIButtonDelegate m_playButton;
	[SerializeField] private UIButtonDelegate m_achievementsButton;
	[SerializeField] private UIButtonDelegate m_facebookButton;
	[SerializeField] private UIButtonDelegate m_twitterButton;
	[SerializeField] private UIButtonDelegate m_privacyButton;
	[SerializeField] private UIButtonDelegate m_settingsButton;
	[SerializeField] private UIButtonDelegate m_giftButton;
	[SerializeField] private UIButtonDelegate m_moreGamesButton;
	
	private Vector3 m_titleScreenActivePosition = Vector3.zero;
	/// <summary>
	/// The holding position is 10 units above the active one at the origin, so the title screen is
	/// moved away rather than disabled.
	/// </summary>
	private Vector3 m_titleScreenHoldingPosition = new Vector3(0.0f, 10.0f, 0.0f);
	
	private void Awake()
	{
		// This is a static event; OnDestroy removes the handler, and MenuTransitionController's
		// own OnDestroy clears the whole event.
		MenuTransitionController.OnStackClearDelegate += Menus2DCleared;
		
		// A button left unassigned is skipped, so its handler never runs.
		if (m_playButton != null)
			m_playButton.SetCallbackDelegate(PlayButtonPressed);
		
		if(m_achievementsButton != null)
			m_achievementsButton.SetCallbackDelegate(AchievementsButtonPressed);
		
		if(m_facebookButton != null)
			m_facebookButton.SetCallbackDelegate(FacebookButtonPressed);

        if (m_twitterButton != null)
            m_twitterButton.SetCallbackDelegate(TwitterButtonPressed);

        if (m_privacyButton != null)
            m_privacyButton.SetCallbackDelegate(PrivacyButtonPressed);

        if (m_settingsButton != null)
			m_settingsButton.SetCallbackDelegate(SettingsButtonPressed);

        if (m_giftButton != null)
			m_giftButton.SetCallbackDelegate(GiftButtonPressed);

        if (m_moreGamesButton != null)
			m_moreGamesButton.SetCallbackDelegate(MoreGamesButtonPressed);
		
		CurrencyManager.AwardInitialCoins();
		
		AchievementManager.SpawnIfNotSpawned();
		
		NotificationManager.SpawnIfNotSpawned();
	}
	
	private void Start()
	{
		// Start runs after every Awake in the loaded scene, so MenuTransitionController.Instance
		// is already set. Coming back from a level skips the title: it is placed at holding, and
		// the level select panel appears without a tween.
		if(LevelChanger.Instance.PreviousSceneChangeType == LevelChanger.SceneChangeType.LevelToMenu)
		{
			m_titleScreenRoot.transform.position = m_titleScreenHoldingPosition;
			
			MenuTransitionController.Instance.BringInImmediate(m_levelSelectPanel);
			
			// With no level data, or no LevelSelectMenu on the panel, the panel still shows but no
			// rank is shown.
			LevelData data = LevelChanger.Instance.LevelData;
			if (data != null)
			{
				LevelSelectMenu levelSelect = m_levelSelectPanel.GetComponent<LevelSelectMenu>();
				if (levelSelect != null)
				{
					levelSelect.ShowRankOfLevel(data);
				}
			}
		}
	}
	
	private void OnDestroy()
	{
		MenuTransitionController.OnStackClearDelegate -= Menus2DCleared;
	}
	
	/// <summary>
	/// Called when Back empties the panel stack; tweens the title from its holding position back to
	/// active.
	/// </summary>
	private void Menus2DCleared()
	{
		TransitionTitleScreen(m_titleScreenActivePosition, m_titleScreenHoldingPosition);
	}
	
	private void PlayButtonPressed()
	{
		TransitionTitleHolding();
		
		MenuTransitionController.Instance.BringIn(m_levelSelectPanel);
	}
	
	private void AchievementsButtonPressed()
	{
		AchievementManager.Instance.ShowAchievementList();
	}
	
	private void FacebookButtonPressed()
	{
		SocialNetworkingManager.Initialize();
	}

    private void TwitterButtonPressed()
    {
        Application.OpenURL(kTwitterURL);
    }

    private void PrivacyButtonPressed()
    {
        Application.OpenURL(kPrivacyPolicyURL);
    }

    private void SettingsButtonPressed()
	{
		TransitionTitleHolding();
		
		MenuTransitionController.Instance.BringIn(m_settingsPanel);
	}
	
	private void GiftButtonPressed()
	{
		TransitionTitleHolding();

        // Facebook requests are asked for before the gift panel is pushed.
        SocialNetworkingManager.FacebookGetRequests();
		
		MenuTransitionController.Instance.BringIn(m_giftPanel);
	}
	
	private void MoreGamesButtonPressed()
	{
		TransitionTitleHolding();
		
		MenuTransitionController.Instance.BringIn(m_moreGamesPanel);
	}
	
	private void TransitionTitleHolding()
	{
		TransitionTitleScreen(m_titleScreenHoldingPosition, m_titleScreenActivePosition);
	}

    /// <summary>
    /// The parameters are target first, then start, the reverse of
    /// MenuTransitionController.Transition; each call tweens the root over kTweenDuration (0.25 s).
    /// </summary>
    private void TransitionTitleScreen(Vector3 to, Vector3 fro)
	{
		TweenPosition tween = UITweener.Begin<TweenPosition>(m_titleScreenRoot, kTweenDuration);
		tween.from = fro;
		tween.to = to;
		tween.Play(true);
	}
}
