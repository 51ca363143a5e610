/*
 * Attaches an ice effect, cloned from the "FreezeEffect" resource, as an inactive child of this
 * object. It is shown when a freeze bomb starts and hidden when it stops. The prefab is loaded
 * into a static field that all instances share. m_localScale and m_localPostion place the child
 * and also size the editor gizmo.
 */
using UnityEngine;

public class FreezeEffect : MonoBehaviour
{
	public Vector3 m_localScale = Vector3.one;

	public Vector3 m_localPostion;

	private const string kFreezeEffectString = "FreezeEffect";

	private GameObject m_freezeEffect;

	private static GameObject m_freezeEffectPrefab;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		// The gizmo box is 3 by 4 by 3 times the effect scale and is drawn at the offset position.
		Gizmos.DrawWireCube(transform.position + m_localPostion, new Vector3(m_localScale.x * 3f, m_localScale.y * 4f, m_localScale.z * 3f));
	}

	private void Awake()
	{
		FreezeBombActivator.OnPowerFreezeObjects += Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop += Thaw;
		if (m_freezeEffectPrefab == null)
		{
			m_freezeEffectPrefab = Resources.Load(kFreezeEffectString) as GameObject;
		}
		// Each instance gets its own clone, made once in Awake, so Freeze and Thaw only toggle it.
		m_freezeEffect = Object.Instantiate(m_freezeEffectPrefab) as GameObject;
		m_freezeEffect.transform.localScale = m_localScale;
		m_freezeEffect.transform.parent = gameObject.transform;
		m_freezeEffect.transform.localPosition = m_localPostion;
		m_freezeEffect.SetActive(false);
	}

	private void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= Thaw;
		if (m_freezeEffectPrefab != null)
		{
			m_freezeEffectPrefab = null;
		}
	}

	private void Freeze(float duration)
	{
		m_freezeEffect.SetActive(true);
	}

	private void Thaw()
	{
		m_freezeEffect.SetActive(false);
	}
}
