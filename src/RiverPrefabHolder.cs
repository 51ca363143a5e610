using UnityEngine;

public class RiverPrefabHolder : MonoBehaviour
{
    public Checkpoint m_checkpointPrefab;
    public GameObject m_riverAd;
    public GameObject[] m_backgroundPrefabs;

    /// <summary>
    /// Set in Awake and cleared on destroy so a stale reference is not kept across scenes.
    /// </summary>
    private static RiverPrefabHolder sInstance;

    /// <summary>
    /// Property to retrieve instance of RiverPrefabHolder in the current scene.
    /// </summary>
    public static RiverPrefabHolder Instance
    {
        get
        {
            if (sInstance == null)
            {
                // Attempt to find in scene.
                sInstance = FindObjectOfType(typeof(RiverPrefabHolder)) as RiverPrefabHolder;

                // Error if we cant find it
                if (sInstance == null)
                {
                    Debug.LogError("Missing RiverPrefabHolder in this scene.");
                }
            }
            return sInstance;
        }
    }

    void Awake()
    {
        sInstance = this;
    }

    // Called when this object is destroyed.
    void OnDestroy()
    {
        sInstance = null;
    }
}
