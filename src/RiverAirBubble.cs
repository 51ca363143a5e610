using UnityEngine;

/// <summary>
/// A pocket of air: the river hero who swims into it gets m_airAmount seconds of breath back.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class RiverAirBubble : MonoBehaviour
{
	[SerializeField] private float m_airAmount = 10f;

	void OnTriggerEnter(Collider col)
	{
		// Only the river hero reacts; GotAir caps the breath at RiverGameManager.kMaxBreath.
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.GotAir(m_airAmount);
		}
	}
}
