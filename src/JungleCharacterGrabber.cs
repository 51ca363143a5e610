using UnityEngine;

public class JungleCharacterGrabber : MonoBehaviour
{
	private JungleCharacter character;
	
	void Awake()
	{
		// This object must be a child of the JungleCharacter.
		character = transform.parent.GetComponent<JungleCharacter>();
	}
	
	/*
	 * This method handles collisions with certain objects.  When the character hits a vine, it latches on.
	 * When the character hits the rope, it latches on and the level ends after 3 seconds.
	 */
	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "Vine")
		{
			StartCoroutine(character.GrabOn(collider.gameObject));
		}
		
		if(collider.tag == "RopeLadder")
		{
			// Turned off so the rope is grabbed only once.
			transform.collider.enabled = false;
			StartCoroutine(character.GrabRope(collider.gameObject));
		}
	}
}
