/*
 * Drives the title screen intro. Start puts the logo and buttons in their first pose and shifts
 * their positions by how much wider the camera is than 4:3. It also holds the play button's intro
 * clip on its first frame and then starts the StartMainMenu coroutine. After a two second hold,
 * the coroutine eases the logo into its corner over about one second while the side buttons pop in
 * one after another. It then releases the play clip and finally shows the privacy and settings
 * buttons. T, Offset and the shifted LogoEndPos are the state the two methods share.
 */
using UnityEngine;
using System.Collections;

public class AnimateTitleScreen_Old : MonoBehaviour
{
	public Camera CameraMainMenuBG;
	public Transform PlayBTN;
	public Transform Logo;
	public Transform MoreGames;
	public Transform Gifts;
	public Transform Achievments;
	public Transform Facebook;
	public Transform Twitter;
	public Transform Privacy;
	public Transform Settings;
	
	/// <summary>
	/// Elapsed intro time in seconds, advanced by frame time, so the loop runs for roughly one
	/// second; 0 is the start pose and 1 or more is the end pose.
	/// </summary>
	float T = 0;
	/// <summary>
	/// Extra width of the camera aspect over 4:3; 0 at 4:3, about 0.444 at 16:9, and negative on
	/// narrower screens.
	/// </summary>
	float Offset = 0;
	
	Vector3 LogoStartPos = new Vector3 (0, 0, 1);
	Vector3 LogoEndPos = new Vector3 (-0.2875f, 0.28f, 1);
	Vector3 LogoStartRot = new Vector3 (90, 0, 180);
	Vector3 LogoEndRot = new Vector3 (80, -30, 180);
	Vector3 LogoStartScale = new Vector3(0.12f, 0.06f, 0.06f);
	Vector3 LogoEndScale = new Vector3(0.05f, 0.025f, 0.025f);
	
	Vector3 MoreGameStartScale = new Vector3 (0, 0, 0);
	Vector3 MoreGamesEndScale = new Vector3 (0.12f, 0.12f, 0.12f);
	Vector3 MoreGamesStartPos = new Vector3(0.3f, 0.34f, 1f);
	
	Vector3 GiftsStartScale = new Vector3 (0, 0, 0);
	Vector3 GiftsEndScale = new Vector3 (1, 1, 1);
	
	Vector3 AchievStartScale = new Vector3 (0, 0, 0);
	Vector3 AchievEndScale = new Vector3 (1, 1, 1);
	
	Vector3 FaceStartScale = new Vector3 (0, 0, 0);
	Vector3 FaceEndScale = new Vector3 (1, 1, 1);
	
	Vector3 TwittStartScale = new Vector3 (0, 0, 0);
	Vector3 TwittEndScale = new Vector3 (1, 1, 1);
	
	Vector3 PrivStartScale = new Vector3(0, 0, 0);
	Vector3 PrivEndScale = new Vector3(0.01f, 0.01f, 0.01f);
	Vector3 PrivStartPos = new Vector3 (-0.56f, -0.25f, 1);
	
