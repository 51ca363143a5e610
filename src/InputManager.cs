/*
 * Turns NGUI's unhandled press, drag and click events into static gameplay events: start, hold
 * each frame, stop, one swipe per press, and a tap when no swipe happened. Events reach this
 * object only while UICamera.fallThrough points at it, which is cleared on pause and respawn and
 * set again on unpause or after a 0.3 second delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class InputManager : MonoBehaviour
{
	private const int kTouchIndex = 0;
	/// <summary>
	/// Compared against a squared distance, so a swipe needs about 45 pixels of travel; a move of
	/// (30, 35) gives 2125 and counts.
	/// </summary>
	private const float kSwipeThreshold = 2000f;
	
	public static System.Action<Vector3> OnInputStart;
	public static System.Action<Vector3> OnInputHold;
	public static System.Action<Vector3> OnInputStop;
	
	public static System.Action<Vector3> OnTap;
	public static System.Action<Vector3, Vector3> OnSwipe;
	
	private Vector3 m_lastInputPosition = new Vector3();
	private Vector3 m_swipeStart = new Vector3();
	
	private bool m_hasSwiped = false;
	private bool m_isHolding = false;
	
	private void Awake()
	{
		BaseGameManager.OnRespawn += OnRespawn;
		BaseGameManager.onPause += OnPause;
		StartCoroutine(InputDelay());
	}
	
	private void OnDestroy()
	{
		BaseGameManager.OnRespawn -= OnRespawn;
		BaseGameManager.onPause -= OnPause;
	}
	
	private void Update()
	{
		if(m_isHolding)
		{
			if(OnInputHold != null) OnInputHold(GetInputPosition());
		}
	}
	
	private void OnClick()
	{
		// A press that already produced a swipe does not also count as a tap.
		if(!m_hasSwiped)
		{
			if(OnTap != null) OnTap(GetInputPosition());
		}
	}
	
	private void OnPress(bool isDown)
	{
		if(isDown)
		{
			m_lastInputPosition = GetInputPosition();
			m_swipeStart = m_lastInputPosition;
			
			m_hasSwiped = false;
			m_isHolding = true;
			
			if(OnInputStart != null) OnInputStart(m_swipeStart);
		}
		else
		{
			m_isHolding = false;
			if(OnInputStop != null) OnInputStop(GetInputPosition());
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		Vector3 currentPosition = GetInputPosition();
		
		if(!m_hasSwiped && Vector3.SqrMagnitude(currentPosition - m_swipeStart) > kSwipeThreshold)
		{
			m_hasSwiped = true;
			if(OnSwipe != null) OnSwipe(m_swipeStart, currentPosition);
		}
	}
	
	private void OnRespawn(Vector3 position)
	{
		UICamera.fallThrough = null;
		StartCoroutine(InputDelay());
	}
	
	private void OnPause(bool isPaused)
	{
		if(isPaused)
		{
			UICamera.fallThrough = null;
		}
		else
		{
			UICamera.fallThrough = gameObject;
		}
	}
	
	private IEnumerator InputDelay()
	{
		yield return new WaitForSeconds(0.3f);
		UICamera.fallThrough = gameObject;
	}
	
	private Vector3 GetInputPosition()
	{
		return Input.GetTouch(kTouchIndex).position;
	}
	
}
