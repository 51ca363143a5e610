using UnityEngine;

/// <summary>
/// Shrinks a clip panel's width and/or height to show a fill amount, and pulses the fill sprite red
/// at or below the critical threshold.
/// </summary>
public class PercentageBar : MonoBehaviour
{
	[SerializeField] private UIPanel m_fillClipPanel; 
	
	[SerializeField] private bool m_doHorizontal = true;
	[SerializeField] private bool m_doVertical = false;
	
	[SerializeField] private UISprite m_fillSprite = null;
	
	[SerializeField] private float m_criticalFlashThreshold = 0.34f;
	
	/// <summary>
	/// Full clip size captured in Awake; an axis that is not enabled stays zero.
	/// </summary>
	private Vector2 m_maxClipPanelSize; 
	
	// saved reference to a color tweener when critical flash is happening.
	private TweenColor m_colorTweener = null;
	
	// Use this for initialization
	private void Awake() 
	{
		// get max clip panel amount
		if(m_fillClipPanel != null)
		{
			if(m_doHorizontal)
			{
				m_maxClipPanelSize.x = m_fillClipPanel.clipRange.z; 
			}
			if(m_doVertical)
			{
				m_maxClipPanelSize.y = m_fillClipPanel.clipRange.w; 
			}
		}
	}
	
	/// <summary>
	/// percentage value, between (and including) 0.0f and 1.0
	/// </summary>
	public void GoToPercentage(float percentage)
	{
		if(m_fillClipPanel == null)
		{
			return; 
		}
		
		// calculate it 0 is 1% as opposed to 0.
		percentage = Mathf.Max(0.01f, percentage); 
		
		Vector4 newVec = m_fillClipPanel.clipRange; 
		
		if(m_doHorizontal)
		{
			newVec.z = percentage * m_maxClipPanelSize.x; 
		}
		if(m_doVertical)
		{
			newVec.w = percentage * m_maxClipPanelSize.y; 
		}
		
		m_fillClipPanel.clipRange = newVec; 
		
		// critical flash when the percentage is low
		if(m_fillSprite != null)
		{
			// Compared after the 1% floor, so 0 and 0.01 both flash.
			if(percentage <= m_criticalFlashThreshold)
			{
				// The tweener is only created once, so repeated low values keep one running pulse.
				if(m_colorTweener == null)
				{
					m_colorTweener = TweenColor.Begin(m_fillSprite.gameObject, 0.5f, Color.red); 
					m_colorTweener.style = UITweener.Style.PingPong; 
					m_colorTweener.Play(true); 
				}
			}
			else
			{
				if(m_colorTweener != null)
				{
					// Removing the tweener stops the pulse mid-colour, so the sprite is reset to
					// white right after.
					Destroy(m_colorTweener); 	
					m_fillSprite.color = Color.white; 
				}
			}
		}
	}
}
