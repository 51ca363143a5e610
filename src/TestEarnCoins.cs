/*
 * On click, plays the earn-coins ad through the ad manager.
 */
using UnityEngine;

public class TestEarnCoins : MonoBehaviour 
{
	private void OnClick()
	{
		AdManager.PlayAdColonyEarnCoins();
	}
}
