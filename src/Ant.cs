/*
 * Moves an enemy down and up a vine hierarchy one link per second, reversing at the ends, and
 * drops it under gravity once it hurts the player. Start records the starting parent link and
 * model scale, then starts PatrolVine, which moves one step and then starts itself again.
 * OnHurtPlayer and OnRespawn both stop that chain with StopAllCoroutines. OnRespawn restores the
 * recorded state and starts the chain afresh. The freeze events only set a flag, which the step
 * loop reads every frame.
 */
using UnityEngine;
using System.Collections;

public class Ant : BaseJungleEnemy
{
	private Vine rootVine;
	private VineLink attachedLink;
	private bool isMovingUp;
	private bool isFrozen;
	private Transform initialAttachedLink;
	private Vector3 initialModelScale;

	[SerializeField]
	private GameObject model;

	protected override void Start()
	{
		base.Start();
		// The Vine must sit on the root of the hierarchy, and the ant's direct parent must carry a
		// VineLink.
		rootVine = transform.root.GetComponent<Vine>();
		attachedLink = transform.parent.GetComponent<VineLink>();
		initialAttachedLink = transform.parent;
		// Kept so respawn can undo the x-mirroring that each turn at a vine end applies.
		initialModelScale = model.transform.localScale;
		// Link 0 is treated as link 2 so the patrol starts away from the top end; the shared
		// link's own number is left as it is.
		if(attachedLink.linkNum == 0)
		{
			attachedLink = rootVine.vineLinks[2].GetComponent<VineLink>();
		}
		StartCoroutine(PatrolVine());
	}
	
	void OnEnable()
	{
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
	}
	
	void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
	}
	
	protected override void OnHurtPlayer(BasePlayerCharacter player)
	{
		base.OnHurtPlayer(player);
		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Puts back the original parent, link, direction, facing and kinematic state before the
	/// patrol restarts.
	/// </summary>
	protected override void OnRespawn (Vector3 position)
	{
		base.OnRespawn (position);
		StopAllCoroutines();
		transform.parent = initialAttachedLink;
		// The link comes from the recorded parent, so the link-0-to-link-2 substitution in Start
		// is not applied again on respawn.
		attachedLink = initialAttachedLink.GetComponent<VineLink>();
		isMovingUp = false;
		model.transform.localScale = initialModelScale;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		transform.localRotation = Quaternion.identity;
		StartCoroutine(PatrolVine());
	}
	
	IEnumerator PatrolVine()
	{
		// Link 1 turns the ant downward and the last link (size-1) turns it upward, each mirroring
		// the model's x scale. For example, with size 6, reaching link 5 sets isMovingUp, so the
		// next target is that link's parent.
		if(attachedLink.linkNum == 1)
		{
			isMovingUp = false;
			model.transform.localScale = new Vector3(model.transform.localScale.x * -1, model.transform.localScale.y, model.transform.localScale.z);
		}
		if(attachedLink.linkNum == rootVine.size-1)
		{
			isMovingUp = true;
			model.transform.localScale = new Vector3(model.transform.localScale.x * -1, model.transform.localScale.y, model.transform.localScale.z);
		}
		GameObject oldLink = attachedLink.gameObject;
		if(isMovingUp)
		{
			attachedLink = attachedLink.transform.parent.GetComponent<VineLink>();
		}
		else
		{
			// The next link down is found by name, so the children must follow this pattern; from
			// link 3 the child searched for is "Link04".
			attachedLink = attachedLink.transform.FindChild("Link0"+(attachedLink.linkNum+1)).GetComponent<VineLink>();
		}
		float startTime = Time.time;
		gameObject.transform.parent = attachedLink.transform;
		
		// While frozen, startTime is reset every frame, so the lerp factor stays 0 and the ant
		// holds at oldLink. After the thaw the full one-second step starts over.
		while(Time.time < startTime+1)
		{
			if(isFrozen)
			{
				startTime = Time.time;
			}
			transform.position = Vector3.Lerp(oldLink.transform.position, attachedLink.transform.position, Time.time - startTime);
			yield return null;
		}
		// Each step starts a fresh coroutine instead of looping, so StopAllCoroutines is what ends
		// the patrol.
		StartCoroutine(PatrolVine());
	}

	void FreezeObject(float duration)
	{
		isFrozen = true;
	}

	void ThawOut()
	{
		isFrozen = false;
	}
}
