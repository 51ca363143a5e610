/*
 * Trigger that reports a blade hit to any JungleCharacter entering it; other colliders are
 * ignored.
 */
using UnityEngine;

public class JungleHeliDeadliness : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        JungleCharacter jungleCharacter = col.GetComponent<JungleCharacter>();
        if (jungleCharacter != null)
        {
            jungleCharacter.HitByHelicopterBlades();
        }
    }
}
