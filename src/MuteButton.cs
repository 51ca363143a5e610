/*
 * Shows whether audio is on and flips it on click, labelling the button with the state
 * AudioController reports.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour
{

    private const string kOnText = "On";
    private const string kOffText = "Off";

	[SerializeField] private UILabel m_onOffLabel;

	private void Awake()
	{
		if (m_onOffLabel == null)
		{
            Debug.LogError("Mute button missing reference to it's On/Off label.");
		}
		else
		{
			m_onOffLabel.text = AudioController.Instance.IsAudioOn() ? kOnText : kOffText; 
		}
	}

	private void OnClick()
	{
		// ToggleAudio's return value is taken as the new state: true shows On, false shows Off.
		m_onOffLabel.text = AudioController.Instance.ToggleAudio() ? kOnText : kOffText; 
	}
}
