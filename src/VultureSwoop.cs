using System.Collections;
using UnityEngine;

public class VultureSwoop : MonoBehaviour
{
    private const string kIdleAnim = "Idle";
    private const string kSwoopAnim = "Swoop";
    private const string kSwoopIdleAnim = "Swoop_Idle";

    // Inspector references
    [SerializeField] private EventTrigger m_playerTrigger;

    // Internal data
    private float PlayerStartX;
    private float PlayerEndX;
    private float Speed;
    private float TimeLeft;
    private float AnimLength;
    private float Remainder;
    private int LoopCount;
    private bool isFrozen;

	private void Awake()
	{
        FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;

        if (m_playerTrigger != null)
        {
            m_playerTrigger.AddCallback(PlayerEntered);
        }
        else
        {
            Debug.LogError("Swoop vulture is missing its player EventTrigger.");
        }
	}

    private void OnDestroy()
    {
        FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
    }

    // Use this for initialization
    private void Start()
    {
        AnimLength = gameObject.animation[kSwoopIdleAnim].length;
    }

    private void PlayerEntered(GameObject playerObj)
    {
        // Dont move while frozen
        if (isFrozen) { return; }

        if (playerObj != null)
        {
            StartCoroutine(Swoop(playerObj));
        }
    }

    private IEnumerator Swoop(GameObject other)
    {
        PlayerStartX = other.transform.position.x;

        yield return new WaitForSeconds(0.1f);

        PlayerEndX = other.transform.position.x;

        // Player x speed estimated from 0.1s of travel, hence the factor of 10.
        Speed = ((PlayerEndX - PlayerStartX)) * 10;
        // Seconds until the player reaches the vulture's x, minus one second of lead time; a
        // player standing still gives no speed, and the swoop starts at once.
        TimeLeft = Speed != 0 ? (gameObject.transform.position.x - PlayerEndX) / Speed : 0;
        TimeLeft = TimeLeft - 1;

        // Whole Swoop_Idle loops that fit in the wait; the leftover fraction is spent waiting
        // first so the last loop ends on time.
        LoopCount = (int)(TimeLeft / AnimLength);
        Remainder = TimeLeft - (LoopCount * AnimLength);

        yield return new WaitForSeconds(Remainder);

        // Play Sound Effect
        if (audio != null)
            audio.Play();

        // Loop Idle animation until vulture is behind player
        animation.Play(kSwoopIdleAnim);
        // Starts at 1 because Play above already runs one loop.
        for (int i = 1; i < LoopCount; i++)
            animation.PlayQueued(kSwoopIdleAnim);

        // Play Swoop animation
        animation.PlayQueued(kSwoopAnim);

        // Play Idle animation
        animation.PlayQueued(kIdleAnim);
    }

	private void FreezeObject(float duration)
	{
        isFrozen = true;
        // Cancels any pending swoop so the vulture holds still while frozen.
        StopAllCoroutines();
	}


    private void ThawOut()
    {
        isFrozen = false;
        animation.Play(kIdleAnim);
    }
}
