using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only one instance per concrete type can run when m_canOnlyBeOneActive is set. The slot is keyed
/// by the runtime type, so each subclass has its own slot that all its instances share.
/// </summary>
public abstract class BasePowerUpActivator : MonoBehaviour 
{
    [SerializeField]
    private AudioClip m_audioClip;

    [SerializeField]
    private bool m_canOnlyBeOneActive = true;

    private static Dictionary<System.Type, BasePowerUpActivator> m_activeActivators = 
        new Dictionary<System.Type, BasePowerUpActivator>();

    void OnDestroy()
    {
        if (m_activeActivators != null && (m_activeActivators.ContainsKey(GetType()) && m_activeActivators[GetType()] == this))
        {
            // The slot is reset to null rather than removed, and only by the instance that holds
            // it.
            m_activeActivators[GetType()] = null;
        }
    }

    public bool TryActivate()
    {
        if (m_canOnlyBeOneActive)
        {
            // A second activation of a type that is already running destroys the new object and
            // returns false. The running one keeps its timer.
            if (m_activeActivators.ContainsKey(GetType()) && m_activeActivators[GetType()] != null)
            {
                Destroy(gameObject);
                return false;
            }
            else
            {
                m_activeActivators[GetType()] = this;
            }
        }

        Activate();

        return true;
    }

    /// <summary>
    /// Checking if this powerup activator can be active.
    /// </summary>
    public bool CanActivate()
    {
        // This checks the slot even when m_canOnlyBeOneActive is false.
        if (m_activeActivators.ContainsKey(GetType()) && m_activeActivators[GetType()] != null)
        {
            return false;
        }

        return true;
    }

    protected virtual void Activate()
    {
        // Any child should call this once the Activate has been overriden. Wouldnt put it in the
        // TryActivate as I am forcing to be called before it checks to see if it can Activate.
        if (m_audioClip != null)
        {
            AudioSource.PlayClipAtPoint(m_audioClip, Vector3.zero);
        }
    }
}
