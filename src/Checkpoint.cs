using UnityEngine;

/// <summary>
/// Checkpoints are set throughout the levels. Checkpoints store the information
/// for where the player should respawn when they die.
/// </summary>
public class Checkpoint : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	private Transform m_respawnPoint;
	[SerializeField]
	private EventTrigger m_eventTrigger;

	private int m_chunkIndex;

	#endregion

	#region Member Properties

	/// <summary>
	/// This index is set from outside, since nothing in this class assigns it.
	/// </summary>
	public int ChunkIndex
	{
		get { return m_chunkIndex; }
		set { m_chunkIndex = value; }
	}

	public Vector3 RespawnPosition
	{ get { return m_respawnPoint.position; } }

	#endregion

	#region Unity Callbacks

	/// <summary>
	/// A missing respawn point is only logged. RespawnPosition will still throw when it is read.
	/// </summary>
	void Awake()
	{
		if (m_respawnPoint == null)
		{
			Debug.LogError("Missing reference to respawnPoint.");
		}

		if (m_eventTrigger == null)
		{
			Debug.LogError("Missing reference to EventTrigger.");
			return;
		}

		m_eventTrigger.AddCallback(PlayerHit);
	}

	#endregion

	#region Member Functions

	void PlayerHit(GameObject playerObj)
	{
		BaseGameManager gameManager = BaseGameManager.Instance;

		if (gameManager != null)
		{
			gameManager.CheckpointHit(this);
		}
	}

	#endregion
}
