/*
 * Lets a river enemy be killed. Hurt runs the registered death callbacks, disables the collider,
 * reports the kill to BaseGameManager and starts a two-second tumble. The tumble falls, drifts
 * sideways and spins, then deactivates the object. Reset restores the saved rotation and
 * re-enables the collider. Zone entry and exit do nothing.
 */
using UnityEngine;
using System;
using System.Collections;

public class RiverEnemyAttackable : WaitForSignalSpawnable
{
	private const float kDeathTime = 2f;

	private Action m_onDeath;

	private Quaternion m_initRotation;

	protected override void Awake()
	{
		base.Awake();
		m_initRotation = transform.rotation;
	}

	private void OnDestroy()
	{
		m_onDeath = null;
	}

	public void AddDeathDelegate(Action deathDelegate)
	{
		m_onDeath += deathDelegate;
	}

	public void Hurt()
	{
		if (m_onDeath != null)
		{
			m_onDeath();
		}
		if (collider != null)
		{
			collider.enabled = false;
		}
		if (BaseGameManager.Instance != null)
		{
			BaseGameManager.Instance.KilledEnemy();
		}
		StartCoroutine(Die());
	}

	private IEnumerator Die()
	{
		// Starts above zero so elapsed / (elapsed * elapsed) never divides by zero; the sideways
		// push is 1/elapsed, falling off as fall speed grows.
		float elapsed = 0.01f;
		float startTime = Time.time;
		while (elapsed < kDeathTime)
		{
			yield return null;
			// Fall speed is 20 times the elapsed seconds, so after 1 s the enemy sinks 20 units
			// per second. It also spins 400 degrees per second about z.
			gameObject.transform.position += new Vector3(elapsed / (elapsed * elapsed), -elapsed * 20f, 0f) * Time.deltaTime;
			gameObject.transform.Rotate(0f, 0f, -400f * Time.deltaTime);
			elapsed = Time.time - startTime;
		}
		gameObject.SetActive(false);
	}

	public override void Reset()
	{
		base.Reset();
		transform.rotation = m_initRotation;
		collider.enabled = true;
	}

	public override void PlayerExitedZone()
	{
	}

	public override void PlayerEnteredZone()
	{
	}
}
