using UnityEngine;
using System.Collections;

/// <summary>
/// Base game object spawner class. Spawns a prefab on an instance from a pool. 
/// </summary>
public abstract class BaseGameObjectSpawner : MonoBehaviour
{

	System.Action<GameObject> m_onSpawnSuccess = null;	// optional method to call after a successful spawn
	GameObject m_spawnedGO = null;						// what Awake spawned, handed to a delegate set later
										            
	// Static members

	private static Hashtable sPrefabCacheHashTable = null;	// cached game objects

	/// <summary>
	/// Draws some editor stuff for quick visual reference
	/// </summary>
	protected abstract void OnDrawGizmos();
	
	/// <summary>
	/// Derived classes must instantiate this with the prefab string that they need to use from the resources folder
	/// </summary>
	protected abstract string GetPrefabString();

	/// <summary>
	/// Creates the prefab cache if needed and spawns the game object.
	/// </summary>
	void Awake()
	{
		if(sPrefabCacheHashTable == null)
		{
			sPrefabCacheHashTable = new Hashtable();
		}
		
		// Loads a GameObject from Resources and places it into an instantiated Entity through the AcquireOrInstantiate method.		
		SpawnGameObject();
	}

	void Start()
	{
		// The cache is cleared in Start once Awake has run for every spawner, so it only saves
		// repeated Resources.Load calls for spawners loading during the same scene setup.
		if(sPrefabCacheHashTable.Count > 0)
		{
			sPrefabCacheHashTable.Clear();
		}
		
		// Only used for initialization so we don't need this object anymore, letting level handle life of entity.
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		m_onSpawnSuccess = null;
	}
	
	/// <summary>
	/// Spawns the game object in the position of the gameObjectSpawner
	/// </summary>
	protected virtual void SpawnGameObject()
	{
		string prefabString = GetPrefabString();

		if( !sPrefabCacheHashTable.ContainsKey( prefabString ) )
		{
			// A missing prefab is also cached, as null, so ContainsKey stays true and the load is
			// not retried.
			sPrefabCacheHashTable[prefabString] = Resources.Load(prefabString) as GameObject;
		}

		GameObject prefabGameObject = sPrefabCacheHashTable[prefabString] as GameObject;

		if(prefabGameObject != null)
		{
			GameObject spawnedGO = Instantiate(prefabGameObject, transform.position, transform.rotation) as GameObject;		
			m_spawnedGO = spawnedGO;

			// Derived classes get the spawned object before it is reparented and before the
			// success callback runs.
			DoneSpawning(spawnedGO);

			// The spawned object takes the spawner's parent so it outlives this spawner, which
			// destroys itself in Start.
			spawnedGO.transform.parent = transform.parent;
			
			if(m_onSpawnSuccess != null)
			{
				m_onSpawnSuccess(spawnedGO);
			}
		}
		else
		{
			Debug.LogError("Missing spawned gameObject " + GetPrefabString() + " on Resource folder.");
		}
	}

	protected virtual void DoneSpawning(GameObject spawned)
	{
	}

	/// <summary>
	/// A call method from the parent level manager class that is called when the level manager creates
	/// this class. Awake has spawned by then, so the delegate gets that object at once.
	/// </summary>
	public void SetSpawnSuccessDelegate(System.Action<GameObject> del)
	{
		m_onSpawnSuccess = del;
		if(m_spawnedGO != null && del != null)
		{
			del(m_spawnedGO);
		}
	}
}
