using UnityEngine;

/// <summary>
/// Holds the power-up products as set in the inspector and hands them to the store and inventory.
/// </summary>
public class PowerUpProductSerializer : MonoBehaviour
{
	[SerializeField] private PowerUpProduct[] m_products = new PowerUpProduct[0];

	// The array itself is returned, so every caller shares the same product objects and their
	// OnNumOwnedChange listeners.
	public PowerUpProduct[] GetProducts()
	{
		return m_products;
	}
}
