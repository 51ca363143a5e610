/*
 * Makes a jungle spider bounce down 5 units and back in an endless one-second ping-pong, after a
 * one-second delay. The loop restarts from its current position on start and on respawn. Hurting
 * the player stops the loop and lifts the spider away.
 */
using System.Collections;
using UnityEngine;

public class Spider : BaseJungleEnemy
{
	protected override void Start()
	{
		base.Start();
		Init();
	}

	protected override void OnHurtPlayer(BasePlayerCharacter player)
	{
		base.OnHurtPlayer(player);
		iTween.Stop(gameObject);
		// Rises to height 18 over one second, leaving the player's path.
		Hashtable args = iTween.Hash("time", 1f, "easetype", iTween.EaseType.linear, "position", new Vector3(transform.position.x, 18f, transform.position.z));
		iTween.MoveTo(gameObject, args);
	}

	protected override void OnRespawn(Vector3 position)
	{
		base.OnRespawn(position);
		Init();
	}

	private void Init()
	{
		iTween.Stop(gameObject);
		// The drop is measured from the current y, so a respawn position becomes the new top of
		// the loop.
		float dropDistance = 5f;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - dropDistance, transform.position.z), "looptype", iTween.LoopType.pingPong, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.easeOutBounce));
	}
}
