using System;
using UnityEngine;

/// <summary>
/// A button that is built using a collider and delegate
/// instead of a hard event in the editor.  Prevents re-referencing
/// issues.
/// </summary>
public class UIButtonDelegate : MonoBehaviour 
{
	private Action m_onClick;
	
	/// <summary>
	/// set delegate initialization function.
	/// </summary>
	/// <param name="callback">the delegate to call when the button is pressed.</param>
	public void SetCallbackDelegate(Action callback) {
		// Replaces any earlier callback; passing null makes clicks do nothing.
		m_onClick = callback;
	}
	
	/// <summary>
	/// Called when the button is clicked. Invokes set callback delegate.
	/// </summary>
	private void OnClick() {
		if (m_onClick != null) {
			// NGUI sends OnClick to this object; with no callback set, clicks are ignored.
			m_onClick();
		}
	}
}
