/*
 * Drives a river piranha that starts moving when the player enters its zone. After m_initialDelay
 * it loops: it charges 15 units toward -x, then returns to its start x. Each leg's tween uses its
 * oncomplete callback to queue the opposite leg, with a pause of 2 s before charging and 0.5 s
 * before returning. A chomping coroutine swaps the mouth materials every 0.2 s. Death, reported
 * through RiverEnemyAttackable, halts movement and adds achievement progress.
 */
using System.Collections;
using UnityEngine;

public class Piranha : WaitForSignalSpawnable
{
	private const float kDelayBeforeForward = 2f;

	private const float kDelayBeforeBackward = 0.5f;

	private const float kAttackDistance = -15f;

	private const string kMoveAxisKey = "x";

	private const string kTweenCallbackKey = "oncomplete";

	private const string kEaseTypeKey = "easeType";

	private const string kMoveBackFunctionName = "MoveBack";

	private const string kMoveForwardFunctionName = "MoveForward";

	private const string kPunch5Ach = "aa_fish_5";

	private const string kPunch25Ach = "aa_fish_25";

	private const string kPunch50Ach = "aa_fish_50";

	[SerializeField]
	private Material m_mouthClose;

	[SerializeField]
	private Material m_mouthOpen;

	[SerializeField]
	private Renderer m_piranhaRenderer;

	[SerializeField]
	private float m_initialDelay;

	private float m_initialXPos;

	private bool m_isAlive;

	/// <summary>
	/// Every piranha shares this table. Axis, callback and easing are rewritten before each MoveTo,
	/// while speed 8 is set once.
	/// </summary>
	private static Hashtable sTweenArgs;

	private bool m_isChomping = true;

	protected override void Awake()
	{
		base.Awake();
		if (sTweenArgs == null)
		{
			sTweenArgs = new Hashtable(3);
			sTweenArgs["speed"] = 8f;
		}
		RiverEnemyAttackable attackable = GetComponent<RiverEnemyAttackable>();
		if (attackable != null)
		{
			// Death arrives only through this delegate, so without the component m_isAlive stays
			// true.
			attackable.AddDeathDelegate(OnDeath);
		}
		m_isAlive = true;
	}

	protected override void Start()
	{
		base.Start();
		m_initialXPos = transform.position.x;
	}

	public override void PlayerEnteredZone()
	{
		// Entering again clears the chomp loop, the pending forward invoke and the tween, so only
		// one cycle runs.
		StopAllCoroutines();
		CancelInvoke(kMoveForwardFunctionName);
		iTween.Stop(gameObject);
		Invoke(kMoveForwardFunctionName, m_initialDelay);
		StartCoroutine(Chomping());
	}

	public override void Reset()
	{
		base.Reset();
		// Restoring m_isAlive lets MoveTo start moves again after a reset.
		m_isAlive = true;
	}

	private void OnDeath()
	{
		m_isAlive = false;
		StopAllCoroutines();
		iTween.Stop(gameObject);
		if (AchievementProgressThisLevel.Instance != null)
		{
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kPunch5Ach, 1, 5);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kPunch25Ach, 1, 25);
			AchievementProgressThisLevel.Instance.AddAchievementProgress(kPunch50Ach, 1, 50);
		}
	}

	private IEnumerator Chomping()
	{
		if (m_mouthOpen != null && m_mouthClose != null && m_piranhaRenderer != null)
		{
			while (m_isChomping)
			{
				m_piranhaRenderer.material = m_mouthOpen;
				yield return new WaitForSeconds(0.2f);
				m_piranhaRenderer.material = m_mouthClose;
				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	private void MoveForward()
	{
		// Example: with a start x of 100, the charge goes to x 85, and MoveBack later returns it
		// to 100.
		StartCoroutine(MoveTo(kDelayBeforeForward, m_initialXPos + kAttackDistance, kMoveBackFunctionName, iTween.EaseType.easeInCirc));
	}

	private void MoveBack()
	{
		StartCoroutine(MoveTo(kDelayBeforeBackward, m_initialXPos, kMoveForwardFunctionName, iTween.EaseType.easeOutCirc));
	}

	private IEnumerator MoveTo(float delay, float xPos, string callback, iTween.EaseType easing)
	{
		yield return new WaitForSeconds(delay);
		// A fish that died during the delay skips the move. No callback is set, so the cycle ends.
		if (m_isAlive)
		{
			iTween.Stop(gameObject);
			sTweenArgs[kMoveAxisKey] = xPos;
			sTweenArgs[kTweenCallbackKey] = callback;
			sTweenArgs[kEaseTypeKey] = easing;
			iTween.MoveTo(gameObject, sTweenArgs);
		}
	}

	public void SetInitialDelay(float delay)
	{
		m_initialDelay = delay;
	}
}
