using UnityEngine;

/// <summary>
/// End of a skill shot: the river hero swims on, and from here his breath no longer runs down.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class RiverSkillShotEnd : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.SkillShotComplete();
		}
	}
}
