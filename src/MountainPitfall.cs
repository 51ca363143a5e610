using UnityEngine;

public class MountainPitfall : MonoBehaviour 
{
	/// <summary>
	/// The bottom of a gap: a runner who falls in loses all his health and dies.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		var character = col.gameObject.GetComponent<JackMountain>();

		//if character, he fell in
		if(character != null)
		{
			character.Pitfall();
		}
	}
}
