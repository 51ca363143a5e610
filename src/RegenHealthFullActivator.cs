/*
 * Fills health through the game manager, if one exists, then destroys itself at once.
 */
using UnityEngine;

public class RegenHealthFullActivator : BasePowerUpActivator 
{
    protected override void Activate()
    {
        base.Activate();

        if (BaseGameManager.Instance != null)
        {
            BaseGameManager.Instance.FillHealth();
        }

        Destroy(gameObject);
    }
}
