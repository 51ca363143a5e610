/*
 * On click, restores normal time scale and completes the current level.
 */
using UnityEngine;

public class SkipLevelButton : MonoBehaviour 
{	
	private void OnClick() 
	{
		Time.timeScale = 1.0f;
		BaseGameManager.Instance.CompleteLevel();
	}
}
