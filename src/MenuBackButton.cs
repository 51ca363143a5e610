/*
 * On click, pops the top menu panel through the scene's MenuTransitionController, or logs an error
 * when none exists.
 */
using UnityEngine;

public class MenuBackButton : MonoBehaviour 
{	
	private void OnClick()
	{
		MenuTransitionController controller = MenuTransitionController.Instance;
		if (controller != null)
			controller.Back();
		else
			Debug.LogError("Missing MenuTransitionController in scene.");
	}
}
