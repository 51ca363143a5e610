/*
 * On click, pushes the assigned panel onto the scene's MenuTransitionController stack, or logs an
 * error when no controller is present.
 */
using UnityEngine;

public class MenuTransitionButton : MonoBehaviour 
{
	[SerializeField] private GameObject m_panel;
	
	private void OnClick()
	{
		MenuTransitionController controller = MenuTransitionController.Instance;
		if (controller != null)
			controller.BringIn(m_panel);
		else
			Debug.LogError("Missing MenuTransitionController in scene.");
	}
}
