/*
 * Adds a confirm button to NotificationFrame. Awake hooks the button to ConfirmButtonPressed and
 * logs any missing references before base setup. SetConfirmButtonData stores the action and sets
 * the label text and color. Pressing the button runs the stored action, if any, and then closes
 * the frame.
 */
using System;
using UnityEngine;

/// <summary>
/// A notification frame with a confirm button.
/// </summary>
public class NotificationConfirmationFrame : NotificationFrame
{
    [SerializeField]
    private UIButtonDelegate m_confirmButton;
    [SerializeField]
    private UILabel m_confirmButtonLabel;
    [SerializeField]
    private UISprite m_confirmButtonColorerSprite;

    private Action m_onConfirm;

    protected override void Awake()
    {
        if (m_confirmButton != null)
        {
            m_confirmButton.SetCallbackDelegate(ConfirmButtonPressed);
        }
        else
        {
            Debug.LogError("Missing reference to confirm button on Notification Frame.");
        }

        if (m_confirmButtonLabel == null)
        {
            Debug.LogError("Missing reference to confirm button label on Notification Frame.");
        }
        base.Awake();
    }

    protected override void OnDestroy()
    {
        // Clearing the action on destroy releases its reference to the caller.
        m_onConfirm = null;
        base.OnDestroy();
    }

    private void ConfirmButtonPressed()
    {
        if (m_onConfirm != null)
        {
            // The action runs before CloseNotification, while the frame is still open.
            m_onConfirm();
        }

        CloseNotification();
    }

    public void SetConfirmButtonData(Action confirmDelegate, string buttonText)
    {
        // Falls back to kDefaultButtonColor.
        SetConfirmButtonData(confirmDelegate, buttonText, kDefaultButtonColor);
    }

    public void SetConfirmButtonData(Action confirmDelegate, string buttonText, Color buttonColor)
    {
        // Replaces any earlier action rather than adding to it; passing null makes the button only
        // close the frame.
        m_onConfirm = confirmDelegate;
        if (m_confirmButtonColorerSprite != null)
        {
            m_confirmButtonColorerSprite.color = buttonColor;
        }

        if (m_confirmButtonLabel != null)
        {
            m_confirmButtonLabel.text = buttonText;
        }
    }
}