	Vector3 SettStartScale = new Vector3(0, 0, 0);
	Vector3 SettEndScale = new Vector3(0.01f, 0.01f, 0.01f);
	Vector3 SettStartPos = new Vector3 (0.56f, -0.25f, 1);
	
	
	// Use this for initialization
	void Start ()
	{
		//animate play button from beginning but at frame 0 so its invisible
		PlayBTN.animation.Play("PlayIntro");
		// Speed 0 with time 0 holds the clip on its first frame until the coroutine sets the speed
		// back to 1.
		PlayBTN.animation["PlayIntro"].speed = 0f;
		PlayBTN.animation["PlayIntro"].time = 0;
		//give initial values to the title sprites so that the animation will build from there
		Logo.localPosition = LogoStartPos;
		Logo.localEulerAngles = LogoStartRot;
		Logo.localScale = LogoStartScale;
		MoreGames.localScale = MoreGameStartScale;
		Privacy.localScale = PrivStartScale;
		Settings.localScale = SettStartScale;
		//to position all the buttons and set them there beginning Positions, positions that they will have at 1.xxx ratios
		Offset = CameraMainMenuBG.aspect - 1.3333334f;
		// Example at 16:9: Offset*0.4 is about 0.178, so Privacy goes to x of about -0.738 and
		// Settings to about 0.738, pushing them toward the wider edges.
		Privacy.localPosition = PrivStartPos + new Vector3(-Offset*0.4f, 0, 0);
		Settings.localPosition = SettStartPos + new Vector3(Offset*0.4f, 0, 0);
		// The end position is shifted here, before the coroutine reads it, so the logo lands in
		// the widened left corner; the start pose stays unshifted.
		LogoEndPos = LogoEndPos + new Vector3(-Offset*0.4f, 0, 0);
		MoreGames.localPosition = MoreGamesStartPos + new Vector3(Offset*0.4f, 0, 0);
		// At 16:9 the play button's scale is 0.15 * (1 + 0.2) = 0.18 and its y is -0.05 + 0.04 =
		// -0.01.
		PlayBTN.localScale = new Vector3(0.15f, 0.15f, 0.15f) * (1 + Offset*0.45f);
		PlayBTN.localPosition = new Vector3(0, -0.05f, 1) + new Vector3(0, Offset*0.09f, 0);
		
		// Start returns at once and the intro runs over later frames inside the coroutine.
		StartCoroutine("StartMainMenu");
	}
	
	
	//using time lerping to animate the title screen
	IEnumerator StartMainMenu()
	{
		yield return new WaitForSeconds(2);
		
		T = 0;
		
		while(T < 1)
		{
			T += Time.deltaTime;
			
			// SmoothStep is applied twice, which eases in and out more sharply than one pass while
			// still mapping 0 to 0 and 1 to 1.
			Logo.localPosition = Vector3.Lerp(LogoStartPos, LogoEndPos, Mathf.SmoothStep(0,1,Mathf.SmoothStep(0, 1, T)));
			Logo.localEulerAngles = Vector3.Lerp(LogoStartRot, LogoEndRot, Mathf.SmoothStep(0,1,Mathf.SmoothStep(0, 1, T)));
			Logo.localScale = Vector3.Lerp(LogoStartScale, LogoEndScale, Mathf.SmoothStep(0,1,Mathf.SmoothStep(0, 1, T)));
			
			// SmoothStep clamps its input, so T*10-5 keeps this button at zero scale until T is
			// 0.5 and at full size from 0.6. Each later button starts 0.1 after the one before, so
			// Twitter grows between 0.9 and 1.0.
			MoreGames.localScale = Vector3.Lerp(MoreGameStartScale, MoreGamesEndScale, Mathf.SmoothStep(0, 1, T*10-5));
			
			Gifts.localScale = Vector3.Lerp(GiftsStartScale, GiftsEndScale, Mathf.SmoothStep(0, 1, T*10-6));
			
			Achievments.localScale = Vector3.Lerp(AchievStartScale, AchievEndScale, Mathf.SmoothStep(0, 1, T*10-7));
			
			Facebook.localScale = Vector3.Lerp(FaceStartScale, FaceEndScale, Mathf.SmoothStep(0, 1, T*10-8));
			
			Twitter.localScale = Vector3.Lerp(TwittStartScale, TwittEndScale, Mathf.SmoothStep(0, 1, T*10-9));
			
			yield return null;
		}
		
		// The last loop pass already used a T of 1 or more, but the logo's end pose is set exactly
		// once more before the play clip resumes.
		Logo.localPosition = LogoEndPos;
		Logo.localEulerAngles = LogoEndRot;
		Logo.localScale = LogoEndScale;
		// Speed 1 lets the play button's intro run on from the frame it was held on.
		PlayBTN.animation["PlayIntro"].speed = 1;
		
		// Privacy and Settings jump to full scale in one step, 0.66 seconds after the play clip
		// resumes, with no easing.
		yield return new WaitForSeconds(0.66f);
		
		Privacy.localScale = PrivEndScale;
		Settings.localScale = SettEndScale;
		
	}
		
	
}
