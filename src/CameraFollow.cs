/*
 * Each frame, while the gap is over 0.1 units, eases the camera a tenth of the way toward Target
 * and pins z at kZPos. For example, a 10 unit gap moves the camera 1 unit.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	private const float kZPos = -80.0f;
	
	public Transform Target;
	public Vector2 VerticalBounds = new Vector2(10, -10);
	
	private Transform CamTran;
	private float Dist;
	private Vector3 CameraPos;
	private Vector3 m_offset = new Vector3(0, 0, 0);
	
	void Start () 
	{
		CamTran = gameObject.transform;
	}
	
	void Update()
	{
		// The camera is flattened to z 0, so its own depth does not count toward the threshold.
		Dist = Vector3.Distance(Target.position, new Vector3(CamTran.position.x, CamTran.position.y, 0.0f));
		
		if(Mathf.Abs(Dist) > 0.1f)
		{
			CameraPos = CamTran.position + (Target.position - CamTran.position) * 0.1f;
			CameraPos.z = kZPos;
			CameraPos += m_offset;
			
			CamTran.position = CameraPos;
		}
	}
}
