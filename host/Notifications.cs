// The notification frames NotificationManager loads from Resources: a message with a "Dismiss" button, and the
// confirmation frame that adds a "Confirm" button. Each button's label has the button's name.
using UnityEngine;

public static class Notifications
{
    /// <summary>Registers both frames; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
        EngineHost.RegisterResource("Notifications/NotificationFrame", Frame<NotificationFrame>("Notification"));
        GameObject confirmation = Frame<NotificationConfirmationFrame>("Notification Confirmation");
        UIButtonDelegate confirm = Button("Confirm", confirmation, 0.4f);
        // The Confirm button, the label made on it and its sprite fill the confirmation frame's
        // confirm fields, alongside the Dismiss fields that Frame already set.
        Make.Set(confirmation.GetComponent<NotificationConfirmationFrame>(), "m_confirmButton", confirm);
        Make.Set(confirmation.GetComponent<NotificationConfirmationFrame>(), "m_confirmButtonLabel", confirm.GetComponentInChildren<UILabel>());
        Make.Set(confirmation.GetComponent<NotificationConfirmationFrame>(), "m_confirmButtonColorerSprite", confirm.GetComponent<UISprite>());
        // Registered only after its fields are set, so the stored frame carries the Confirm
        // wiring.
        EngineHost.RegisterResource("Notifications/NotificationConfirmationFrame", confirmation);
    }

    /// <summary>
    /// Builds a frame of the given name carrying a T component whose message label and Dismiss
    /// button fields are set by field name. Both frame types share this layout.
    /// </summary>
    private static GameObject Frame<T>(string name) where T : NotificationFrame
    {
        GameObject frame = Make.Go(name);
        // Dismiss sits at x -0.4, mirroring Confirm at 0.4 on the same row.
        UIButtonDelegate dismiss = Button("Dismiss", frame, -0.4f);
        Make.Add<T>(frame,
            "m_messageLabel", Make.Label("Message", frame),
            "m_dismissButton", dismiss,
            "m_dismissButtonLabel", dismiss.GetComponentInChildren<UILabel>(),
            "m_dismissButtonColorerSprite", dismiss.GetComponent<UISprite>());
        return frame;
    }

    private static UIButtonDelegate Button(string name, GameObject frame, float x)
    {
        UIButtonDelegate button = Make.Button(name, frame);
        button.transform.localPosition = new Vector3(x, -0.4f, 0f);
        // The sprite added here is what GetComponent<UISprite> later finds for the colorer-sprite
        // fields.
        button.gameObject.AddComponent<UISprite>();
        Make.Label(name, button.gameObject);
        return button;
    }
}
