/*
 * Starts the hippo and, unlike the timed activators, stays alive as long as the
 * JungleGameManager's HippoActive flag is true; Update polls that flag each frame and destroys the
 * object once it turns false or no manager was found, freeing the base's active slot.
 */
using UnityEngine;

public class HippoActivator : BasePowerUpActivator
{
    public static System.Action OnHippoStart;
        
    JungleGameManager m_jungleGameManager;

    protected override void Activate()
    {
        base.Activate ();

        if (OnHippoStart != null)
        {
            OnHippoStart();
        }

        // The as cast yields null when the current game manager is missing or of another type.
        m_jungleGameManager = BaseGameManager.Instance as JungleGameManager;
        if (m_jungleGameManager == null)
        {
            Debug.LogError("HippoActivator cannot find RiverGameManager");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Until Activate has stored the manager, any Update call takes the else branch and destroys
    /// the object.
    /// </summary>
    void Update()
    {
        if (m_jungleGameManager != null)
        {
            if (!m_jungleGameManager.HippoActive)
            {
                Destroy (gameObject);
            }
        }
        else
        {
            Debug.LogError("HippoActivator cannot find RiverGameManager in Update. Destroying");
            Destroy (gameObject);
        }
    }
}
