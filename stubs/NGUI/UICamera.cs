// Stand-in for NGUI's UICamera: the event side of NGUI. The host finds the touched object and sends
// the events through Notify; touches that hit no widget go to fallThrough.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Receives the events of touches that hit no collider.</summary>
    public static GameObject fallThrough;

    /// <summary>Sends an NGUI event ("OnPress" true/false, "OnClick" null, "OnDrag" Vector2 delta) to an active object.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
