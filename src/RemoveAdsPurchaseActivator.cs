/*
 * Disables ads and records the purchase on Activate; Deactivate cancels the record but does not
 * re-enable ads.
 */
using UnityEngine;

public class RemoveAdsPurchaseActivator : BaseRealMoneyPurchaseActivator
{
    public override void Activate(RealMoneyProduct data)
    {
        AdManager.DisableAds();
        NonConsumablePurchaseManager.Purchase(data.productIdentifier);

        base.Activate(data);
    }

    public override void Deactivate(RealMoneyProduct data)
    {
        NonConsumablePurchaseManager.CancelPurchase(data.productIdentifier);

        base.Deactivate(data);
    }
}
