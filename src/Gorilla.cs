/*
 * Shuttles the enemy 8 units right and back using iTween. Each tween's oncomplete names the other
 * move method, so the two legs alternate without end. Each leg mirrors the x scale, crossfades to
 * idle, and after the 1-second delay the onstart callback switches to the swing animation. Hurting
 * the player stops the tween and plays the climb animation. Respawn resets the scale and starts
 * the cycle again from the base position.
 */
using UnityEngine;
using System.Collections;

public class Gorilla : BaseJungleEnemy 
{
	[SerializeField]
	private Animation m_animation;

	private const string kPositionKey = "position";
	private const string kOnCompleteKey = "oncomplete";

	private const string kMoveToFunc = "GorillaMoveTo";
	private const string kMoveFromFunc = "GorillaMoveFrom";

	private const string kSwingAnimName = "GorillaSwing";
	private const string kClimbAnimName = "GorillaClimb";
	private const string kIdleAnimName = "GorillaIdle";

	private Vector3 m_initLocalScale;

	private Vector3 m_turnLook = new Vector3(-1, 1, 1);
	/// <summary>
	/// One shared table is reused for every leg; only position and oncomplete are overwritten, and
	/// the "onstart" and "oncomplete" callbacks are called on this object by method name.
	/// </summary>
	private Hashtable m_tweenParams = iTween.Hash("time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic,
	                                             "delay", 1.0f, "onstart", "StartMoveAnim");

	protected override void Awake()
	{
		base.Awake();

		if (m_animation == null)
		{
			Debug.Log("Gorilla missing reference to animation.");
		}

		m_initLocalScale = transform.localScale;
	}

	protected override void Start()
	{
		base.Start();
		GorillaMoveTo();
	}

	private void GorillaMoveTo()
	{
		m_animation.CrossFade(kIdleAnimName, 0.3f);
		// Multiplying x by -1 mirrors the model, so two legs return it to the start; for example,
		// (2,1,1) becomes (-2,1,1) and then (2,1,1).
		transform.localScale = Vector3.Scale(transform.localScale, m_turnLook);
		// The target is relative to the current position. On respawn, base.OnRespawn first moves
		// the gorilla back to its recorded start so the track does not drift.
		m_tweenParams[kPositionKey] = new Vector3(transform.position.x + 8, transform.position.y, transform.position.z);
		m_tweenParams[kOnCompleteKey] = kMoveFromFunc;
		iTween.MoveTo(gameObject, m_tweenParams);
	}

	private void GorillaMoveFrom()
	{
		m_animation.CrossFade(kIdleAnimName, 0.3f);
		transform.localScale = Vector3.Scale(transform.localScale, m_turnLook);
		m_tweenParams[kPositionKey] = new Vector3(transform.position.x - 8, transform.position.y, transform.position.z);
		m_tweenParams[kOnCompleteKey] = kMoveToFunc;
		iTween.MoveTo(gameObject, m_tweenParams);
	}

	private void StartMoveAnim()
	{
		if (m_animation != null)
		{
			m_animation.CrossFade(kSwingAnimName, 0.3f);
		}
	}

	protected override void OnHurtPlayer(BasePlayerCharacter player)
	{
		base.OnHurtPlayer(player);
		iTween.Stop(gameObject);

		if (m_animation != null)
		{
			m_animation.Play(kClimbAnimName);
		}
	}

	protected override void OnRespawn (Vector3 pos)
	{
		base.OnRespawn (pos);

		iTween.Stop(gameObject);
		// A tween stopped partway through a cycle can leave the model mirrored, so the scale
		// recorded in Awake is restored.
		transform.localScale = m_initLocalScale;

		if (m_animation != null)
		{
			m_animation.Play(kSwingAnimName);
		}

		GorillaMoveTo();
	}
}
