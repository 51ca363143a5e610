/*
 * Runs the title-screen intro. Start freezes the play button's "PlayIntro" clip on its first
 * frame, puts the logo at its start pose and collapses every menu button to zero scale, then
 * starts StartMainMenu. After one second the coroutine releases the clip, eases the logo's
 * position and scale together, and then snaps the logo and all buttons to their end values.
 */
using UnityEngine;
using System.Collections;

public class AnimateTitleScreen : MonoBehaviour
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
  /// Progress of the logo tween, running from 0 up to 1.
  /// </summary>
  private float T;
  private float Offset;
  Vector3 LogoStartPos = new Vector3( 0f,  0.15f, 1f);
  Vector3 LogoEndPos   = new Vector3( 0f,  0.24f, 1f);
  Vector3 LogoStartScale = new Vector3( 0.1f, 0.05f, 0.05f);
  Vector3 LogoEndScale   = new Vector3( 0.07f,  0.035f, 0.035f);
  /// <summary>
  /// Zero start scales keep these buttons invisible until the logo tween ends.
  /// </summary>
  Vector3 MoreGameStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 MoreGamesEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 GiftsStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 GiftsEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 AchievStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 AchievEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 FaceStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 FaceEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 TwittStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 TwittEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 PrivStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 PrivEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);
  Vector3 SettStartScale = new Vector3( 0f, 0f, 0f);
  Vector3 SettEndScale   = new Vector3( 0.1f, 0.1f, 0.1f);

  public AnimateTitleScreen()
  {
  }

	void Start ()
	{
    PlayBTN.animation.Play("PlayIntro");
    // Playing the clip and then setting speed 0 at time 0 holds it on frame zero; the coroutine
    // later sets speed 1 to let it run.
    PlayBTN.animation["PlayIntro"].speed = 0;
    PlayBTN.animation["PlayIntro"].time = 0;
    Logo.localPosition = LogoStartPos;
    Logo.localScale = LogoStartScale;
    MoreGames.localScale = MoreGameStartScale;
    Gifts.localScale = GiftsStartScale;
    Achievments.localScale = AchievStartScale;
    Facebook.localScale = FaceStartScale;
    Twitter.localScale = TwittStartScale;
    Privacy.localScale = PrivStartScale;
    Settings.localScale = SettStartScale;
    StartCoroutine("StartMainMenu");
  }
  
  private IEnumerator StartMainMenu()
  {
    yield return new WaitForSeconds(1.0f);
    
    PlayBTN.animation["PlayIntro"].speed = 1;
    T = 0;
    
    while(T < 1)
    {
      // At 1.5 per second, T reaches 1 after about 0.67 seconds.
      T += Time.deltaTime * 1.5f;
      // SmoothStep applied twice gives a sharper ease: T = 0.25 becomes 0.156 and then about
      // 0.066.
      Logo.localPosition = Vector3.Lerp(LogoStartPos, LogoEndPos, Mathf.SmoothStep(0, 1f, Mathf.SmoothStep(0, 1f, T)));
      Logo.localScale = Vector3.Lerp(LogoStartScale, LogoEndScale, Mathf.SmoothStep(0, 1f, Mathf.SmoothStep(0, 1f, T)));
      yield return null;
    }
    Logo.localPosition = LogoEndPos;
    Logo.localScale = LogoEndScale;
    // The buttons appear only here, at full size in a single frame, after the logo has settled.
    MoreGames.localScale = MoreGamesEndScale;
    Achievments.localScale = AchievEndScale;
    Facebook.localScale = FaceEndScale;
    Gifts.localScale = GiftsEndScale;
    Twitter.localScale = TwittEndScale;
    Privacy.localScale = PrivEndScale;
    Settings.localScale = SettEndScale;
  }
}
