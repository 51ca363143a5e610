/*
 * A spawned drone appears at an offset behind and above the runner, hovers ahead of it while
 * dropping rockets, then climbs to a farther offset. Start places it and starts Enter, which waits
 * one second and then runs RocketDrop. RocketDrop releases rockets 1.5 s apart, skipping any that
 * come due during a freeze, then waits one more second and clears isInPursuit. Update picks the
 * target offset from that flag and moves the drone at 2.2 times the runner's speed.
 */
using UnityEngine;
using System.Collections;

public class Drone : MonoBehaviour 
{
	private const string kDrone5Ach = "aa_drone_5";
	private const string kDrone25Ach = "aa_drone_20";
	private const string kDrone50Ach = "aa_drone_50";
	
	[SerializeField] private GameObject prefabRocket = null;

	/// <summary>
	/// Must be assigned before Start runs, since Start and every Update read it.
	/// </summary>
	public JackMountain jack;
	private float droneFollowSpeed;
	private bool isInPursuit;
	private bool isFrozen;
	private Vector3 droneStartOffset = new Vector3(-4.0f, 4.0f, 0.0f);
	private Vector3 droneOffset = new Vector3(7.0f, 5.0f, 0.0f);
	private Vector3 flyAwayOffset = new Vector3(15.0f, 15.0f, 0.0f);
	private int rocketsToDrop = 3;
	
	void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so it stays subscribed while disabled,
		// unlike the freeze events.
		BaseGameManager.OnLevelCompleted += LevelDone;	
	}
	
	void Start() 
	{
		transform.position = jack.transform.position + droneStartOffset;
		isInPursuit = true;
		
		StartCoroutine(Enter());
	}
	
	void OnDestroy()
	{
		BaseGameManager.OnLevelCompleted -= LevelDone;
	}
	
	void OnEnable()
	{
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
	}
	
	void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
	}
	
	private void LevelDone()
	{
		if (AchievementProgressThisLevel.Instance != null)
		{
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kDrone5Ach, 1, 5);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kDrone25Ach, 1, 25);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kDrone50Ach, 1, 50);		
		}
	}
	
	IEnumerator Enter()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(RocketDrop());
	}
	
	IEnumerator RocketDrop()
	{		
		// With 3 rockets, drops fall 2.5, 4 and 5.5 seconds after Start, and pursuit ends at 6.5
		// seconds.
		for(int i = 0; i < rocketsToDrop; i++)
		{			
			yield return new WaitForSeconds(1.5f);
						
			if (!isFrozen)
			{
				Instantiate(prefabRocket, transform.position, Quaternion.identity);
			}
		}
		
		yield return new WaitForSeconds(1.0f);
		
		isInPursuit = false;
	}
		
	void Update()
	{
		droneFollowSpeed = jack.RunSpeed * 2.2f;
		
		Vector3 dronePosition = new Vector3();
		
		if(isInPursuit)
		{
			// PingPong bobs the target between 0 and 0.5 units above the offset.
			dronePosition = jack.transform.position + droneOffset + (Vector3.up * Mathf.PingPong(Time.time / 2.0f, 0.5f));
		}
		else
		{
			dronePosition = jack.transform.position + flyAwayOffset + (Vector3.up * Mathf.PingPong(Time.time / 2.0f, 0.5f));
		}
		
		// Tilts the drone back and forth between -15 and +15 degrees around x.
		transform.localEulerAngles = Vector3.right * (-15.0f + Mathf.PingPong(Time.time * 20.0f, 30.0f));
		
		// Speed scales with the runner so the drone can catch up; the step is this frame's time.
		transform.position = Vector3.MoveTowards(transform.position, dronePosition, droneFollowSpeed * Time.deltaTime);
	}
	
	private void FreezeObject(float duration)
	{
		isFrozen = true;
	}
	
	private void ThawOut()
	{
		isFrozen = false;
	}
}
