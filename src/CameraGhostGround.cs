/*
 * Only draws its box collider as a magenta wire cube in the editor.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class CameraGhostGround : MonoBehaviour 
{
	void OnDrawGizmos()
	{
		BoxCollider boxCol = collider as BoxCollider;
		if (boxCol != null)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawWireCube(transform.position, boxCol.size);
		}
	}
}
