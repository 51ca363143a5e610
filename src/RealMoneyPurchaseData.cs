using UnityEngine;
using System;

/// <summary>
/// Structure that is passed to the RealMoneyPurchaseManager in order for the manager to know how
/// to process and handle a proper purchase. 
/// </summary>
public class RealMoneyPurchaseData
{
    /// <summary>
    /// The lookup key to get data. We could at times pass productIdentifier, but its not always
    /// valid. 
    /// </summary>
    public string productKey;

    /// <summary>
    /// Action that is fired once purchase is complete.
    /// </summary>
    public Action<string> successCallback;

    /// <summary>
    /// For when the purchase fails.
    /// </summary>
    public Action<string> failCallback;
}
