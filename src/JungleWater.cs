/*
 * Spawns a splash 2 units below any JungleCharacter that enters this trigger. It deals no damage,
 * and nothing happens when no splash prefab is assigned.
 */
using UnityEngine;

public class JungleWater : MonoBehaviour
{
    [SerializeField]
    private GameObject m_splashPrefab;

    private void OnTriggerEnter(Collider col)
    {
        JungleCharacter jungleCharacter = col.GetComponent<JungleCharacter>();
        if (jungleCharacter != null && m_splashPrefab != null)
        {
            Vector3 splashPosition = col.transform.position;
            splashPosition.y -= 2f;
            Instantiate(m_splashPrefab, splashPosition, Quaternion.identity);
        }
    }
}
