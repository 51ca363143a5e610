using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The river hero's punch. After a wind-up of StartUpTime it reaches in front of the attacker for
/// AttackTime and hurts every RiverEnemyAttackable within reach, then calls the done callback.
/// </summary>
public class Attack : MonoBehaviour
{
    [SerializeField]
    private float m_startUpTime = 0.1f;

    [SerializeField]
    private float m_attackTime = 0.3f;

    /// <summary>
    /// Centre of the punch relative to the attacker: in front of him, as he swims to the right.
    /// </summary>
    [SerializeField]
    private Vector3 m_reachOffset = new Vector3(1.0f, 0.0f, 0.0f);

    /// <summary>
    /// Enemies whose position is within this distance of the punch centre (x and y only, depth is
    /// ignored) are hit.
    /// </summary>
    [SerializeField]
    private float m_reachRadius = 1.0f;

    private Transform m_attackerTransform;
    private Action m_onAttackDone;

    private bool m_isAttacking;
    private bool m_isHitting;

    public float StartUpTime
    {
        get { return m_startUpTime; }
    }

    public float AttackTime
    {
        get { return m_attackTime; }
    }

    private void OnDestroy()
    {
        m_onAttackDone = null;
    }

    public void SetAttackerTransform(Transform attacker)
    {
        m_attackerTransform = attacker;
    }

    public void SetAttackDoneCallback(Action attackDone)
    {
        m_onAttackDone = attackDone;
    }

    /// <summary>
    /// Starts a punch. Returns false, and does nothing, while a punch is still under way or when
    /// there is no attacker.
    /// </summary>
    public bool AttackStart()
    {
        if (m_isAttacking || m_attackerTransform == null)
        {
            return false;
        }

        StartCoroutine(Attacking());
        return true;
    }

    private IEnumerator Attacking()
    {
        m_isAttacking = true;

        // Same timings as the attacker's own wind-up and lunge, so the hits line up with his move.
        yield return new WaitForSeconds(m_startUpTime);

        m_isHitting = true;
        yield return new WaitForSeconds(m_attackTime);
        m_isHitting = false;

        m_isAttacking = false;

        if (m_onAttackDone != null)
        {
            m_onAttackDone();
        }
    }

    private void Update()
    {
        if (m_attackerTransform == null)
        {
            return;
        }

        // The punch follows the attacker.
        transform.position = m_attackerTransform.position + m_reachOffset;

        if (m_isHitting)
        {
            HurtEnemiesInReach();
        }
    }

    private void HurtEnemiesInReach()
    {
        Vector3 centre = transform.position;
        float reachSquared = m_reachRadius * m_reachRadius;

        UnityEngine.Object[] enemies = FindObjectsOfType(typeof(RiverEnemyAttackable));
        foreach (UnityEngine.Object enemyObject in enemies)
        {
            RiverEnemyAttackable enemy = enemyObject as RiverEnemyAttackable;

            // Hurt disables the enemy's collider, so a dying enemy is not hit a second time.
            if (enemy == null || !enemy.gameObject.activeInHierarchy ||
                enemy.collider == null || !enemy.collider.enabled)
            {
                continue;
            }

            Vector3 offset = enemy.transform.position - centre;
            if (offset.x * offset.x + offset.y * offset.y <= reachSquared)
            {
                enemy.Hurt();
            }
        }
    }
}
