/*
 * Makes a gator lunge at the player once, when its event trigger senses the player. It plays its
 * sound, stops its animation, switches to the swim animation, and tweens toward the position the
 * player had at that moment. A freeze power only blocks the lunge if it is active when the lunge
 * fires. Reset allows the gator to attack again.
 */
using UnityEngine;
using System.Collections;

public class RiverGator : WaitForSignalSpawnable
{
    private const string kPositionKey = "position";
    private const string kSwimAnimName = "gator_swim_2";

    /// <summary>
    /// This tween table is static, so every gator shares it. AttackTarget writes the target
    /// position into it just before each move.
    /// </summary>
    private static Hashtable sTweenArgs = iTween.Hash("speed", kAttackSpeed,
        "easetype", iTween.EaseType.easeInBack);
    
    private const float kAttackStartUp = 0f;
    private const float kAttackSpeed = 13f;

    [SerializeField]
    private EventTrigger m_eventTrigger;

    [SerializeField]
    private Animation m_animation;

    private bool m_hasAttacked = false;
    private bool m_isFrozen = false;

    protected override void Awake()
    {
        base.Awake();
        m_eventTrigger.AddCallback(PlayerSensed);
    }

    private void OnEnable()
    {
        FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
    }

    private void OnDisable()
    {
        FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
    }
    
    private void PlayerSensed(GameObject playerObj)
    {
        if(m_hasAttacked)
            return;

        // Once m_hasAttacked is set, later senses are ignored until Reset.
        StartCoroutine(AttackTarget(playerObj));
    }

    private IEnumerator AttackTarget(GameObject playerObj)
    {
        // Play gator mouth clip.
        if (audio != null)
        {
            audio.Play();
        }

        if (m_animation != null)
        {
            m_animation.Stop();
        }

        yield return new WaitForSeconds(kAttackStartUp);

        if (m_animation != null)
        {
            m_animation.CrossFade(kSwimAnimName);
        }
        // The target is a snapshot of where the player is at this moment, so the gator does not
        // follow the player as it moves.
        sTweenArgs[kPositionKey] = playerObj.transform.position;
        // When the gator is frozen at this point, it does not move, yet it is still marked as
        // having attacked, so it will not lunge again until Reset.
        if (m_isFrozen == false)
        {
            iTween.MoveTo(gameObject, sTweenArgs);
        }

        m_hasAttacked = true;
    }

    // Dont need since we wait for the trigger
    public override void PlayerEnteredZone()
    {
    }

    public override void Reset()
    {
        base.Reset();
        m_hasAttacked = false;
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
