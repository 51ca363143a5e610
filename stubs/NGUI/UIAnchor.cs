// Stand-in for NGUI's UIAnchor: marks an object pinned to a screen side; the scripts only read its transform.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
