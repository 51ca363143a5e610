/*
 * Builds one inventory button for each power-up product available in the current level and handles
 * their presses. A press spawns the product's activator prefab, and one unit is consumed and the
 * button put on cooldown only when that activator reports success. Products are read in Awake so
 * they exist before Start creates the buttons.
 */
using UnityEngine;

public class PowerUpInventory : MonoBehaviour
{
	[SerializeField] private PowerUpProductSerializer m_powerUpSerializer = null; 
	[SerializeField] private PowerUpInventoryButton m_powerUpInventoryButtonPrefab = null; 
	[SerializeField] private UIGrid m_buttonGrid = null; 
	
	private PowerUpProduct[] m_powerUps = null; 

	private void Awake()
	{
		if(m_powerUpSerializer != null)
		{
			m_powerUps = m_powerUpSerializer.GetProducts(); 
		}
		else
		{
			Debug.LogError("Missing reference to powerupproductserializer in PowerUpInventory.");  
		}
	}
	
	private void Start()
	{
		if(m_powerUpInventoryButtonPrefab != null)
		{
			// Stays null when no game manager exists and is passed to each product's availability
			// check as it is.
			LevelData currentLevelData = null; 
			if(BaseGameManager.Instance != null) 
			{
				currentLevelData = BaseGameManager.Instance.m_levelData; 
			}
			
			foreach(PowerUpProduct powerUp in m_powerUps)
			{
				if(powerUp.IsProductAvailableInThisLevel(currentLevelData))
				{
					// instantiate the button
					var newPowerButton = (NGUITools.AddChild(gameObject, m_powerUpInventoryButtonPrefab.gameObject)).GetComponent<PowerUpInventoryButton>(); 
		
					newPowerButton.SetPowerUpData(powerUp, OnPowerUpUse); 
					
					if(m_buttonGrid != null)
					{
						// set the grid as the parent of the new button
						newPowerButton.transform.parent = m_buttonGrid.transform;
					}
				}
			}
	
			if(m_buttonGrid != null)
			{
				m_buttonGrid.Reposition(); 
			}
		}
		else
		{
			Debug.LogError("Missing reference to power up inventory button prefab.");  
		}
	}
	
	private void OnPowerUpUse(PowerUpProduct powerUp, PowerUpInventoryButton sender)
	{
		var activatorObject = Instantiate(powerUp.powerActivatePrefab) as GameObject; 
		
		var activator = activatorObject.GetComponent<BasePowerUpActivator>();
		
		if(activator == null)
		{
			Debug.LogError("Activator Prefab is missing a BasePowerUpActivator script."); 
			return; 
		}
		
		// try to activate the power up
		if(activator.TryActivate())
		{
			// if the power up was activated, consume it
			powerUp.ConsumePowerUp(1); 
			
			// cooldown the button so we don't have scrubs just spamming lol
			sender.Cooldown(); 
		}
	}
}
