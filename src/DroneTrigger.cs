/*
 * Spawns a drone from Resources when a layer 10 collider enters, giving it that object's
 * JackMountain, unless a freeze is in progress. It ends the freeze with its own timer of the given
 * duration, and each entry while unfrozen creates another drone.
 */
using UnityEngine;
using System.Collections;

public class DroneTrigger : MonoBehaviour 
{	
	private GameObject dronePrefab;
	private GameObject drone;
	private bool isFrozen;
	
	void Awake()
	{
		dronePrefab = Resources.Load("MOUNTAIN/Drone") as GameObject;	
	}
	
	void OnEnable()
	{
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
	}
	
	void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.layer == 10 && !isFrozen) //Will need to change if new layer gets added
		{
			drone = Instantiate(dronePrefab) as GameObject;
			drone.GetComponent<Drone>().jack = col.gameObject.GetComponent<JackMountain>();
		}
	}
	
	private void FreezeObject(float duration)
	{
		isFrozen = true;
		StartCoroutine(ThawOut(duration));
	}
	
	IEnumerator ThawOut(float duration)
	{
		yield return new WaitForSeconds(duration);
		isFrozen = false;
	}
}
