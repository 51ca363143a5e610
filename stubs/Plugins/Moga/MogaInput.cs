// Stand-in for the MOGA gamepad plug-in (MogaInput, MogaInputKeyCode, MogaInputAxis): no controller
// is ever connected, so no key is down and every axis reads 0.
using UnityEngine;

// Android key codes of the MOGA buttons the game maps.
public enum MogaInputKeyCode
{
    A = 96,
    Start = 108,
    Select = 109
}

// Android motion axes of the MOGA left stick.
public enum MogaInputAxis
{
    LX = 0,
    LY = 1
}

public static class MogaInput
{
    public enum MogaControllerState
    {
        Disconnected,
        Connected
    }

    // Mappings are accepted but never matter: nothing is ever pressed.
    public static void RegisterInputKey(KeyCode key, int mogaKeyCode)
    {
    }

    public static void RegisterInputAxis(string axisName, int mogaAxis)
    {
    }

    public static MogaControllerState GetControllerState()
    {
        return MogaControllerState.Disconnected;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return false;
    }

    public static float GetAxis(string axisName)
    {
        return 0f;
    }
}
