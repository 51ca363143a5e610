/*
 * Trigger volume that hurts a JackMountain entering it by m_damage, default 1.
 */
using UnityEngine;

public class MountainDeadly : MonoBehaviour 
{
	[SerializeField] private int m_damage = 1;

	void OnTriggerEnter(Collider col)
	{
		var character = col.gameObject.GetComponent<JackMountain>();

		//if character, hurt him
		if(character != null)
		{
			character.Hurt(m_damage);
		}
	}
}
