/*
 * Spawns copies of a prefab at this object's position and rotation on a repeating timer, skipping
 * spawns while a freeze power-up is active. Freezing only sets a flag from static events, so the
 * timer keeps running and spawning resumes on the next tick after thawing.
 */
using UnityEngine;

public class GameObjectEmitter : MonoBehaviour
{
	private const string kSpawnMethodName = "SpawnObject";
	
	[SerializeField] private GameObject m_objectToSpawn; // prefab
	public float m_emitRate = 1.5f;
	public float m_initOffset; // in seconds, how long you'll wait before the thing starts dripping

	private bool m_isFrozen = false;

	private void Awake()
	{
		FreezeBombActivator.OnPowerFreezeObjects += Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop += Thaw;
	}
	
	private void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= Thaw;
	}
	
	
	private void Start()
	{
		// Uses the method's name because InvokeRepeating looks it up by string; with the defaults
		// the first spawn is at 0 seconds, then every 1.5 seconds.
		InvokeRepeating(kSpawnMethodName, m_initOffset, m_emitRate);
	}
	
	private void SpawnObject()
	{
		if(m_isFrozen == false)
		{
			Instantiate(m_objectToSpawn, transform.position, transform.rotation);
		}
	}
	
	private void Freeze(float duration)
	{		
		m_isFrozen = true;
	}
	
	private void Thaw()
	{
		m_isFrozen = false;
	}
}
