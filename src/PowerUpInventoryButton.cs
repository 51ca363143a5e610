using UnityEngine;

// the button on the UI that the player can use to activate power ups
public class PowerUpInventoryButton : MonoBehaviour
{
	[SerializeField] private UISprite m_powerUpIconSprite = null; 
	[SerializeField] private UILabel m_powerUpCountLabel = null; 
	[SerializeField] private UIButton m_uiButtonScript = null; 
	
	// the power up information that this button refers to
	private PowerUpProduct m_powerUpProduct; 
	
	// reference to a function that is called with powerup reference and sender of the button
	private System.Action<PowerUpProduct, PowerUpInventoryButton> m_onPressDelegate = null; 

	// cooldown flag
	private bool m_onCooldown = false;

	private void OnClick()
	{
		if(m_onPressDelegate != null)
		{
			m_onPressDelegate(m_powerUpProduct, this); 
		}
	}

	// data association
	public void SetPowerUpData(PowerUpProduct data, System.Action<PowerUpProduct, PowerUpInventoryButton> onPressDelegate)
	{
		m_powerUpProduct = data; 
		
		// associate the num owned change on the powerup product with the update function of this button
		m_powerUpProduct.OnNumOwnedChange += NumOwnedChange; 
		
		// remember the delegate as well
		m_onPressDelegate = onPressDelegate; 
		
		// set up the icon
		if(m_powerUpIconSprite != null)
		{
			m_powerUpIconSprite.spriteName = data.spriteName; 
		}
		
		// update the display right away
		Refresh(); 
	}
	
	// update the UI
	public void Refresh()
	{
		int numOwned = m_powerUpProduct.GetNumOwned();
		
		// update the interface
		if(m_powerUpCountLabel != null)
		{
			m_powerUpCountLabel.text = numOwned.ToString(); 
		}
		
		// During cooldown the owned count must not re-enable the button; OffCooldown calls Refresh
		// to settle the state.
		if(!m_onCooldown) // if we aren't on cooldown, set it up
		{
			SetEnabled(numOwned > 0);
		}
	}
	
	// puts the button on a cooldown timer 
	public void Cooldown()
	{
		// don't do this multiple times
		if(m_onCooldown)
		{
			return; 
		}
		
		// set boolean flag and disable the button right away
		m_onCooldown = true; 
		SetEnabled(false); 
		
		// after a second, turn it off cooldown
		Invoke("OffCooldown", 1f);
	}
	
	private void SetEnabled(bool isEnabled)
	{
		if(m_uiButtonScript != null)
		{
			m_uiButtonScript.isEnabled = isEnabled;
		}
		else
		{
			// Without a UIButton the collider is toggled so NGUI stops sending clicks.
			collider.enabled = isEnabled; 
		}	
	}
	
	private void OffCooldown()
	{
		m_onCooldown = false; 
		
		// call refresh to see if our amount is zero, thus we stay disabled
		Refresh(); 
	}
	
	// takes in the number of this functions so that it can hook up into the telegram used by the powerupproduct
	private void NumOwnedChange(int numOwned)
	{
		Refresh();
	}
}
