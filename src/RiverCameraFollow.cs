/*
 * Each frame this puts the camera 6 units ahead of the target on x and keeps its y and z; it does
 * nothing until SetFollowTarget is called.
 */
using UnityEngine;

public class RiverCameraFollow : MonoBehaviour
{
	private GameObject m_riverCharacter;
	
	public void SetFollowTarget( GameObject target )
	{
		m_riverCharacter = target;
	}

	void Update()
	{
		if( m_riverCharacter != null )
		{
			transform.position = new Vector3( m_riverCharacter.transform.position.x + 6, transform.position.y, transform.position.z );
		}
	}
}
