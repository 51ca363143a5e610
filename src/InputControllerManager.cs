/*
 * Maps controller buttons and left stick axes through MogaInput once per run, then reads them each
 * frame and raises static events that other code subscribes to. Axis events fire only for nonzero
 * values, and button events only on the frame a button goes down.
 */
using UnityEngine;

public class InputControllerManager : MonoBehaviour
{
	/// <summary>
	/// Static so registration happens only once, even when several instances wake or the scene
	/// loads again.
	/// </summary>
	private static bool m_hasRegisteredKeys = false;
	
	public static System.Action<float> OnLeftJoystickXUpdate;
	public static System.Action<float> OnLeftJoystickYUpdate; 
	
	public static System.Action OnStartPressed;
	public static System.Action OnSelectPressed;
	
	public static System.Action OnButton1Pressed = null;
	
	private const string kHorizontalAxisKey = "Horizontal";
	private const string kVerticalAxisKey = "Vertical";
	
	private void Awake()
	{
		if(!m_hasRegisteredKeys)
		{
			print("MOGA Registering!");
			// Register input keys
			MogaInput.RegisterInputKey(KeyCode.JoystickButton0, (int)MogaInputKeyCode.A);
			MogaInput.RegisterInputKey(KeyCode.JoystickButton6, (int)MogaInputKeyCode.Select);
			MogaInput.RegisterInputKey(KeyCode.JoystickButton7, (int)MogaInputKeyCode.Start);
			
			// Register input axes
			MogaInput.RegisterInputAxis(kHorizontalAxisKey, (int)MogaInputAxis.LX);
			MogaInput.RegisterInputAxis(kVerticalAxisKey, (int)MogaInputAxis.LY);
			
			m_hasRegisteredKeys = true;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		float joystickXInput = MogaInput.GetAxis(kHorizontalAxisKey);
		
		if(joystickXInput != 0.0f)
		{
			if(OnLeftJoystickXUpdate != null)
				OnLeftJoystickXUpdate(joystickXInput);
		}
		
		float joystickYInput = MogaInput.GetAxis(kVerticalAxisKey);
		
		if(joystickYInput != 0.0f)
		{
			// The vertical value is negated before it is passed on, so a reading of 0.5 is
			// delivered as -0.5.
			if(OnLeftJoystickYUpdate != null)
				OnLeftJoystickYUpdate(-joystickYInput);
		}
		
		// JoystickButton0 is registered to the A key, and pressing it raises OnButton1Pressed.
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton0)) {
			print("A Pressed");
			if(OnButton1Pressed != null) OnButton1Pressed();
		}
		
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton6))
		{
			if(OnSelectPressed != null) OnSelectPressed();
		}
		
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton7)) {
			print("Start Pressed");
			if(OnStartPressed != null) OnStartPressed();
		}
	}
}
