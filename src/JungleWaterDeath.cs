/*
 * Water trigger that drowns any JungleCharacter entering it. The damage is read once in Start from
 * the jungle game manager, or set to 6 when the current manager is not a JungleGameManager.
 */
using UnityEngine;

public class JungleWaterDeath : MonoBehaviour
{
    private int m_waterDamage;

    private void Start()
    {
        JungleGameManager gameManager = BaseGameManager.Instance as JungleGameManager;
        if (gameManager != null)
        {
            m_waterDamage = gameManager.WaterDamage;
        }
        else
        {
            m_waterDamage = 6;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        JungleCharacter jungleCharacter = col.GetComponent<JungleCharacter>();
        if (jungleCharacter != null)
        {
            jungleCharacter.Drown(m_waterDamage);
        }
    }
}
