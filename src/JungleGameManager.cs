/*
 * Runs a jungle vine-swinging level. Awake builds the level from its JungleLevel, picks water
 * damage and gator spawning by rank, and subscribes to the hippo start event. ProcessSpawnedLevel
 * places the helicopter, finish sign, hippo dismiss trigger, gators and flies relative to the
 * level's right edge, and passes the checkpoints to the HUD. Vines call SaveCheckpoint and
 * BringInChopper. A cleared GameOver plays the chopper exit before the base game over, and Respawn
 * restores full health and puts the character on the last checkpoint vine or the initial vine.
 */
using System;
using System.Collections;
using UnityEngine;

public class JungleGameManager : BaseGameManager
{
    private const string kHeli1Ach = "aa_heli_1";
    private const string kHeli10Ach = "aa_heli_10";
    private const string kHeli30Ach = "aa_heli_30";
    private const string kJungleHealth1Ach = "aa_hp_jungle_1";
    private const string kJungleHealth10Ach = "aa_hp_jungle_10";
    private const string kJungleHealth50Ach = "aa_hp_jungle_50";

    [SerializeField]
    private GameObject m_helicopterPrefab;
    [SerializeField]
    private GameObject m_gatorHeadPrefab;
    [SerializeField]
    private GameObject m_fliesPrefab;
    [SerializeField]
    private GameObject m_hippoPrefab;
    [SerializeField]
    private AudioSource m_helicopterSuccessfulLandAudio;
    [SerializeField]
    private AudioSource m_helicopterSuccessSmallJack;
    [SerializeField]
    private GameObject m_finishSignPrefab;
    [SerializeField]
    private GameObject m_hippoDismissTrigger;

    private JungleCharacter character;
    private GameObject m_spawnedHippo;
    private GameObject m_helicopter;
    private JungleLevel m_spawnedJungleLevel;
    private GameObject savedVine;
    /// <summary>
    /// Set true only in SaveCheckpoint and reported to the base class through HasReachedCheckpoint.
    /// </summary>
    private bool hasReachedCheckpoint;
    private bool m_spawnGators;
    private Vector3 hippoLocation = new Vector3(0f, -0.5f, 0f);
    /// <summary>
    /// Awake replaces this default whenever level data exists.
    /// </summary>
    private int m_waterDamage = 6;
    /// <summary>
    /// Indexed directly by the level passed to GetCharacterModelKey, so only 0, 1 and 2 are valid.
    /// </summary>
    private readonly string[] kCharacterKeys = new string[] { "Jack", "JackJungle_V2", "JackJungle_V3" };

    public JungleCharacter Character
    {
        get { return character; }
    }

    public bool HippoActive
    {
        get { return m_spawnedHippo != null; }
    }

