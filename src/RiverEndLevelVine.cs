/*
 * Ends the level when an object carrying a RiverCharacter component enters this trigger box, by
 * calling HitEndLevelVine on it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class RiverEndLevelVine : MonoBehaviour
{
	public RiverEndLevelVine()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.HitEndLevelVine();
		}
	}
}
