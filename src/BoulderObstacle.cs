/*
 * Holds a rigidbody boulder kinematic, so it stays still, until a player enters its linked
 * EventTrigger; then physics lets it fall and each physics step forces a constant leftward speed
 * while it is non-kinematic. Two flags work with the freeze power's static events: isActive
 * records that the trigger has fired and isFrozen records a freeze in progress. A trigger during a
 * freeze therefore leaves the body kinematic, and the later thaw releases it. Each player hit
 * reported by EnemyInfo advances three level achievement counters, and Reset restores the waiting
 * state for reuse.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class BoulderObstacle : WaitForSignalSpawnable
{
	/// <summary>
	/// Written straight into the x velocity, so an active boulder rolls toward -x at 3.5 units per
	/// second.
	/// </summary>
	private const float kSpeed = -3.5f;
	
	private const string kLog10Ach = "aa_log_10";
	private const string kLog25Ach = "aa_log_25";
	private const string kLog50Ach = "aa_log_50";
	
	[SerializeField] private EventTrigger m_eventTrigger = null;
	
	[SerializeField] private EnemyInfo m_enemyInfo = null;
	[SerializeField] private AudioSource m_audioSource = null;
	
	private bool isActive = false;
	private bool isFrozen = false;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Just in case it's used after a POG.
		rigidbody.isKinematic = true;
		
		if (m_eventTrigger == null)
		{
			Debug.LogError("Missing reference to the EventTrigger in this RandomSpawnCrate Crate.");
		}
		else
		{
			// PlayerEnteredTrigger is wired here instead of through PlayerEnteredZone, which is
			// left empty.
			m_eventTrigger.AddCallback(PlayerEnteredTrigger);
		}
		
		if (m_enemyInfo != null)
		{
			m_enemyInfo.AddHurtPlayerDelegate(OnHurtPlayer);
		}
		
		if (m_audioSource == null)
		{
			Debug.LogError("BoulderObstacle missing audio source.");	
		}
	}
	
	void OnEnable()
	{
		// Subscribed only while enabled and removed in OnDisable, so a disabled boulder drops off
		// the static events.
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
	}
	
	void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
	}
	
	/// <summary>
	/// Each hit adds one step to all three counters at once, with targets 10, 25 and 50.
	/// </summary>
	private void OnHurtPlayer(BasePlayerCharacter player)
	{
		if (AchievementProgressThisLevel.Instance != null)
		{
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kLog10Ach, 1, 10);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kLog25Ach, 1, 25);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kLog50Ach, 1, 50);	
		}
	}
	
	private void PlayerEnteredTrigger(GameObject playerObj)
	{
		isActive = true;
		
		// During a freeze the body stays kinematic; ThawOut releases it later because isActive is
		// already set.
		if (!isFrozen)
		{
			rigidbody.isKinematic = false;
		}
		
		rigidbody.AddForce(Vector3.down);
		
		if (m_audioSource != null)
		{
			m_audioSource.Play();	
		}
	}

	public override void PlayerEnteredZone()
	{
	}
	
	public override void Reset ()
	{
		base.Reset ();
		
		// Returns the boulder to its waiting state so a reused instance does not roll before its
		// trigger, not even when a freeze ends.
		rigidbody.isKinematic = true;
		isActive = false;
		
		if (m_audioSource != null)
		{
			m_audioSource.Stop();	
		}
	}
	
	void FixedUpdate()
	{
		if (!rigidbody.isKinematic)
		{
			// Only x is overwritten, so gravity and collisions still drive y and z.
			rigidbody.velocity = new Vector3 (kSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
		}
	}
	
	private void FreezeObject(float duration)
	{
		// An idle boulder is already kinematic, so only one that has started rolling needs
		// stopping.
		if (isActive)
		{
			rigidbody.isKinematic = true;
		}
		
		isFrozen = true;
	}
	
	private void ThawOut()
	{
		isFrozen = false;
		
		if (isActive)
		{
			rigidbody.isKinematic = false;
		}
	}
}
