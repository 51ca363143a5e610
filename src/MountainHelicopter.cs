using UnityEngine;

/// <summary>
/// The helicopter that chases the runner along the mountain. It flies right at a steady speed;
/// if it draws level with the runner he is caught and the run fails ("Too slow!").
/// </summary>
public class MountainHelicopter : MonoBehaviour
{
	// set by MountainGameManager to the spawned runner
	public GameObject jack;

	// slower than the runner's normal 5, so only a runner slowed by hits or stuns gets caught
	[SerializeField] private float m_chaseSpeed = 4.5f;

	// where the helicopter starts, from the runner's respawn point: behind him and above
	[SerializeField] private Vector3 m_startOffset = new Vector3(-8.0f, 3.0f, 0.0f);

	// seconds (game time) after a start or respawn before the chase begins, while the runner
	// jumps off the intro helicopter
	[SerializeField] private float m_startDelay = 2.0f;

	// the runner is caught once the helicopter is this close behind him, or past him
	[SerializeField] private float m_catchDistance = 1.0f;

	private float m_delayLeft;
	private bool m_isChasing;

	private void Awake()
	{
		BaseGameManager.OnLevelCompleted += LevelCompleted;
	}

	private void OnDestroy()
	{
		BaseGameManager.OnLevelCompleted -= LevelCompleted;
	}

	private void Start()
	{
		if(jack != null)
		{
			RespawnAtStart(jack.transform.position);
		}
	}

	/// <summary>
	/// Puts the helicopter back behind the given respawn point and starts the chase again after
	/// the start delay. Called on every continue, from a checkpoint or from the beginning.
	/// </summary>
	public void RespawnAtStart(Vector3 respawnPosition)
	{
		transform.position = respawnPosition + m_startOffset;

		m_delayLeft = m_startDelay;
		m_isChasing = true;

		ReportPosition();
	}

	private void Update()
	{
		if(!m_isChasing || jack == null)
		{
			return;
		}

		// scaled time, so nothing moves while the game is paused
		if(m_delayLeft > 0)
		{
			m_delayLeft -= Time.deltaTime;
			return;
		}

		// fly right, keeping the same height above the runner
		Vector3 position = transform.position;
		position.x += m_chaseSpeed * Time.deltaTime;
		position.y = jack.transform.position.y + m_startOffset.y;
		transform.position = position;

		ReportPosition();

		if(jack.transform.position.x - position.x <= m_catchDistance)
		{
			CatchJack();
		}
	}

	private void CatchJack()
	{
		// one catch per chase; RespawnAtStart starts the next one
		m_isChasing = false;

		var jackMountain = jack.GetComponent<JackMountain>();
		if(jackMountain != null)
		{
			jackMountain.GetCaughtByHelicopter();
		}

		var mountainGameManager = BaseGameManager.Instance as MountainGameManager;
		if(mountainGameManager != null)
		{
			mountainGameManager.CaughtByHelicopter();
		}
	}

	private void LevelCompleted()
	{
		// the runner made it; stop chasing
		m_isChasing = false;
	}

	private void ReportPosition()
	{
		// shows the helicopter on the HUD's progress bar
		var gameManager = BaseGameManager.Instance;
		if(gameManager != null)
		{
			gameManager.ReportHelicopterPosition(transform.position);
		}
	}
}
