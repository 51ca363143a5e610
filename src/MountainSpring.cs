using UnityEngine;

public class MountainSpring : MonoBehaviour 
{
	/// <summary>
	/// A spring board: any trigger contact bounces the runner up; from the ground the bounce still
	/// leaves him both jumps.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		var character = col.gameObject.GetComponent<JackMountain>();

		//if character, bounce him
		if(character != null)
		{
			character.SpringBounce();
		}
	}
}
