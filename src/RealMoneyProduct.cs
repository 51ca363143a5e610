/*
 * Holds one store product's settings and applies or reverses its reward. Activate and Deactivate
 * each pass the product to a fresh copy of the assigned activator, and for non-consumables also
 * set the linked button's purchased state.
 */
using UnityEngine;

[System.Serializable]
public class RealMoneyProduct 
{
	public string productIdentifier;
	public string name;
	public float realMoneyCost;
	public float discount = 0.0f;
	
	public BaseRealMoneyPurchaseActivator purchaseActivator;
	
	public RealMoneyPurchaseButton correspondingButton;
	
	public bool consumable = true;
	
	public void Activate()
	{
		if (purchaseActivator != null)
		{
			// Each call makes a new activator object rather than calling the assigned one
			// directly.
			BaseRealMoneyPurchaseActivator instantiatedActivator = Object.Instantiate(purchaseActivator) as BaseRealMoneyPurchaseActivator;
			instantiatedActivator.Activate(this);
		}
		
		if (!consumable && correspondingButton != null)
		{
			correspondingButton.SetPurchased(true);
		}
	}
	
	public void Deactivate()
	{
		if (purchaseActivator != null)
		{
			BaseRealMoneyPurchaseActivator instantiatedActivator = Object.Instantiate(purchaseActivator) as BaseRealMoneyPurchaseActivator;
			instantiatedActivator.Deactivate(this);
		}
		
		if (!consumable && correspondingButton != null)
		{
			correspondingButton.SetPurchased(false);
		}
	}
}
