using UnityEngine;

public class UIButtonSprite : MonoBehaviour 
{
	public string m_defaultSpriteName;
	public string m_disabledSpriteName;
	
	/* Reference to the Sprite in the UIButton. */
	public UISprite m_targetSprite;
	
	/* Enables or disables the button's collider and swaps the sprite to match */
	public bool isEnabled
	{
		get
		{
			// Counts as disabled when there is no collider.
			Collider col = collider;
			return (col && col.enabled);
		}
		set
		{
			Collider col = collider;
			if (!col) return;
			
			// The sprite only changes when the collider state actually changes.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateSprite(value);
			}
		}
	}
	
	
	private bool m_started = false;
	
	
	/* On Awake */
	void Awake ()
	{
		if (!m_started)
		{
			Init();
			m_started = true;
		}
	}
	
	/* Handles sprite swaps for When Enabled and Disabled */
	private void OnEnable ()
	{
		UpdateSprite(isEnabled);
	}

	/* For validation and correct new references purposes. */
	void Init()
	{
		if (m_targetSprite == null)
		{
			m_targetSprite = GetComponent<UISprite>();
		}
		
		if (m_targetSprite == null)
		{
			Debug.LogError("UIButtonSprite script on " + gameObject.name + " does not have a sprite to work with.");
		}
		
		// Sets the sprite from the collider state at start-up, before any OnEnable call arrives.
		OnEnable();
	}

	/* Sets the sprite for the enabled or disabled state */
	void UpdateSprite (bool on)
	{
		// Fails with a null reference when no sprite was found in Init.
		m_targetSprite.spriteName = (on ? m_defaultSpriteName : m_disabledSpriteName);
	}
}
