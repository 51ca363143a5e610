/*
 * Places the player, helicopter and checkpoint icons along a horizontal line by mapping a 0-to-1
 * fraction to a local x centred on that line. Awake fits the line to the screen and hides the
 * helicopter. Neither progress method moves an icon until InitializeCheckpointData has run, and
 * the helicopter icon appears on its first update.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelProgressBar : MonoBehaviour {

	private const float kWidthOfAdjacentElements = 280f;

	[SerializeField] private Transform m_playerIcon;
	[SerializeField] private Transform m_helicopterIcon;
	[SerializeField] private GameObject m_checkpointIconPrefab;
	[SerializeField] private Transform m_progressLine;

	private float m_totalX;

	private bool m_isInitialized;

	// Set total to actual screen resolution
	void Awake()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		// Converts screen pixels to UIRoot units. With activeHeight 640 on a 1280x720 screen,
		// ratio is about 0.889 and m_totalX is 1138.
		float ratio = (float)root.activeHeight / Screen.height;
		m_totalX = Mathf.Ceil(Screen.width * ratio);

		if (m_progressLine != null) 
		{
			Vector3 scale = m_progressLine.localScale;
			// Shrinks the line so that it plus 280 units of neighbouring elements fits the screen.
			// For example, a 900-wide line on 1138 becomes 858.
			if (scale.x + kWidthOfAdjacentElements > m_totalX)
			{
				scale.x = m_totalX - kWidthOfAdjacentElements;
				m_progressLine.localScale = scale;
			}
		}

		if ( m_helicopterIcon != null ) 
		{
			m_helicopterIcon.gameObject.SetActive( false );
		}
	} 

	// Use this for initialization
	public void InitializeCheckpointData (Vector3 leftMost, Vector3 rightMost, List< Vector3 > checkpointPositions ) 
	{
		// Set before the prefab check, so the progress icons still move even when no checkpoint
		// icons are drawn.
		m_isInitialized = true;

		if ( m_checkpointIconPrefab == null ) 
		{
			return;		// Nothing to do
		}

		float length = Vector3.Magnitude( rightMost - leftMost );

		Vector3 position = new Vector3( 0.0f, -22.0f, 0.0f ); // just reuse this rather than create a new every iteration

		foreach( Vector3 checkpointPosition in checkpointPositions ) 
		{
			float dist = Vector3.Magnitude( checkpointPosition - leftMost );

			// This is straight-line distance from leftMost over the full span, and it is not
			// clamped to 0..1.
			float fraction = dist / length;
			
			position.x = GetPositionOnBar( fraction );

			GameObject checkpointIcon = NGUITools.AddChild( gameObject, m_checkpointIconPrefab );	// get a new one
			checkpointIcon.transform.localPosition = position;
		}
	}
        
	public void ShowPlayerProgress ( float percentage ) 
	{                
		if ( m_isInitialized && m_playerIcon != null ) 
		{
			m_playerIcon.localPosition = new Vector3( GetPositionOnBar( Mathf.Max( 0.0f, Mathf.Min( 1.0f, percentage ) ) ), -20.0f, -2.0f );
		}
	}
        
	public void ShowHelicopterProgress ( float percentage ) 
	{
		if ( m_isInitialized && m_helicopterIcon != null ) 
		{
			if (!m_helicopterIcon.gameObject.activeSelf) 
			{
				m_helicopterIcon.gameObject.SetActive( true );
			}
			
			m_helicopterIcon.localPosition = new Vector3( GetPositionOnBar( Mathf.Max( 0.0f, Mathf.Min( 1.0f, percentage ) ) ), -20.0f, -1.0f );
		}
	}     

	private float GetPositionOnBar( float percentage ) 
	{
		float length = m_progressLine.localScale.x;
		// With length 858, a percentage of 0.25 gives 214.5 - 429 = -214.5.
		return length * percentage - length / 2.0f;		// Progress line is located at x = 0, so we have to offset it to account for that
	}
}
