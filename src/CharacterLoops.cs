using UnityEngine;

/// <summary>
/// Starts the run loop at an offset so this character's frame lines up with the gameplay animation.
/// </summary>
public class CharacterLoops : MonoBehaviour
{
	//variable set to correct start time of gameplay animation
	public float StartTime;
	
	
	// Use this for initialization
	void Start ()
	{
		//set it at starttime so the animation is at the right frame
		gameObject.transform.animation.Play("CharacterRun");
		gameObject.transform.animation["CharacterRun"].time = StartTime;
	}
}
