/*
 * Plays a fly-in by starting the assigned audio source and the "Enter" animation, then yields
 * once. A player respawn stops that audio; either step is skipped when no source is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Helicopter : MonoBehaviour
{
	[SerializeField] private AudioSource m_audioSource = null; 


	private void Awake()
	{
		BaseGameManager.OnRespawn += PlayerRespawned; 
	}
	
	private void OnDestroy()
	{
		BaseGameManager.OnRespawn -= PlayerRespawned; 
	}


	private void PlayerRespawned(Vector3 pos)
	{
		if(m_audioSource != null)
		{
			m_audioSource.Stop(); 
		}
	}

	public IEnumerator FlyIn()
	{	
		if(m_audioSource != null)
		{
			m_audioSource.Play(); 
		}
		
		animation.Play("Enter");

		yield return null;
	}
	
}
