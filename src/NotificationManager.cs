using System;
using UnityEngine;

/// <summary>
/// Singleton that pops up notification frames loaded from Resources: a message with one button, or
/// a confirmation with a dismiss and a confirm button.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    private const string kNotificationFramePath = "Notifications/NotificationFrame";
    private const string kNotificationConfirmationFramePath = "Notifications/NotificationConfirmationFrame";

    private static NotificationManager sInstance;

    public static NotificationManager Instance
    {
        get
        {
            // The first access with no instance creates one.
            SpawnIfNotSpawned();
            return sInstance;
        }
    }

    public static void SpawnIfNotSpawned()
    {
        if (sInstance == null)
        {
            GameObject managerObject = new GameObject(typeof(NotificationManager).Name);
            sInstance = managerObject.AddComponent<NotificationManager>();
        }
    }

    private void Awake()
    {
        // Each new instance replaces the static reference and survives scene loads.
        sInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        // Clearing here lets the next Instance access spawn a fresh object.
        sInstance = null;
    }

    /// <summary>
    /// Shows a message with one button. onClose may be null; the button closes the frame either way.
    /// </summary>
    public void ShowNotification(string message, string buttonText, Action onClose)
    {
        NotificationFrame frame = SpawnFrame<NotificationFrame>(kNotificationFramePath);
        if (frame == null)
        {
            return;
        }

        frame.SetMessage(message);
        frame.SetDismissButtonData(onClose, buttonText);
    }

    /// <summary>
    /// Shows a message with a dismiss and a confirm button. Either action may be null; each button
    /// runs only its own action, then closes the frame.
    /// </summary>
    public void ShowNotificationConfirmation(string message, string dismissText, Action onDismiss, Color dismissColor,
        string confirmText, Action onConfirm, Color confirmColor)
    {
        NotificationConfirmationFrame frame = SpawnFrame<NotificationConfirmationFrame>(kNotificationConfirmationFramePath);
        if (frame == null)
        {
            return;
        }

        frame.SetMessage(message);
        frame.SetDismissButtonData(onDismiss, dismissText, dismissColor);
        frame.SetConfirmButtonData(onConfirm, confirmText, confirmColor);
    }

    /// <summary>
    /// Instantiates the frame prefab at resourcePath into the current scene, so an open frame goes
    /// away with the scene that opened it. Returns null, with an error, if the prefab is missing.
    /// </summary>
    private T SpawnFrame<T>(string resourcePath) where T : NotificationFrame
    {
        GameObject framePrefab = Resources.Load(resourcePath) as GameObject;
        if (framePrefab == null)
        {
            Debug.LogError("Missing notification frame prefab at Resources/" + resourcePath + ".");
            return null;
        }

        GameObject frameObject = Instantiate(framePrefab) as GameObject;
        T frame = frameObject.GetComponent<T>();
        if (frame == null)
        {
            Debug.LogError("Notification frame prefab at Resources/" + resourcePath + " is missing its " + typeof(T).Name + " script.");
            Destroy(frameObject);
        }

        return frame;
    }
}
