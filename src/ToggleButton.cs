using System;
using UnityEngine;

/// <summary>
/// Type of button that has an on and off state. Contains event callback
/// for knowing when the button has changed states.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ToggleButton : MonoBehaviour
{
	[SerializeField] private UISprite m_onSprite;
	[SerializeField] private string m_onActiveSpriteName;
	[SerializeField] private string m_onInactiveSpriteName;
	
	[SerializeField] private UISprite m_offSprite;
	[SerializeField] private string m_offActiveSpriteName;
	[SerializeField] private string m_offInactiveSpriteName;
	
	private Action<bool> m_onStateChangedDelegate;
	
	private bool m_active;
	
	/// <summary>
	/// Sanity checks button setup.
	/// </summary>
	private void Awake()
	{
		if (m_onSprite == null)
		{
			Debug.LogError("Missing reference to On Sprite in this ToggleButton.");
		}
		
		if (m_offSprite == null)
		{
			Debug.LogError("Missing reference to Off Sprite in this ToggleButton.");	
		}
	}
	
	/// <summary>
	/// Click callback. Flips state of the button and updates sprites.
	/// </summary>
	private void OnClick()
	{
		// The state flips before the callback, so the delegate receives the new state.
		m_active = !m_active;
		
		if (m_onStateChangedDelegate != null)
		{
			m_onStateChangedDelegate(m_active);
		}
		
		UpdateSprites();
	}
	
	/// <summary>
	/// Registers a callback for when the state of the button has changed.
	/// </summary>
	/// <param name="stateChangedDelegate">the callback to use when the button is pressed.</param>
	public void SetStateChangeDelegate(Action<bool> stateChangedDelegate) {
		// Replaces any earlier callback; only one listener is held.
		m_onStateChangedDelegate = stateChangedDelegate;
	}
	
	/// <summary>
	/// Sets the state and updates sprites accordingly.
	/// </summary>
	/// <param name="active">the state to set and update.</param>
	public void SetActiveState(bool active)
	{
		// The callback fires even when the state does not change.
		m_active = active;
		
		if (m_onStateChangedDelegate != null)
		{
			m_onStateChangedDelegate(m_active);
		}
		
		UpdateSprites();
	}
	
	/// <summary>
	/// Helper function. Goes through the embedded sprites and sets the active sprites correctly.
	/// </summary>
	private void UpdateSprites()
	{
		if (m_onSprite != null)
		{
			m_onSprite.spriteName = m_active ? m_onActiveSpriteName : m_onInactiveSpriteName;
		}
		
		if (m_offSprite != null)
		{
			// The off sprite uses its active art when the button is off, the reverse of the on
			// sprite.
			m_offSprite.spriteName = !m_active ? m_offActiveSpriteName : m_offInactiveSpriteName;
		}
	}
}
