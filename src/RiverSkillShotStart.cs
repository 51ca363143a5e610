using UnityEngine;

/// <summary>
/// Start of a skill shot: the river hero stops swimming forward and wades, and the game manager is
/// told.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class RiverSkillShotStart : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		RiverCharacter player = col.GetComponent<RiverCharacter>();
		if (player != null)
		{
			player.EnteredSkillShot();

			if (BaseGameManager.Instance != null)
			{
				BaseGameManager.Instance.PlayerEnteredSkillShot();
			}
		}
	}
}
