/*
 * Keeps the coin balance in PlayerPrefs under a single key. Every successful change raises
 * OnCoinChange with the new total, not the difference. Negative amounts are rejected with an error
 * log and leave the balance untouched. AwardInitialCoins grants the starting coins once, tracked
 * by a separate flag key.
 */
using UnityEngine;

/// <summary>
/// Handles the amount of currency (coins) that the player has.
/// </summary>
public static class CurrencyManager
{
	#region Member Variables

	private const int kInitialAmountOfCoins = 100;
	private const string kCoinKey = "PlayerCoins";
	private const string kInitialCoinsKey = "GotInitialCoins";

	#endregion

	#region Delegates

	public static System.Action<int> OnCoinChange;

	#endregion

	#region Member Functions

	public static void AwardInitialCoins()
	{
		// A missing flag reads as 0. The first call adds 100 and sets the flag to 1; later calls
		// do nothing.
		if (PlayerPrefs.GetInt(kInitialCoinsKey, 0) == 0)
		{
			AddCoins(kInitialAmountOfCoins);
			PlayerPrefs.SetInt(kInitialCoinsKey, 1);
		}
	}

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt(kCoinKey, 0);
	}

	public static void SetCoins(int coins)
	{
		if (coins < 0)
		{
			Debug.LogError("Coins cannot be set to a negative number.");
			return;
		}

		PlayerPrefs.SetInt(kCoinKey, coins);

		if (OnCoinChange != null)
		{
			OnCoinChange(coins);
		}
	}

	public static void AddCoins(int coins)
	{
		if (coins < 0)
		{
			Debug.LogError("Cannot add negative coins.");
			return;
		}

		int newCoins = GetCoins() + coins;

		PlayerPrefs.SetInt(kCoinKey, newCoins);

		if (OnCoinChange != null)
		{
			OnCoinChange(newCoins);
		}
	}

	public static bool SpendCoins(int coins)
	{
		if (coins < 0)
		{
			Debug.LogError("Cannot spend negative coins.");
			return false;
		}

		// A balance of 30 and a spend of 50 gives -20, so the method returns false and nothing is
		// saved or raised.
		int newCoins = GetCoins() - coins;

		if (newCoins < 0)
		{
			Debug.Log("Attempting to spend more than we have.");
			return false;
		}

		PlayerPrefs.SetInt(kCoinKey, newCoins);

		if (OnCoinChange != null)
		{
			OnCoinChange(newCoins);
		}

		return true;
	}

	#endregion
}
