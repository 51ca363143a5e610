/*
 * Keeps the camera trailing a JackMountain at z = -90 plus an offset, easing toward it each
 * physics step with iTween.MoveUpdate. GoToFocalPoint stops following and lerps position and field
 * of view to a chosen point. FollowClose blends the offset and follow speed toward closer values,
 * and a respawn event snaps back and resumes following.
 */
using UnityEngine;
using System.Collections;

public class MountainCameraFollow : MonoBehaviour
{

	private const int kRayCastDist = 1000;

	private const float kZPos = -90;
	private const float kFollowSpeed = 8;
	private const float kGoToTime = 1.5f;

	private JackMountain m_targetToFollow;
	private float m_originalFOV;

	/// <summary>
	/// 4.3 ahead of and 3 above the target.
	/// </summary>
	private Vector3 m_offset = new Vector3(43f/10, 3, 0);
	private Vector3 m_finishOffset = new Vector3(2, 1.5f, 0);

	private bool m_isFollowing = true;
	private float m_followSpeed = 2;

	
	void Awake()
	{
		//for respawning
		BaseGameManager.OnRespawn += Respawn;
		
		if(camera != null)
		{
			m_originalFOV = camera.fieldOfView;
		}
	}

	void OnDestroy()
	{
		BaseGameManager.OnRespawn -= Respawn;
	}
	

	void FixedUpdate()
	{
		if(m_isFollowing && m_targetToFollow != null)
		{
			//1. transform Z position to a fix value
			var followPosition = m_targetToFollow.transform.position;
			followPosition.z = kZPos;
			 
			//2. add in the offset
			followPosition += m_offset;
			
			//3. updateMove to newly calculated position with following speed
			iTween.MoveUpdate(gameObject, followPosition, m_followSpeed);
		}
	}

	void Respawn(Vector3 position)
	{
		//1. set following
		m_isFollowing = true;
		
		//2:set old FOV
		if(camera != null)
		{
			camera.fieldOfView = m_originalFOV;
		}

		//3. set correct position
		position.z = kZPos;
		transform.position = position + m_offset;
	}

	IEnumerator LookAtNewPoint(Vector3 newFocalPoint, float newFOV)
	{
		if(camera != null)
		{
			float startTime = Time.time;
			float currentTime = 0;
			var startPos = transform.position;
			
			// currentTime is the elapsed fraction of kGoToTime, and Lerp clamps it at 1. The
			// camera arrives after 1.5 s, and the loop idles until the fraction reaches 1.5, at
			// 2.25 s; a respawn setting m_isFollowing ends it early.
			while(!m_isFollowing && currentTime < kGoToTime)
			{
				yield return 0;
				currentTime = (Time.time - startTime)/kGoToTime;
			
				//lerp position
				transform.position = Vector3.Lerp(startPos, newFocalPoint, currentTime);
			
				//lerp fov
				camera.fieldOfView = Mathf.Lerp(m_originalFOV, newFOV, currentTime);
			}
		}
	}

	public void SetFollowTarget(JackMountain jackMountain)
	{
		//set target
		m_targetToFollow = jackMountain;

		//error chake
		if(m_targetToFollow == null)
		{
			Debug.LogError("Missing reference to player character script in this camera focalpoint.");
		}
	}

	public void StopFollowing()
	{
		m_isFollowing = false;
	}

	public void GoToFocalPoint(Vector3 newFocalPoint, float newFOV)
	{
		//1. set following to false
		m_isFollowing = false;

		//2. start go to new point
		StartCoroutine(LookAtNewPoint(newFocalPoint, newFOV));
	}

	public void FollowClose()
	{
		StartCoroutine(NewOffset(m_finishOffset, 0.5f));
	}

	IEnumerator NewOffset(Vector3 newOffset, float newFollowSpeed)
	{
		float startTime = Time.time;
		float currentTime = 0;
		var startOffset = m_offset;
		var startFollowSpeed = m_followSpeed;
		
		// Same timing as LookAtNewPoint: the values settle at 1.5 s. Respawn doesn't reset them,
		// so the closer offset and speed persist.
		while(currentTime < kGoToTime)
		{
			yield return 0;
			currentTime = (Time.time - startTime)/kGoToTime;
			m_offset = Vector3.Lerp(startOffset, newOffset, currentTime);
			m_followSpeed = Mathf.Lerp(startFollowSpeed, newFollowSpeed, currentTime);
		}
	}
}
