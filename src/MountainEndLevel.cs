using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MountainEndLevel : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		// Only the mountain runner reacts; he stops, and the run is cleared.
		JackMountain player = col.GetComponent<JackMountain>();
		if (player != null)
		{
			player.FinishLevel();
			BaseGameManager.Instance.GameOver(true);
		}
	}
}
