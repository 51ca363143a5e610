/*
 * Base for notifications that outlive a scene change and fire once play returns to the menu. Add
 * creates a persistent GameObject holding the subclass. After the next load of the LevelToMenu
 * type, the object calls Notify and then destroys itself.
 */
using System.Collections;
using UnityEngine;

public abstract class EventNotification : MonoBehaviour
{
    protected abstract void Notify();

    public static T Add<T>() where T : EventNotification
    {
        GameObject eventObject = new GameObject("event");
        T notification = eventObject.AddComponent<T>();
        return notification;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private IEnumerator OnLevelWasLoaded(int level)
    {
        yield return null;
        // After any other kind of scene change the object stays alive and checks again on the next
        // load.
        if (LevelChanger.Instance.PreviousSceneChangeType == LevelChanger.SceneChangeType.LevelToMenu)
        {
            Notify();
            Destroy(gameObject);
        }
    }
}