    public int WaterDamage
    {
        get { return m_waterDamage; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Matched by the unsubscribe in OnDestroy, so the static event does not keep calling a
        // destroyed manager.
        HippoActivator.OnHippoStart += HippoStart;
        m_spawnedJungleLevel = m_spawnedLevelGO.GetComponent<JungleLevel>();
        if (m_spawnedJungleLevel != null)
        {
            m_spawnedJungleLevel.BuildLevel();
        }
        if (m_playerCharacterGO != null)
        {
            character = m_playerCharacterGO.GetComponent<JungleCharacter>();
        }
        if (m_levelData != null)
        {
            // Ranks 4 and up cost 6 HP per water touch and spawn gators; ranks 1 to 3 cost 3 HP
            // and have no gators.
            if (m_levelData.rankNumber > 3)
            {
                m_waterDamage = 6;
                m_spawnGators = true;
            }
            else
            {
                m_waterDamage = 3;
                m_spawnGators = false;
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        HippoActivator.OnHippoStart -= HippoStart;
    }

    protected override string GetLevelName(LevelData levelData)
    {
        if (levelData != null)
        {
            // The rank is zero-padded to two digits, so rank 7 gives "jl07"; without level data
            // "jl22" is used.
            return "jl" + levelData.rankNumber.ToString("D2");
        }
        return "jl22";
    }

    protected override void ProcessSpawnedLevel()
    {
        if (m_spawnedJungleLevel != null)
        {
            float rightMostX = m_spawnedJungleLevel.RightMostX;
            if (m_helicopterPrefab != null)
            {
                // The helicopter sits 3 units past the level's end and stays hidden until
                // BringInChopper activates it.
                m_helicopter = Instantiate(m_helicopterPrefab, new Vector3(rightMostX + 3f, 8.75f, -1.5f), Quaternion.Euler(new Vector3(-90f, -180f, 0f))) as GameObject;
                m_helicopter.SetActive(false);
            }
            if (m_finishSignPrefab != null)
            {
                Instantiate(m_finishSignPrefab, new Vector3(rightMostX, 2.5f, -3f), Quaternion.identity);
            }
            if (m_hippoDismissTrigger != null)
            {
                m_hippoDismissTrigger.transform.position = new Vector3(rightMostX - 26f, 0f, 0f);
            }
            if (m_gatorHeadPrefab != null && m_spawnGators)
            {
                // Gators are spread evenly from x=0 toward the right edge. With rightMostX=200 the
                // spacing is 20 and the jitter is ±2, so gator i lands near 20*i. Facing is 0 or
                // 1, which turns it 0 or 180 degrees about the vertical axis.
                int gatorCount = 10;
                float gatorSpacing = rightMostX / gatorCount;
                float gatorJitter = gatorSpacing * 0.1f;
                for (int i = 0; i < gatorCount; i++)
                {
                    float depth = UnityEngine.Random.Range(-2.1f, 5.5f);
                    int facing = UnityEngine.Random.Range(0, 2);
                    float offset = UnityEngine.Random.Range(-gatorJitter, gatorJitter);
                    Quaternion rotation = Quaternion.AngleAxis(180f * facing, Vector3.up);
                    Instantiate(m_gatorHeadPrefab, new Vector3(gatorSpacing * i + offset, 0f, depth), rotation);
                }
            }
            if (m_fliesPrefab != null)
            {
                // Same spacing for four fly swarms: rightMostX=200 puts them near x 0, 50, 100 and
                // 150, each ±5.
                int fliesCount = 4;
                float fliesSpacing = rightMostX / fliesCount;
                float fliesJitter = fliesSpacing * 0.1f;
                for (int i = 0; i < fliesCount; i++)
                {
                    float depth = UnityEngine.Random.Range(-2.1f, 4f);
                    float offset = UnityEngine.Random.Range(-fliesJitter, fliesJitter);
                    Instantiate(m_fliesPrefab, new Vector3(fliesSpacing * i + offset, 0f, depth), Quaternion.identity);
                }
            }
            // HUD progress runs from the spawn point to the right edge, at the spawn height and
            // depth.
            m_gameHUD.InitializeLevelProgress(m_originalSpawnPoint, new Vector3(rightMostX, m_originalSpawnPoint.y, m_originalSpawnPoint.z), m_spawnedJungleLevel.CheckpointPositions);
        }
    }

    protected override string GetCharacterModelKey(int level)
    {
        return kCharacterKeys[level];
    }

    protected override bool HasReachedCheckpoint()
    {
        return hasReachedCheckpoint;
    }

    public override void CompleteLevel()
    {
        // Only a finish with HP equal to kMaxHealth advances the three full-health achievement
        // keys.
        if (m_characterHP == kMaxHealth && AchievementProgressThisLevel.Instance != null)
        {
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kJungleHealth1Ach, 1, 1);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kJungleHealth10Ach, 1, 10);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kJungleHealth50Ach, 1, 50);
        }
        base.CompleteLevel();
    }

    public void SaveCheckpoint(GameObject vine)
    {
        // Latching the same vine again does nothing, so the sound and HUD hit happen once per new
        // checkpoint vine.
        if (savedVine != vine)
        {
            savedVine = vine;
            hasReachedCheckpoint = true;
            PlayCheckpointSound();
            if (m_gameHUD != null)
            {
                m_gameHUD.HitCheckpoint();
            }
        }
    }

    public IEnumerator BringInChopper()
    {
        if (m_helicopter != null)
        {
            // Any active hippo is sent away before the helicopter arrives.
            if (m_spawnedHippo != null)
            {
                StartCoroutine(m_spawnedHippo.GetComponent<HippoJungle>().HippoDismiss());
            }
            m_helicopter.SetActive(true);
            if (m_helicopter.audio != null)
            {
                m_helicopter.audio.Play();
            }
            if (m_helicopter.animation != null)
            {
                // Both clips speed up with rank: rank 21 gives 1 + 21/42 = 1.5.
                m_helicopter.animation["Enter"].speed = 1f + BaseGameManager.Instance.m_levelData.rankNumber / 42f;
                m_helicopter.animation["Loop"].speed = 1f + BaseGameManager.Instance.m_levelData.rankNumber / 42f;
                m_helicopter.animation.Play("Enter");
                // Waits for the Enter clip's real duration at that speed before switching to the
                // looping clip.
                yield return new WaitForSeconds(m_helicopter.animation["Enter"].length / m_helicopter.animation["Enter"].speed);
                m_helicopter.animation.Play("Loop");
            }
        }
    }

