/*
 * Specialises the base game manager for the river level. It points the river camera at the player,
 * sets up the breath display on the HUD and forwards each breath report to it, names levels "rl"
 * followed by a two-digit rank, and picks the character model by index. On completing the level
 * without losing any HP, it adds progress to three achievements before the base completion runs.
 */
using UnityEngine;

public class RiverGameManager : BaseGameManager
{
    /// <summary>
    /// This is the breath cap in seconds that RiverCharacter.GotAir clamps to.
    /// </summary>
    public const int kMaxBreath = 40;
	public const float kRiverSurfaceLevel = 6.5f;

	private const string kRiverHP1Ach = "aa_hp_river_1";
	private const string kRiverHP10Ach = "aa_hp_river_10";
	private const string kRiverHP20Ach = "aa_hp_river_20";

    [SerializeField]
    private RiverCameraFollow m_riverCameraFollow;

    [SerializeField]
    private InkSplat m_inkSplat;

    readonly string[] kCharacterKeys = new string[] { "JackRiver", "JackRiver_V2", "JackRiver_V3" };

    protected override void Awake()
    {
        base.Awake();

        if (m_inkSplat == null)
        {
            Debug.LogError("Missing reference to InkSplat in gamemanager.");
        }

        // The camera is given a target only when both references are set, so a missing camera or
        // player leaves it unassigned without an error.
        if (m_riverCameraFollow != null && m_playerCharacter != null)
        {
            m_riverCameraFollow.SetFollowTarget(m_playerCharacter.gameObject);
        }

        if (m_gameHUD != null)
        {
            m_gameHUD.InitializeBreath();
        }
    }

    protected override string GetLevelName(LevelData levelData)
    {
        // For example, rank 3 gives "rl03". Null level data gives an empty name.
        return (levelData != null) ? "rl" + levelData.rankNumber.ToString("D2") : string.Empty;
    }

    protected override string GetCharacterModelKey(int level)
    {
        // The level must be 0, 1 or 2, or the array lookup throws IndexOutOfRangeException.
        return kCharacterKeys[level];
    }
    
    public override void CompleteLevel()
    {
    	// if player never lost any HP
    	if(m_characterHP == kMaxHealth)
	    {
			if(AchievementProgressThisLevel.Instance != null)
			{
				AchievementProgressThisLevel.Instance.AddAchievementProgress(kRiverHP1Ach, 1, 1);
				AchievementProgressThisLevel.Instance.AddAchievementProgress(kRiverHP10Ach, 1, 10);
				AchievementProgressThisLevel.Instance.AddAchievementProgress(kRiverHP20Ach, 1, 20);
			}
	    }

        base.CompleteLevel();
    }

    public void ReportPlayerBreath(float breath)
    {
        if (m_gameHUD != null)
            m_gameHUD.ShowBreath(breath);
    }

    public void PlayerHitInk()
    {
        if( m_inkSplat != null )
            m_inkSplat.Splat();
    }
}
