using UnityEngine;

/// <summary>
/// A power-up sold for coins in the in-game store and used from the inventory. The owned count is
/// kept in PlayerPrefs under the product's name.
/// </summary>
[System.Serializable]
public class PowerUpProduct
{
	private const string kNumOwnedKeyPrefix = "pu_";

	public string name;
	public string description;
	public string spriteName;
	public int coinCost;

	// must hold a BasePowerUpActivator; a fresh copy is instantiated on every use
	public GameObject powerActivatePrefab;

	// the level areas where this power-up is offered
	public LevelArea[] availableAreas;

	// raised with the new owned count whenever it changes
	public System.Action<int> OnNumOwnedChange;

	/// <summary>
	/// With no level data (no game manager, e.g. outside a level) every power-up is offered.
	/// </summary>
	public bool IsProductAvailableInThisLevel(LevelData levelData)
	{
		if (levelData == null)
		{
			return true;
		}

		if (availableAreas == null)
		{
			return false;
		}

		return System.Array.IndexOf(availableAreas, levelData.levelArea) >= 0;
	}

	public int GetNumOwned()
	{
		return PlayerPrefs.GetInt(GetNumOwnedKey(), 0);
	}

	public void AddPowerUp(int amount)
	{
		SetNumOwned(GetNumOwned() + amount);
	}

	/// <summary>
	/// The count never goes below zero.
	/// </summary>
	public void ConsumePowerUp(int amount)
	{
		SetNumOwned(Mathf.Max(0, GetNumOwned() - amount));
	}

	private void SetNumOwned(int numOwned)
	{
		PlayerPrefs.SetInt(GetNumOwnedKey(), numOwned);

		if (OnNumOwnedChange != null)
		{
			OnNumOwnedChange(numOwned);
		}
	}

	private string GetNumOwnedKey()
	{
		// e.g. "pu_Coin Magnet"
		return kNumOwnedKeyPrefix + name;
	}
}
