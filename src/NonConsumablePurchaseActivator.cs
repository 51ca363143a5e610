/*
 * Records a non-consumable product by its identifier with NonConsumablePurchaseManager on Activate
 * and cancels that record on Deactivate; the base then destroys the handler.
 */
using UnityEngine;

public class NonConsumablePurchaseActivator : BaseRealMoneyPurchaseActivator
{
    public override void Activate(RealMoneyProduct data)
    {
        NonConsumablePurchaseManager.Purchase(data.productIdentifier);

        base.Activate(data);
    }

    public override void Deactivate(RealMoneyProduct data)
    {
        NonConsumablePurchaseManager.CancelPurchase(data.productIdentifier);

        base.Deactivate(data);
    }
}
