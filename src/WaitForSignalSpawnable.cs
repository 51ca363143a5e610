using UnityEngine;

/// <summary>
/// Base class for spawning objects within a level chunk. The spawnable object
/// will only perform the spawn once it's signaled like when a player enters
/// the level chunk.
/// </summary>
public abstract class WaitForSignalSpawnable : MonoBehaviour {

	#region Member Variables

	private Vector3 m_initialPosition;

	#endregion

	#region Abstract Methods

	/// <summary>
	/// This is called by the level chunk when the player enters. Add the code
	/// you want run when the player enters.
	/// </summary>
	public abstract void PlayerEnteredZone();

	#endregion

	#region Unity Callbacks

	protected virtual void Awake()
	{
	}

	/// <summary>
	/// The position is captured in Start, so a move made in Awake by another script is kept as the
	/// initial position.
	/// </summary>
	protected virtual void Start()
	{
		m_initialPosition = transform.position;
	}

	#endregion
	
	#region Member Functions

	/// <summary>
	/// Resets the spawnable game object by activating it and putting it back in
	/// its initial position.
	/// </summary>
	public virtual void Reset()
	{
		// Activates the object before repositioning it, undoing PlayerExitedZone.
		gameObject.SetActive(true);
		transform.position = m_initialPosition;
	}
	
	/// <summary>
	/// Called by the level chunk when the player leaves the zone. Deactivates the
	/// object.
	/// </summary>
	public virtual void PlayerExitedZone()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
