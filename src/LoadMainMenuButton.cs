/*
 * On click, asks the LevelChanger singleton to load the main menu.
 */
using UnityEngine;

public class LoadMainMenuButton : MonoBehaviour {
	void OnClick () {
		LevelChanger.Instance.LoadMainMenu();
	}
}
