/*
 * Keeps a hippo under the character's x and z at a separately tracked height, hippoY. It rises 3
 * units over one second and bounces the character when the character enters its trigger. After the
 * level completes it sinks 3 units over one second and is destroyed. A respawn event destroys it
 * at once.
 */
using UnityEngine;
using System.Collections;

public class HippoJungle : MonoBehaviour
{
	[SerializeField]
	private Animation hippoAnimation;
	GameObject characterObject;
	float hippoY;
	JungleCharacter characterScript;
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject == characterObject)
		{
			StartCoroutine(HippoBounce());
		}
	}

	void Awake()
	{
		// The start height is 3 below the placed height, so the rise brings it back; placed at y
		// 5, hippoY starts at 2 and rises to 5. Each rise adds 3 to whatever hippoY is when it
		// begins.
		hippoY = transform.position.y - 3;
		StartCoroutine(HippoAscend());
	}
	
	void OnEnable()
	{
		BaseGameManager.OnRespawn += OnRespawn;
		BaseGameManager.OnLevelCompleted += OnLevelEnd;
	}
	
	void OnDisable()
	{
		BaseGameManager.OnRespawn -= OnRespawn;
		BaseGameManager.OnLevelCompleted -= OnLevelEnd;
	}
	
	void Update()
	{
		// The position follows hippoY only here. Until HippoSpawn sets the character, the rise
		// started in Awake changes the value but does not move the object.
		if(characterScript != null)
		{
			transform.position = new Vector3(characterObject.transform.position.x, hippoY, characterObject.transform.position.z);
		}
	}
	
	public void HippoSpawn(JungleCharacter jack)
	{
		characterScript = jack;
		characterObject = jack.gameObject;
		transform.position = new Vector3(characterObject.transform.position.x, hippoY, characterObject.transform.position.z);
		StartCoroutine(HippoAscend());
	}
	
	IEnumerator HippoBounce()
	{
		characterScript.HippoBounce();
		hippoAnimation.Play("bounce");
		// Waits for the length of the bounce clip before going back to swimming.
		yield return new WaitForSeconds(hippoAnimation["bounce"].length);
		hippoAnimation.Play("swim");
	}
	
	IEnumerator HippoSink()
	{
		float startTime = Time.time;
		float start = hippoY;
		float target = start - 3;
		// Lerps across exactly one second, with the lerp factor going from 0 to 1.
		while(Time.time <= startTime+1)
		{
			hippoY = Mathf.Lerp(start, target, Time.time-startTime);
			yield return null;
		}
	}
	
	IEnumerator HippoAscend()
	{
		float startTime = Time.time;
		float start = hippoY;
		float target = start + 3;
		while(Time.time <= startTime+1)
		{
			hippoY = Mathf.Lerp(start, target, Time.time-startTime);
			yield return null;
		}
	}

	void OnLevelEnd()
	{
		StartCoroutine(HippoDismiss());
	}
	
	void OnRespawn(Vector3 pos)
	{
		Destroy(gameObject);
	}
	
	public IEnumerator HippoDismiss()
	{
		// The sink runs alongside, and the 1-second wait matches its length, so the hippo is
		// destroyed once it has gone down.
		StartCoroutine(HippoSink());
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
}
