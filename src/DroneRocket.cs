/*
 * A rocket first sinks straight down to a fixed height above ground found by a downward raycast on
 * layer 11, then slides left at kSpeed while FixedUpdate keeps it snapped to that height.
 * LowerToGround sets isOnGround, shows the trail and then starts a five second self-destruct. A
 * rocket with no ground below is destroyed at once. A freeze halts the descent and the slide but
 * not the timer.
 */
using UnityEngine;
using System.Collections;

public class DroneRocket : MonoBehaviour 
{
	private const float kSpeed = 7.0f;
	
	[SerializeField] private GameObject explosion = null;
	[SerializeField] private GameObject rocketTrail = null;
	
	private bool isOnGround;
	private bool isFrozen;
	/// <summary>
	/// The rocket rides 0.6 units above the ground hit point.
	/// </summary>
	private Vector3 distanceFromGround = new Vector3(0.0f, 0.6f, 0.0f);
	private int layerMask = 1 << 11; //layer MountainGround - Idx 11
	
	void Start() 
	{
		StartCoroutine("LowerToGround");
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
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
	
	
	IEnumerator LowerToGround()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity, layerMask))
        {
			Vector3 landPos = hit.point + distanceFromGround;
			
			// At 7 units per second, a rocket 3.5 units above its landing height sinks for about
			// half a second.
			while (transform.position.y > landPos.y)
			{
				if (!isFrozen)
				{
					transform.Translate(Vector3.down * kSpeed * Time.deltaTime);
				}
				yield return null;
			}
			
			isOnGround = true;
			rocketTrail.SetActive(true);
		}
		else
		{
			Debug.LogError("No ground beneath drone");
			Destroy(gameObject);
		}

		StartCoroutine("SelfDestructTimer");
	}
	
	IEnumerator SelfDestructTimer()
	{
		yield return new WaitForSeconds(5.0f);
		Destroy(gameObject);
	}
	
	void FixedUpdate()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity, layerMask))
        {
			if(isOnGround)
			{
				//Update this when we change MountainGround layer
				if(hit.transform.gameObject.layer == 11)
				{
					// Re-snapping every physics step makes the sliding rocket follow slopes in the
					// ground.
					transform.position = hit.point + distanceFromGround;
				}
				
				if (!isFrozen)
				{
					transform.Translate(Vector3.left * kSpeed * Time.deltaTime);	
				}
			}	
		}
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
