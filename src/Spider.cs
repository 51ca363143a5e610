using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy that drops and bounces back on a loop, and retreats upward after biting.
/// </summary>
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
		iTween.Stop(base.gameObject);
		// Rises to height 16... 18 over one second, leaving the player's path.
		Hashtable args = iTween.Hash("time", 1f, "easetype", iTween.EaseType.linear, "position", new Vector3(base.transform.position.x, 18f, base.transform.position.z));
		iTween.MoveTo(base.gameObject, args);
	}

	protected override void OnRespawn(Vector3 position)
	{
		base.OnRespawn(position);
		Init();
	}

	private void Init()
	{
		iTween.Stop(base.gameObject);
		float num = 5f;
		// Ping-pongs 5 units below its current position, so it must start from the top of its
		// drop.
		iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(base.transform.position.x, base.transform.position.y - num, base.transform.position.z), "looptype", iTween.LoopType.pingPong, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.easeOutBounce));
	}
}
