// Stand-in for NGUI's UIRoot: the top of a UI; its virtual screen height (fixed-size scaling).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight { get { return manualHeight; } }
}
