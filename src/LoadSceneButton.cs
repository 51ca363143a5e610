/*
 * Loads the scene named in sceneName when the object receives an OnClick message.
 */
using UnityEngine;

public class LoadSceneButton : MonoBehaviour
{
    public string sceneName;

    private void OnClick()
    {
        Application.LoadLevel(sceneName);
    }
}
