/*
 * At Awake, snaps the object onto the ground layer within 10 units below it, m_distanceAboveGround
 * above the hit point; with no hit it stays put. For example, a hit at y 2 gives y 2.33.
 */
using UnityEngine;

public class GroundLevel : MonoBehaviour 
{
	private const float kRayCastDist = 10;
	private const string kGroundLayerName = "MountainGround";
	
	private int m_groundLayerMask;
	
	public float m_distanceAboveGround = 0.33f;
	
	void Awake()
	{
		m_groundLayerMask = 1 << LayerMask.NameToLayer(kGroundLayerName);
		
		RaycastHit hit;
		Ray ray = new Ray(transform.position, -Vector3.up);
		if (Physics.Raycast(ray, out hit, kRayCastDist, m_groundLayerMask))
		{
			Vector3 finalPos = hit.point;
			finalPos.y += m_distanceAboveGround;
			transform.position = finalPos;
		}
	}
}
