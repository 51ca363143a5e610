/*
 * Forwards a click on any child level button to one selection delegate. Start registers with every
 * button found under it at that moment, so buttons added later are not hooked.
 */
using UnityEngine;

public class MultiplayerLevelSelectPanel : MonoBehaviour 
{
	private System.Action<LevelData> m_onSelectionMadeDelegate;
	
	private void Start()
	{
		MultiplayerLevelSelectButton[] buttons = GetComponentsInChildren<MultiplayerLevelSelectButton>();
		if(buttons != null)
		{
			foreach(MultiplayerLevelSelectButton button in buttons)
			{
				button.SetPressedCallback(LevelButtonPressed);
			}
		}
	}

	private void OnDestroy()
	{
		m_onSelectionMadeDelegate = null;
	}
	
	private void LevelButtonPressed(LevelData data)
	{
		// Clicks that come before SetOnSelectionMadeDelegate is called are dropped.
		if(m_onSelectionMadeDelegate != null)
		{
			m_onSelectionMadeDelegate(data);
		}
	}
	
	public void SetOnSelectionMadeDelegate(System.Action<LevelData> del)
	{
		m_onSelectionMadeDelegate = del;
	}
}
