/*
 * Moves a jungle enemy around a rectangle 1 unit wide and 8 units tall, one short iTween hop per
 * second. Its timer pauses while a freeze bomb is active. When it hurts the player, it rises to
 * height 16 and adds bite achievement progress. On respawn it stops any tween and restarts the
 * loop.
 */
using UnityEngine;
using System.Collections;

public class Mosquito : BaseJungleEnemy
{
	private const string kPositionKey = "position";

	private const string kBite10Ach = "aa_bite_10";

	private const string kBite20Ach = "aa_bite_20";

	private const string kBite30Ach = "aa_bite_30";

	private Vector3 m_initialPosition;

	private bool m_isFrozen;

	protected override void Awake()
	{
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
		base.Awake();
	}

	protected override void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
		base.OnDestroy();
	}

	protected override void Start()
	{
		base.Start();
		StartCoroutine(ZigZag());
	}

	/// <summary>
	/// The corners come from the position when the coroutine starts. From (x, y) it goes to (x+1,
	/// y-8), then (x, y-8), then (x+1, y), then back to (x, y), and each move takes 0.1 s.
	/// </summary>
	private IEnumerator ZigZag()
	{
		float y = transform.position.y;
		float x = transform.position.x;
		float lowY = y - 8f;
		float sideX = x + 1f;
		// One hashtable is reused for every move, and only its position entry is replaced each
		// time.
		Hashtable hash = iTween.Hash("time", 0.1f, "easetype", iTween.EaseType.linear);
		while (true)
		{
			yield return StartCoroutine(Wait(1f));
			hash[kPositionKey] = new Vector3(sideX, lowY, transform.position.z);
			iTween.MoveTo(gameObject, hash);
			yield return StartCoroutine(Wait(1f));
			hash[kPositionKey] = new Vector3(x, lowY, transform.position.z);
			iTween.MoveTo(gameObject, hash);
			yield return StartCoroutine(Wait(1f));
			hash[kPositionKey] = new Vector3(sideX, y, transform.position.z);
			iTween.MoveTo(gameObject, hash);
			yield return StartCoroutine(Wait(1f));
			hash[kPositionKey] = new Vector3(x, y, transform.position.z);
			iTween.MoveTo(gameObject, hash);
		}
	}

	/// <summary>
	/// Used instead of WaitForSeconds so that frozen frames add no time. With waitTime 1 and a 3 s
	/// freeze in the middle, the wait lasts about 4 s.
	/// </summary>
	private IEnumerator Wait(float waitTime)
	{
		float currentTime = 0f;
		while (currentTime < waitTime)
		{
			yield return null;
			if (!m_isFrozen)
			{
				currentTime += Time.deltaTime;
			}
		}
	}

	protected override void OnHurtPlayer(BasePlayerCharacter player)
	{
		base.OnHurtPlayer(player);
		// Ending the zigzag here keeps it from starting new moves back toward the rectangle during
		// the rise.
		StopAllCoroutines();
		Hashtable riseHash = iTween.Hash("time", 0.1f, "easetype", iTween.EaseType.linear);
		riseHash[kPositionKey] = new Vector3(transform.position.x, 16f, transform.position.z);
		iTween.MoveTo(gameObject, riseHash);
		if (audio != null)
		{
			audio.Stop();
		}
		if (AchievementProgressThisLevel.Instance != null)
		{
			// Each bite adds 1 to all three bite achievements at once.
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kBite10Ach, 1, 10);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kBite20Ach, 1, 20);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kBite30Ach, 1, 30);
		}
	}

	protected override void OnRespawn(Vector3 position)
	{
		base.OnRespawn(position);
		if (audio != null)
		{
			audio.Play();
		}
		// The tween is stopped before the zigzag restarts so the rise tween cannot keep moving it.
		// ZigZag then reads the respawn position as its new starting corner.
		iTween.Stop(gameObject);
		StopAllCoroutines();
		StartCoroutine(ZigZag());
	}

	private void FreezeObject(float duration)
	{
		m_isFrozen = true;
	}

	private void ThawOut()
	{
		m_isFrozen = false;
	}
}
