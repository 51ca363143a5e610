using UnityEngine;

public class MountainStun : MonoBehaviour 
{
	/// <summary>
	/// A rock or branch in the way: any trigger contact knocks the runner back and slows him for a
	/// moment.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		var character = col.gameObject.GetComponent<JackMountain>();

		//if character, stun him
		if(character != null)
		{
			character.Stun();
		}
	}
}
