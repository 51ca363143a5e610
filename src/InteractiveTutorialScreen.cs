/*
 * Makes one button pulse with a looping scale tween. When it is pressed, the screen backs out of
 * the current menu, runs the optional callback set through SetCorrectActionDelegate, and then
 * destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class InteractiveTutorialScreen : MonoBehaviour {

	[SerializeField] UIButtonDelegate m_correctActionButton;

	private System.Action m_onCorrectActionDelegate;

	/// <summary>
	/// This is shared by every instance. The pingpong loop scales the button to 110% and back over
	/// one second each way, ignoring time scale.
	/// </summary>
	private static readonly Hashtable kTweenScaleParams = iTween.Hash(
	   "amount", new Vector3(1.1f, 1.1f, 1.0f),
	   "time", 1.0f,
	   "easetype", iTween.EaseType.easeInOutSine,
	   "looptype", iTween.LoopType.pingPong,
	   "ignoretimescale", true
   );

	void Awake()
	{
		if (m_correctActionButton != null)
		{	
			m_correctActionButton.SetCallbackDelegate(CorrectActionButtonPressed);		
			iTween.ScaleBy(m_correctActionButton.gameObject, kTweenScaleParams);
		}
		else
		{
			Debug.LogError("InteractiveTutorialScreen missing reference to correctActionButton.");
		} 
	} 

	void CorrectActionButtonPressed()
	{
		MenuTransitionController.Instance.Back();
		
		if (m_onCorrectActionDelegate != null)
		{
			m_onCorrectActionDelegate();
		}

		Destroy(gameObject);
	}

	public void SetCorrectActionDelegate( System.Action correctActionDelegate )
	{
		m_onCorrectActionDelegate = correctActionDelegate;
		
	}
}
