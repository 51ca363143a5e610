using UnityEngine;

public class MountainGameManager : BaseGameManager
{
	private const string kFailureMessage = "Too slow! Do it again!";

    private const string kMountainHP1Ach = "aa_hp_mount_1";
    private const string kMountainHP10Ach = "aa_hp_mount_10";
    private const string kMountainHP20Ach = "aa_hp_mount_20";

	[SerializeField] private MountainCameraFollow m_mountainCameraFollow;
	[SerializeField] private MountainHelicopter m_mountainHelicopter;

	//for intro and respawning
	[SerializeField] private Animation m_introHelicopterAnimation;
	[SerializeField] private Transform m_introHelicopterParentObj;

	[SerializeField] private AudioSource m_caughtByHelicopterAudio;
	
	private Vector3 m_oldGravity;

    private readonly string[] kCharacterKeys = {"JackMountain", "JackMountain_V2", "JackMountain_V3"};

	protected override void Awake ()
	{
		base.Awake ();

		m_oldGravity = Physics.gravity;
		var gravity = m_oldGravity;
		
		//physics gravity for mountain - hack because animator cant do 1.5s duration for jumping
		gravity.y *= 2.2f;
		
		Physics.gravity = gravity;

		// This can't be done in base as this is our custom class
		if(m_mountainCameraFollow != null)
		{
			m_mountainCameraFollow.SetFollowTarget(m_playerCharacter as JackMountain);
		}

		// Throws if the helicopter reference is not assigned in the scene.
		m_mountainHelicopter.jack = m_playerCharacter.gameObject;
	}

	protected override void OnDestroy()
	{
		//set back old gravity
		Physics.gravity = m_oldGravity;

		base.OnDestroy();
	}

	protected override void SpawnCharacter()
	{
		base.SpawnCharacter();

		// This can't be done in base as this is our custom class
		if(m_playerCharacter != null && m_introHelicopterParentObj != null)
		{
			var jackMountainChar = m_playerCharacter as JackMountain;
			if(jackMountainChar != null)
			{
				jackMountainChar.StartOnHelicopter(m_introHelicopterParentObj);
			}
		}

		if(m_introHelicopterAnimation != null)
		{
			m_introHelicopterAnimation.Play();
		}
	}

	// OVERRIDE : RespawnOnCheckpoint
	protected override void RespawnOnCheckpoint()
	{
		//resapwn heli
		if(m_mountainHelicopter != null)
		{
			// The helicopter is reset before the base respawn moves the runner, which raises
			// OnRespawn for the camera.
			m_mountainHelicopter.RespawnAtStart(m_lastHitCheckpoint.RespawnPosition);
		}
		
		//respawn jackmountain
		base.RespawnOnCheckpoint();
	}
	
	// OVERRIDE : RespawnAtBeginning
	protected override void RespawnAtBeginning()
	{
		// This can't be done in base as this is our custom class 
		var jackMountainChar = m_playerCharacter as JackMountain;
		if(jackMountainChar != null)
		{
			jackMountainChar.StartOnHelicopter(m_introHelicopterParentObj);
		}
		
		if(m_introHelicopterAnimation != null)
		{
			m_introHelicopterAnimation.Play();
		}
		
		//resapwn heli
		if(m_mountainHelicopter != null)
		{
			m_mountainHelicopter.RespawnAtStart(m_originalSpawnPoint);
		}
		
		base.RespawnAtBeginning();
	}

    override public void CompleteLevel()
    {
        // kMaxHealth is full health, so only a level finished without any damage counts toward
        // these achievements.
        if(m_characterHP == kMaxHealth && AchievementProgressThisLevel.Instance != null)
        {
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kMountainHP1Ach, 1, 1);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kMountainHP10Ach, 1, 10);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kMountainHP20Ach, 1, 20);
        }
        
        base.CompleteLevel();
    }

    override protected string GetCharacterModelKey(int level)
    {
        // The level index selects the model variant directly and must be 0 to 2, or the array
        // access throws.
        return kCharacterKeys[level];
    }

    override protected string GetLevelName(LevelData levelData)
    {
        if (levelData != null)
		    return "ml" + levelData.rankNumber.ToString("D2");
        return string.Empty;
    }

	public void CaughtByHelicopter()
	{
		//swf set failure message
		if(m_levelEnded)
		{
			return;
		}
		m_levelEnded = true;

		if( m_criticalLifeAudioSource != null )
		{
			m_criticalLifeAudioSource.Stop();
		}
		
		// m_gameHUD is used here before its null check below, so a missing HUD throws at this
		// line.
		m_gameHUD.SetFailureMessage(kFailureMessage);

		if(m_caughtByHelicopterAudio != null)
		{
			m_caughtByHelicopterAudio.Play();
		}

		//give option to respawn at checkpoint symbol
		//if close to checkpoint
		if(m_gameHUD != null)
		{
			m_gameHUD.PlayerDied(HasReachedCheckpoint());
		}

		// Stop music
		if(m_musicPlayer != null)
			m_musicPlayer.Pause();
	}
}
