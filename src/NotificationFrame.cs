using System;
using UnityEngine;

/// <summary>
/// A notification frame: a message and one dismiss button. Pressing the button runs its callback,
/// then closes the frame.
/// </summary>
public class NotificationFrame : MonoBehaviour
{
    protected static readonly Color kDefaultButtonColor = Color.white;

    [SerializeField]
    private UILabel m_messageLabel;
    [SerializeField]
    private UIButtonDelegate m_dismissButton;
    [SerializeField]
    private UILabel m_dismissButtonLabel;
    [SerializeField]
    private UISprite m_dismissButtonColorerSprite;

    /// <summary>
    /// Null is allowed: dismissing then only closes the frame.
    /// </summary>
    private Action m_onDismiss;

    protected virtual void Awake()
    {
        if (m_dismissButton != null)
        {
            m_dismissButton.SetCallbackDelegate(DismissButtonPressed);
        }
        else
        {
            Debug.LogError("Missing reference to dismiss button on Notification Frame.");
        }

        if (m_messageLabel == null)
        {
            Debug.LogError("Missing reference to message label on Notification Frame.");
        }

        if (m_dismissButtonLabel == null)
        {
            Debug.LogError("Missing reference to dismiss button label on Notification Frame.");
        }
    }

    protected virtual void OnDestroy()
    {
        // Dropped on destroy so the frame keeps no reference to the callback's target.
        m_onDismiss = null;
    }

    private void DismissButtonPressed()
    {
        // The callback runs before the frame closes.
        if (m_onDismiss != null)
        {
            m_onDismiss();
        }

        CloseNotification();
    }

    public void SetMessage(string message)
    {
        if (m_messageLabel != null)
        {
            m_messageLabel.text = message;
        }
    }

    public void SetDismissButtonData(Action dismissDelegate, string buttonText)
    {
        SetDismissButtonData(dismissDelegate, buttonText, kDefaultButtonColor);
    }

    public void SetDismissButtonData(Action dismissDelegate, string buttonText, Color buttonColor)
    {
        // The callback is stored even if the sprite or label is missing. Those parts are skipped
        // without error.
        m_onDismiss = dismissDelegate;
        if (m_dismissButtonColorerSprite != null)
        {
            m_dismissButtonColorerSprite.color = buttonColor;
        }

        if (m_dismissButtonLabel != null)
        {
            m_dismissButtonLabel.text = buttonText;
        }
    }

    /// <summary>
    /// Removes the frame at the end of the frame; the buttons' callbacks are released in OnDestroy.
    /// </summary>
    protected void CloseNotification()
    {
        Destroy(gameObject);
    }
}
