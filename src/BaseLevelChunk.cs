using UnityEngine;

/// <summary>
/// The level is made up of chunks, base level chunk is the base class
/// for any chunk of the level. The child object with the smallest x position will
/// be assigned to the leftMost variable while the child with the largest x position
/// will be assigned to the rightMost variable.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class BaseLevelChunk : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	protected Transform m_leftMost;
	[SerializeField]
	protected Transform m_rightMost;
	[SerializeField]
	private bool m_isDebug;

	protected System.Action m_onEndTriggerHitDelegate;
	private WaitForSignalSpawnable[] m_waitForSignalSpawnables;

	#endregion

	#region Member Properties

	public Transform LeftMost
	{ get { return m_leftMost; } }

	public Transform RightMost
	{ get { return m_rightMost; } }

	#endregion

	#region Unity Callbacks

	/// <summary>
	/// In debug mode the chunk wakes its own spawnables, so it can be tested in a scene on its own.
	/// </summary>
	void Start()
	{
		if (m_isDebug)
		{
			Initialize();
		}
	}

	void OnDestroy()
	{
		m_onEndTriggerHitDelegate = null;
	}

	/// <summary>
	/// Fires on every player entry, so the callback has to cope with being called more than once.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		BasePlayerCharacter player = col.GetComponent<BasePlayerCharacter>();

		if (player != null && m_onEndTriggerHitDelegate != null)
		{
			m_onEndTriggerHitDelegate();
		}
	}

	#endregion

	#region Member Functions

	/// <summary>
	/// Distance from the chunk's pivot back to its left edge. With the pivot at x 10 and the left
	/// marker at x 4, this returns 6.
	/// </summary>
	public float GetLeftToCenter()
	{
		return transform.position.x - m_leftMost.transform.position.x;
	}

	public float GetRightToCenter()
	{
		return m_rightMost.transform.position.x - transform.position.x;
	}
	
	/// <summary>
	/// The vertical extents reuse the horizontal markers, so the right marker gives the top and the
	/// left marker gives the bottom.
	/// </summary>
	public float GetUpToCenter()
	{
		return m_rightMost.transform.position.y - transform.position.y;
	}
	
	public float GetDownToCenter()
	{
		return transform.position.y - m_leftMost.transform.position.y;
	}
	
	public float GetLength()
	{
		return m_rightMost.transform.position.x - m_leftMost.transform.position.x;
	}

	/// <summary>
	/// Midpoint of the two markers, independent of the pivot. With left at 4 and right at 20, this
	/// gives 8 + 4 = 12.
	/// </summary>
	public float GetCenterXPosition()
	{
		return ((m_rightMost.transform.position.x - m_leftMost.transform.position.x) / 2.0f) + m_leftMost.transform.position.x;
	}

	/// <summary>
	/// Only one callback is held, so a second call replaces the first instead of adding to it.
	/// </summary>
	public void SetEndTriggerHitCallback(System.Action del)
	{
		m_onEndTriggerHitDelegate = del;
	}

	/// <summary>
	/// Gets all the WaitForSignalSpawnable(s) in children and tells any that are in the
	/// active state to spawn.
	/// </summary>
	public void Initialize()
	{
		// The children are gathered once and cached. Spawnables added later are not seen by
		// Initialize, Reset or Disable.
		if (m_waitForSignalSpawnables == null)
		{
			m_waitForSignalSpawnables = gameObject.GetComponentsInChildren<WaitForSignalSpawnable>();
		}

		if (m_waitForSignalSpawnables != null)
		{
			foreach(WaitForSignalSpawnable waitForSignalSpawnable in m_waitForSignalSpawnables)
			{
				// Destroyed children stay in the cached array and are skipped here.
				if (waitForSignalSpawnable != null)
				{
					waitForSignalSpawnable.PlayerEnteredZone();
				}
			}
		}
	}

	/// <summary>
	/// Gets all the WaitForSignalSpawnable(s) in children and tells any that are in the
	/// active state to reset.
	/// </summary>
	public void Reset()
	{
		if (m_waitForSignalSpawnables == null)
		{
			m_waitForSignalSpawnables = gameObject.GetComponentsInChildren<WaitForSignalSpawnable>();
		}
		
		if (m_waitForSignalSpawnables != null)
		{
			foreach(WaitForSignalSpawnable waitForSignalSpawnable in m_waitForSignalSpawnables)
			{
				if (waitForSignalSpawnable != null)
				{
					waitForSignalSpawnable.Reset();
				}
			}
		}
	}

	/// <summary>
	/// Gets all the WaitForSignalSpawnable(s) in children and tells any that are in the
	/// active state to disable.
	/// </summary>
	public void Disable()
	{
		if (m_waitForSignalSpawnables == null)
		{
			m_waitForSignalSpawnables = gameObject.GetComponentsInChildren<WaitForSignalSpawnable>();
		}
		
		if (m_waitForSignalSpawnables != null)
		{
			foreach(WaitForSignalSpawnable waitForSignalSpawnable in m_waitForSignalSpawnables)
			{
				if (waitForSignalSpawnable != null)
				{
					waitForSignalSpawnable.PlayerExitedZone();
				}
			}
		}
	}

	#endregion
}
