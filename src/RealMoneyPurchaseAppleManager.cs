using UnityEngine;

/// <summary>
/// Apple specific transaction manager.
/// </summary>
public class RealMoneyPurchaseAppleManager : RealMoneyPurchaseManager
{
}
