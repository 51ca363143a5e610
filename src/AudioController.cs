/*
 * Keeps one persistent controller that mutes or unmutes all sound by setting the global listener
 * volume, and stores that choice in PlayerPrefs. The Instance getter creates a GameObject carrying
 * the component when none exists, and Awake registers that object as the instance. Awake also
 * reapplies the stored setting at startup. A duplicate destroys itself.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private const string kAudioKey = "audio";
    private static AudioController m_instance;

    public static AudioController Instance
    {
        get
        {
            // AddComponent runs Awake at once on the new active object, so m_instance is already
            // set when the getter returns below.
            if (m_instance == null)
            {
                Debug.Log("No AudioController found, instantiating.");
                GameObject controllerObject = new GameObject("AudioController");
                controllerObject.AddComponent<AudioController>();
            }
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance != null)
        {
            // A second instance is not assigned and is destroyed, so none piles up across scenes.
            Debug.LogError("Multiple AudioControllers detected. Possible memory leak.");
            Destroy(gameObject);
            return;
        }
        else
        {
            m_instance = this;
        }
        DontDestroyOnLoad(gameObject);
        // Applies the saved preference on startup; with no stored key IsAudioOn reports on.
        SetAudio(IsAudioOn());
    }

    public bool ToggleAudio()
    {
        bool audioOn = !IsAudioOn();
        SetAudio(audioOn);
        return audioOn;
    }

    public void SetAudio(bool on)
    {
        AudioListener.volume = on ? 1f : 0f;
        PlayerPrefs.SetInt(kAudioKey, on ? 1 : 0);
    }

    public bool IsAudioOn()
    {
        // A missing key reads as 1, so audio starts on; any stored value other than 1 counts as
        // off.
        return 1 == PlayerPrefs.GetInt(kAudioKey, 1);
    }
}
