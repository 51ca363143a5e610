/*
 * Keeps a loading panel hidden from Awake and shows it each time LevelChanger raises OnSceneLoad;
 * the handler is removed again when this object is destroyed.
 */
using UnityEngine;

public class Preloader : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_preloaderPanel;

    void Awake()
    {
        LevelChanger.OnSceneLoad += ShowSelf;

        // Just in case
        m_preloaderPanel.SetActive(false);
    }

    void OnDestroy()
    {
        // Detaching from the static event keeps it from calling into a destroyed object.
        LevelChanger.OnSceneLoad -= ShowSelf;
    }

    private void ShowSelf()
    {
        m_preloaderPanel.SetActive(true);
    }
}
