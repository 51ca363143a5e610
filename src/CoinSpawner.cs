using UnityEngine;

/// <summary>
/// This class spawns coins inside of its volume box collider.
/// </summary>
public class CoinSpawner : BaseGameObjectSpawner {

	#region Member Variables

	/// <summary>
	/// The base spawner uses this name to choose the prefab to spawn.
	/// </summary>
	private const string kPrefabString = "Coin";

	#endregion

	#region Base class overrides

	protected override string GetPrefabString()
	{
		return kPrefabString;
	}

	/// <summary>
	/// Draws a yellow sphere so coin spawn points stand out in the editor.
	/// </summary>
	protected override void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.75f);
	}

	#endregion
}
