using UnityEngine;

/// <summary>
/// Coral the river hero can't swim through: while he is inside it he drifts no further and can
/// only steer up.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class RiverCoral : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.TouchCoralEnter();
		}
	}

	void OnTriggerExit(Collider col)
	{
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.TouchCoralExit();
		}
	}
}