    public IEnumerator ChopperFlyOut()
    {
        if (AchievementProgressThisLevel.Instance != null)
        {
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kHeli1Ach, 1, 1);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kHeli10Ach, 1, 10);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kHeli30Ach, 1, 30);
        }
        // Crossfades into the exit clip over 1 s and allows 3.5 s for it before the rotor sound
        // stops.
        m_helicopter.animation.CrossFade("Exit", 1f);
        yield return new WaitForSeconds(3.5f);
        if (m_helicopter.audio != null)
        {
            m_helicopter.audio.Stop();
        }
        // Calls the base GameOver rather than this class's override, so the fly-out is not started
        // a second time.
        base.GameOver(true);
    }

    public override void ReportPlayerPosition(Vector3 position)
    {
        if (m_gameHUD != null && m_spawnedJungleLevel != null)
        {
            // Fraction of the run from spawn x to the right edge: spawn at 0, edge at 200 and
            // player at 50 gives 0.25. It is not clamped, so it can fall below 0 or rise above 1.
            float completion = (position.x - m_originalSpawnPoint.x) / (m_spawnedJungleLevel.RightMostX - m_originalSpawnPoint.x);
            m_gameHUD.ShowLevelCompletion(completion);
        }
    }

    private void HippoStart()
    {
        // Each start event creates a new hippo, and the field keeps only the latest one.
        m_spawnedHippo = Instantiate(m_hippoPrefab, hippoLocation, Quaternion.identity) as GameObject;
        m_spawnedHippo.GetComponent<HippoJungle>().HippoSpawn(m_playerCharacter.GetComponent<JungleCharacter>());
    }

    public override void GameOver(bool didClear)
    {
        // The character is marked dead for both outcomes before branching.
        character.isAlive = false;
        if (didClear)
        {
            if (m_helicopterSuccessfulLandAudio != null)
            {
                m_helicopterSuccessfulLandAudio.Play();
            }
            // On a clear, the landing sound plays and the base game over waits for ChopperFlyOut.
            StartCoroutine(ChopperFlyOut());
        }
        else
        {
            base.GameOver(didClear);
        }
    }

    public override void Respawn(bool onCheckpoint)
    {
        // onCheckpoint is not used; the coroutine chooses the spawn spot from savedVine.
        m_levelEnded = false;
        if (m_musicPlayer != null)
        {
            m_musicPlayer.Play();
        }
        StartCoroutine(Respawn());
    }

    public IEnumerator Respawn()
    {
        yield return new WaitForSeconds(0.2f);
        // The old HP is kept so the HUD can show the change up to full health.
        int oldHP = m_characterHP;
        m_characterHP = kMaxHealth;
        if (m_gameHUD != null)
        {
            m_gameHUD.OnRespawn();
            m_gameHUD.HealthChange(m_characterHP, oldHP);
            m_gameHUD.ClearScreenOfPanels();
        }
        if (BaseGameManager.OnRespawn != null)
        {
            // Listeners get the original spawn point even when the character resumes at a
            // checkpoint.
            BaseGameManager.OnRespawn(m_originalSpawnPoint);
        }
        if (m_helicopter != null)
        {
            // Hiding the helicopter again lets the last vine bring it in anew on the next attempt.
            m_helicopter.SetActive(false);
            if (m_helicopter.audio != null)
            {
                m_helicopter.audio.Stop();
            }
        }
        if (savedVine != null)
        {
            character.Respawn(savedVine.transform.position);
            // A checkpoint respawn places the character at the vine's root and grabs its fourth
            // link (index 3), so checkpoint vines need at least four links.
            StartCoroutine(character.GrabOn(savedVine.GetComponent<Vine>().vineLinks[3].gameObject));
        }
        else
        {
            character.Respawn(m_originalSpawnPoint);
            character.StartOnInitialVine();
        }
    }
}
