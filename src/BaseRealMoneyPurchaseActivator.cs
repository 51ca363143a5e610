/*
 * Base for handlers that apply or undo a real-money product; Activate and Deactivate both end by
 * destroying the handler's game object.
 */
using UnityEngine;

public abstract class BaseRealMoneyPurchaseActivator : MonoBehaviour
{
    public virtual void Activate(RealMoneyProduct data)
    {
        CleanUp();
    }
    
    public virtual void Deactivate(RealMoneyProduct data)
    {
        CleanUp();
    }

    protected virtual void CleanUp()
    {
        Destroy(gameObject);
    }
}
