/*
 * When a JackMountain enters this box, it tells the main camera's MountainCameraFollow, if there
 * is one, to follow close, and then makes the runner dive. The gizmos draw the box and, when
 * m_setFocalPoint is on, a sphere at the focal offset, which only that gizmo uses.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class CameraDontFollowTrigger : MonoBehaviour 
{
	[SerializeField] private Vector2 m_newFocalPoint;
	[SerializeField] private bool m_setFocalPoint = true;
		
	void OnDrawGizmos()
	{
		BoxCollider boxCol = collider as BoxCollider;
		if(boxCol != null)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawWireCube(transform.position, boxCol.size);
		}
		
		if (m_setFocalPoint)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(transform.position + (Vector3)m_newFocalPoint, 1.0f);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		JackMountain jack = col.GetComponent<JackMountain>();
		if (jack != null)
		{
			MountainCameraFollow mountainCamera = Camera.main.gameObject.GetComponent<MountainCameraFollow>();
			if (mountainCamera != null)
			{
				mountainCamera.FollowClose();
			}
			
			jack.Dive();
		}
	}
}
