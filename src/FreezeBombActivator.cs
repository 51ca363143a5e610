/*
 * Runs a five-second freeze: Activate raises OnPowerFreezeObjects with the duration, starts the
 * wait coroutine and updates three achievements; after the wait, OnPowerFreezeObjectsStop fires,
 * the optional end clip plays and the object destroys itself, which frees the base's active slot
 * for this type.
 */
using UnityEngine;
using System.Collections;

public class FreezeBombActivator : BasePowerUpActivator
{
    public delegate void PowerFreezeObjects(float duration);
    /// <summary>
    /// Static, so listeners subscribe once on the type rather than on each activator instance.
    /// </summary>
    public static event PowerFreezeObjects OnPowerFreezeObjects;

    public delegate void PowerFreezeObjectsStop();
    public static event PowerFreezeObjectsStop OnPowerFreezeObjectsStop;

    /// <summary>
    /// Achievement IDs passed to AchievementManager, each paired below with its own count.
    /// </summary>
    private const string kFreeze20Ach = "aa_freeze_20";
    private const string kFreeze50Ach = "aa_freeze_50";
    private const string kFreeze75Ach = "aa_freeze_75";

    /// <summary>
    /// The duration of the freeze power
    /// </summary>
    public const float kPowerFreezeTime = 5;

    /// <summary>
    /// Optional clip played at the world origin when the freeze ends, separate from the base start
    /// clip.
    /// </summary>
    [SerializeField]
    private AudioClip m_endAudioClip;

    protected override void Activate()
    {
        base.Activate();
        
        //  Notify powerup has been activated
        if (OnPowerFreezeObjects != null)
        {
            OnPowerFreezeObjects (kPowerFreezeTime);
        }

        StartCoroutine (FreezeDuration ());

        //  Achievement
        AchievementManager.Instance.UpdateAchievement(kFreeze20Ach, 1, 20);
        // Every activation updates all three IDs, passing 1 and that ID's count of 20, 50 or 75.
        AchievementManager.Instance.UpdateAchievement(kFreeze50Ach, 1, 50);
        AchievementManager.Instance.UpdateAchievement(kFreeze75Ach, 1, 75);
    }

    /// <summary>
    /// Waits out the duration of power freeze
    /// </summary>
    /// <returns>The duration.</returns>
    private IEnumerator FreezeDuration()
    {
        yield return new WaitForSeconds(kPowerFreezeTime);

        //  Notify powerup has run out
        if (OnPowerFreezeObjectsStop != null)
        {
            OnPowerFreezeObjectsStop();
        }

        if (m_endAudioClip != null)
        {
            AudioSource.PlayClipAtPoint(m_endAudioClip, Vector3.zero);
        }

        Destroy (gameObject);
    }
}
