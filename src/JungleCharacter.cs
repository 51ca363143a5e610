using UnityEngine;
using System.Collections;

/// <summary>
/// Player character that hangs on, climbs and jumps between vines. rootVine and attachedLink are
/// only valid once isInitialJump is false, so every path that reads them checks that flag first.
/// </summary>
public class JungleCharacter : BasePlayerCharacter
{
	// The AudioClip to be played when jumping a vine
	[SerializeField]
	AudioClip m_jumpClip;
	// The AudioClip to be played when catching a vine
	[SerializeField]
	AudioClip m_catchVineClip;
	
	// The offset from the attached link so that the character is not centered on the link
	[SerializeField]
	Vector3 m_vineHangOffset;

	// The AudioClip to be played when the player successfully catches the rope
	[SerializeField]
	AudioClip m_heliLandSuccessClip;
	
	// The AudioSource that plays the jump audio clip
	AudioSource m_jumpAudioSource;
	// The AudioSource that plays the catch vine audio clip
	AudioSource m_catchVineAudioSource;
	
	// The main camera
	GameObject mainCamera;
	// The location that the screen was touched
	Vector3 touchStartLoc;
	// The location that the touch ended
	Vector3 touchEndLoc;
	// The location that the character spawns upon respawn
	Vector3 originalSpawnPoint;
	
	// The speed that the player is swiping
	float swipeSpeed;
	// The average speed of the player swiping
	float swipeSpeedAvg;
	// The amount of momentum built up from swiping the screen
	float chargeMomentum;
	// The speed of the root vine that the player has jumped from
	float vineSpeed;
	
	// The vine link that the character is attached to
	VineLink attachedLink;
	// The last vine grabbed
	GameObject savedVine;
	// The number of times the player has swiped the screen
	int swipeSpeedMeasurements;
	
	// The Vine script on the ROOT vine.  This is used to ensure colliders are toggled
	// off on the correct vine
	Vine rootVine;
	
	private const string kClimbDownAnimName = "ClimbDown",
						 kClimbUpAnimName = "ClimbUp",
						 kFallOffRopeAnimName = "FallOffRope",
						 kHitByBladesAnimName = "HitByBlades",
						 kSwingJumpAnimName = "Swing_Jump",
						 kSwingBackAnimName = "SwingBack",
						 kSwingForwardAnimName = "SwingForward",
						 kSwingHitAnimName = "SwingHit",
						 kHangOnChopper = "HangOnChopper";
	
	// Whether or not the character is in flight
	public bool isInFlight;
	// Whether or not the character is hanging on the last vine waiting for the helicopter
	bool isWaitingForHeli;
	// Whether or not the character is on the initial jump from the train to the first vine
	bool isInitialJump;
	// Whether or not the character is climbing up/down the chain of vines
	bool isClimbing;
	
	public bool isAlive { get { return m_isAlive; } set { m_isAlive = value; } }
	
#region Begin Default MonoBehaviour Functions
	/*
	 * This method is called when the character is first created.  It sets the mainCamera 
	 * reference and adds actions to the input/joystick managers.
	 */
	protected override void Awake()
	{
		base.Awake();
		
		// Set the jump clip and get the AudioSource component
		if(m_jumpClip != null)
		{
			// Add an Audio source component to play the clip
			m_jumpAudioSource = gameObject.AddComponent<AudioSource>();
			
			m_jumpAudioSource.clip = m_jumpClip;
		}
		
		// Set the catch vine clip and get the AudioSource componenet
		if(m_catchVineClip != null)
		{
			// Add an Audio source component to play the clip
			m_catchVineAudioSource = gameObject.AddComponent<AudioSource>();
			
			m_catchVineAudioSource.clip = m_catchVineClip;
		}
		
		// Add actions to the input manager
		InputManager.OnTap += OnTap;
		InputManager.OnInputStart += OnInputStart;
		InputManager.OnInputHold += OnInputHold;
		
		// These are static events, so each += here is matched by a -= in OnDestroy. Without that,
		// a destroyed character would still receive input.
		InputControllerManager.OnButton1Pressed += JoyButton1Pressed;
		InputControllerManager.OnLeftJoystickYUpdate += JoyYAxisUpdate;
		
		// Set the original spawn point to the starting position of the jungle character
		originalSpawnPoint = transform.position;
		
		// Set the main camera reference
		mainCamera = Camera.main.gameObject;
		
		// The first jump is launched from the spawn point with no vine, so jumping and climbing
		// must not touch rootVine or attachedLink yet.
		isInitialJump = true;
	}

	/*
	 * This method is called when the character is destroyed.  It removes all of the actions
	 * added to the input/joystick managers.
	 */
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Remove the actions from the input manager
		InputManager.OnTap -= OnTap;
		InputManager.OnInputStart -= OnInputStart;
		InputManager.OnInputHold -= OnInputHold;

		InputControllerManager.OnButton1Pressed -= JoyButton1Pressed;
		InputControllerManager.OnLeftJoystickYUpdate -= JoyYAxisUpdate;
		
	}
#endregion
	
#region Begin Input Delegate Functions
	/*
	 * This method is called when the player presses joystick button 1 on the protozoid controller.
	 * The character jumps off the vine.
	 */
	void JoyButton1Pressed()
	{
		// If the game is paused, then exit immediately
		if(BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused)
		{
			return;	
		}
		
		Jump();
	}
	
	/*
	 * This method is called when the player moves the joystick on the protozoid controller.
	 * The character climbs up or down the chain of vines.
	 */
	void JoyYAxisUpdate(float axisInput)
	{		
		// If the game is paused, then exit immediately
		if(BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused)
		{
			return;	
		}
		
		// Climbing needs a vine to hang on, and isClimbing allows only one climb coroutine at a
		// time.
		if(m_isAlive && !isClimbing && !isInFlight && !isInitialJump)
		{
			if(axisInput < 0)
			{
				StartCoroutine(MoveDownLink());
			}
			else if(axisInput > 0)
			{
				StartCoroutine(MoveUpLink());
			}
		}
	}
	
	/*
	 * This method is called when the player taps on the screen.  The character jumps off the vine.
	 */
	void OnTap(Vector3 inputPos)
	{
		Jump();
	}

	/*
	 * This method is called when the player presses on the screen.
	 */
	void OnInputStart(Vector3 startPos)
	{
		touchStartLoc = startPos;
	}

	/*
	 * This method is called when the player holds on on the screen.  If the player is swiping up/down
	 * then the character climbs up/down the chain of vines.
	 */
	void OnInputHold(Vector3 inputPos)
	{		
		if(m_isAlive && !isClimbing && !isInFlight && !isInitialJump)
		{
			// A vertical drag of more than 50 units climbs one step. Resetting the start point
			// means a long drag climbs again for every further 50 units.
			if(inputPos.y > touchStartLoc.y + 50)
			{
				StartCoroutine(MoveUpLink());
				
				touchStartLoc = inputPos;
			}
			else if(inputPos.y < touchStartLoc.y - 50)
			{
				StartCoroutine(MoveDownLink());
				
				touchStartLoc = inputPos;
			}
		}
	}
#endregion

	/*
	 * This method causes the character to jump off the vine.
	 */
	void Jump()
	{
		// isWaitingForHeli blocks jumping off the last vine while the character waits for the
		// rope; a dead character, fallen off with isInFlight cleared, does not jump.
		if(m_isAlive && !isInFlight && !isWaitingForHeli)
		{
			m_animation.CrossFade(kSwingJumpAnimName, 0.2f);
			// Unparent before turning on physics, or the character would keep following the
			// swinging link.
			transform.parent = null;
			isInFlight = true;
			rigidbody.useGravity = true;

			if(!isInitialJump)
			{
				// Lower links (higher linkNum) throw further. For example, momentum 10 on link 4
				// gives 10 * 4 * 0.4 = 16, so the forward force is 341.
				vineSpeed = rootVine.momentum * attachedLink.linkNum * 0.4f;
				rootVine.JumpOff();
			}
			else
			{
				// The jump from the spawn point always uses 100, giving a forward force of 425.
				vineSpeed = 100;
			}
			
			rigidbody.AddRelativeForce(325 + vineSpeed, 80, 0f);
			transform.rotation = Quaternion.Euler(Vector3.zero);
			
			// Play the jump clip
			if(m_jumpAudioSource != null)
			{
				m_jumpAudioSource.Play();
			}
		}
	}
	
	/*
	 * This method causes the character to "bounce" off the hippo.
	 */
	public void HippoBounce()
	{
		mainCamera.SendMessage ("MoveTo", transform.position.x);
		// Vertical velocity is zeroed so the bounce height does not depend on how fast the
		// character was falling.
		rigidbody.velocity = Vector3.Scale(rigidbody.velocity, new Vector3(1f, 0f, 1f));
		rigidbody.AddForce(0f, 600, 0f);
	}
		
	/*
	 * This method causes the character to take damage, and if it is not invincible and still alive,
	 * starts the hit sequence.
	 */
	public override void Hurt(int damage)
	{
		base.Hurt(damage);
		if(!m_isInvincible && m_isAlive)
		{
			StartCoroutine(Hit(damage));
		}
	}
	
	/*
	 * This method causes the character to latch on to a vine.  It animates the character, plays the 
	 * grab audio clip, records the vine and vine link the character is attached to, toggles off the vine
	 * colliders, and moves the character into position.
	 */
	public IEnumerator GrabOn(GameObject vineCollider)
	{
		// If the character is in flight, then latch onto the vine
		if(isInFlight)
		{			
			if(m_catchVineAudioSource != null)
			{
				m_catchVineAudioSource.Play();
			}
			
			isInFlight = false;
			
			m_animation.CrossFade(kSwingForwardAnimName, 0.2f);
			
			// Turn the colliders of the vine being left back on before rootVine is replaced. On
			// the initial jump there is no previous vine.
			if(!isInitialJump)
			{
				rootVine.ToggleColliders(true);
			}
			
			// The collider must be a direct child of a VineLink, and the root of its hierarchy
			// must carry a Vine.
			rootVine = vineCollider.transform.root.GetComponent<Vine>();
			attachedLink = vineCollider.transform.parent.GetComponent<VineLink>();
			savedVine = rootVine.gameObject;
			
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
			// The grabbed vine's colliders stay off until the character lands on another vine, so
			// it cannot be grabbed again while hanging on it.
			vineCollider.SendMessageUpwards("ToggleColliders", false);
			transform.parent = attachedLink.transform;
			vineCollider.SendMessageUpwards("LatchedOn", attachedLink.linkNum);
			// The offset is applied in link space, after parenting.
			transform.localPosition = m_vineHangOffset;
			transform.localRotation = Quaternion.Euler(Vector3.zero);
			isInitialJump = false;
			
			// If this is the last vine, then block jumping for 5 seconds
			if(rootVine.isLastVine)
			{
				isWaitingForHeli = true;
				yield return new WaitForSeconds(5);
				isWaitingForHeli = false;
			}
		}
	}
	
	/*
	 * This method forces the character to grab onto the rope.  It moves the character into position, 
	 * animates the character, and ends the level after 3 seconds.
	 */
	public IEnumerator GrabRope(GameObject rope)
	{
		// If the character is alive
		if(m_isAlive)
		{
			if(m_heliLandSuccessClip != null)
			{
				// PlayClipAtPoint plays from a temporary source at the character.
				AudioSource.PlayClipAtPoint(m_heliLandSuccessClip, transform.position);
			}
			
			m_animation.CrossFade(kHangOnChopper, 0.2f);
			
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
			// With the collider off, nothing can hit the character while it hangs on the rope.
			collider.enabled = false;
			
			// Parenting makes the character move with the rope's parent.
			transform.parent = rope.transform.parent;
			transform.localPosition = new Vector3(-0.3f, 0f, 0f);
			transform.localRotation = Quaternion.Euler(new Vector3(270, 180, 0));
			
			yield return new WaitForSeconds(3);
			
			BaseGameManager.Instance.GameOver(true);
		}
	}
	
	/*
	 * This method causes the character to fall off a rope that it was attached to.
	 */
	void FallOff()
	{
		transform.parent = null;
		isInFlight = false;
		m_animation.CrossFade(kFallOffRopeAnimName, 0.2f);
		rigidbody.collider.enabled = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = true;
	}
	
	/*
	 * This method causes the character to drown.  It moves the character back to the last vine
	 * grabbed before drowning, and if there is none, moves it to the very beginning of the level.
	 */
	public void Drown(int damage)
	{
		if(!m_isAlive)
		{
			return;	
		}
		
		// The character respawns while remaining HP would stay above zero, or in super mode. For
		// example, 3 HP with 1 damage leaves 2, so it respawns.
		if(BaseGameManager.Instance.CharacterHP - damage > 0 || m_isSuperJackActive)
		{
			if(savedVine != null)
			{
				// Respawn must run first: it sets isInFlight, and GrabOn does nothing without it.
				// The saved vine needs at least four links.
				Respawn(savedVine.transform.position);
				StartCoroutine(GrabOn(savedVine.GetComponent<Vine>().vineLinks[3].gameObject));
			}
			else
			{
				// No vine has been grabbed yet, so restart from the initial jump.
				isInitialJump = true;
				rigidbody.useGravity = false;
				rigidbody.velocity = Vector3.zero;
				transform.position = originalSpawnPoint;
				StartOnInitialVine();
			}
			
			// In super mode the character respawns without losing HP.
			if(!m_isSuperJackActive)
			{
				StartCoroutine(Hit(damage));
			}
		}
		else
		{
			// yea ya dead
			StartCoroutine(Hit(damage));
		}
	}
	
	/*
	 * This method places the character on the initial jump off the train to the first vine.
	 */
	public void StartOnInitialVine()
	{
		isInFlight = false;
		isInitialJump = true;
		if(m_animation != null)
		{
			m_animation.Play();
		}
	}
	
	/*
	 * This method causes the character to take damage from the helicopter blades, and plays
	 * the hit by blades animation.
	 */
	public void HitByHelicopterBlades()
	{
		if(!m_isAlive)
		{
			return;	
		}
		
		// Cleared first so repeated blade hits return early.
		m_isAlive = false;
		
		Vector3 dir = Vector3.Normalize(mainCamera.transform.position - transform.position);
		print (dir);
		
		rigidbody.useGravity = false;
		rigidbody.velocity = dir * 12;
		m_animation.Play(kHitByBladesAnimName);
		BaseGameManager.Instance.CharacterLoseHP(BaseGameManager.Instance.CharacterHP);
		// Started by name so that Respawn can cancel it with StopCoroutine(string).
		StartCoroutine("EndLevelStopMoving");
	}
	
	/*
	 * This method causes the character to stop moving after 2 seconds.
	 */
	IEnumerator EndLevelStopMoving()
	{
		yield return new WaitForSeconds(2);
		rigidbody.velocity = Vector3.zero;
		rigidbody.Sleep();
	}
	
	/*
	 * This method causes the character to take damage.  If the character dies from the damage, it
	 * falls off and stops moving.  Otherwise it gets 3 seconds of invincibility, shown by flashing
	 * the character's color.
	 */
	IEnumerator Hit(int damage)
	{
		// Any result at or below zero ends the life.
		if(BaseGameManager.Instance.CharacterLoseHP(damage) <= 0)
		{
			m_isAlive = false;
			FallOff();
			StartCoroutine("EndLevelStopMoving");
		}
		else
		{
			m_isInvincible = true;
			
			// Change the color of the character to show that it is invincible
			iTween.ColorTo(m_characterMaterial, iTween.Hash(
				"g", 0.5f,
				"b", 0.5f,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.easeInOutSine,
				"time", 0.1f));
			
			float startTime = Time.time;
			// Time.time does not advance while timeScale is zero, so a pause extends the 3
			// seconds.
			while(Time.time < startTime + 3)
			{
				yield return null;
			}
			
			// Make the character return to the official colors
			iTween.ColorTo(m_characterMaterial, iTween.Hash(
				"g", 1f,
				"b", 1f,
				"easetype", iTween.EaseType.easeInOutSine,
				"time", 0.1f));
			
			m_isInvincible = false;
		}
		
		yield return null;
	}
	
	/*
	 * This method plays the default swing forward animation. 
	 */
	public void SwingForward()
	{
		m_animation.CrossFade(kSwingForwardAnimName, 0.4f);
	}
	
	/*
	 * This method plays the default swing backward animation. 
	 */
	public void SwingBack()
	{
		m_animation.CrossFade(kSwingBackAnimName, 0.4f);
	}
	
	/*
	 * Causes the character to climb up the chain of vines to the next VineLink over 1/2 second.
	 */
	IEnumerator MoveUpLink()
	{
		// Moves up two links when the link is above 2, otherwise one. For example, link 5 uses
		// index 3 and link 2 uses index 1.
		if(attachedLink.linkNum > 1)	// top link, can only shift down
		{
			isClimbing = true;
			
			GameObject oldLink = attachedLink.gameObject;
			if(attachedLink.linkNum > 2)
			{
				attachedLink = rootVine.vineLinks[attachedLink.linkNum-2].GetComponent<VineLink>();
			}
			else
			{
				attachedLink = rootVine.vineLinks[attachedLink.linkNum-1].GetComponent<VineLink>();
			}
		
			float startTime = Time.time;
			gameObject.transform.parent = attachedLink.transform;
			// The vine is told the new link so its bend follows the character.
			rootVine.attachedLink = attachedLink.linkNum;
			rootVine.SetVineBend();
			
			m_animation.CrossFade(kClimbUpAnimName, 0.2f);
			
			// The Lerp factor reaches 1 after about 0.33 s. Lerp clamps, so the character holds at
			// the target until 0.5 s. A jump ends the loop at once.
			while(Time.time < startTime + 0.5f && !isInFlight)
			{
				transform.position = Vector3.Lerp(oldLink.transform.position, attachedLink.transform.position,
					(Time.time - startTime) * 3);
				// The position is set in world space first, then the hang offset is added in link
				// space.
				transform.localPosition = transform.localPosition + m_vineHangOffset;
				yield return null;
			}
			
			if(!isInFlight)
			{
				if(rootVine.isSwingingForward)
				{
					SwingForward();
				}
				else
				{
					SwingBack();
				}
			}
			
			isClimbing = false;
		}
	}

	/*
	 * Causes the character to climb down the chain of vines to the next VineLink over 1/2 second.
	 */
	IEnumerator MoveDownLink()
	{
		// size - 1 is the lowest link. Moves down two when that stays within it, otherwise one.
		// For example, with size 8, link 5 goes to index 7 and link 6 goes to index 7.
		if(attachedLink.linkNum < rootVine.size - 1)	// bottom link, can only shift up
		{
			isClimbing = true;
			
			GameObject oldLink = attachedLink.gameObject;
			if(attachedLink.linkNum + 2 <= rootVine.size - 1)
			{
				attachedLink = rootVine.vineLinks[attachedLink.linkNum+2].GetComponent<VineLink>();
			}
			else
			{
				attachedLink = rootVine.vineLinks[attachedLink.linkNum+1].GetComponent<VineLink>();
			}
			
			float startTime = Time.time;
			gameObject.transform.parent = attachedLink.transform;
			rootVine.attachedLink = attachedLink.linkNum;
			rootVine.SetVineBend();
			
			m_animation.CrossFade(kClimbDownAnimName, 0.2f);
			
			while(Time.time < startTime + 0.5f && !isInFlight)
			{
				transform.position = Vector3.Lerp(oldLink.transform.position, attachedLink.transform.position,
					(Time.time - startTime) * 3);
				transform.localPosition = transform.localPosition + m_vineHangOffset;
				yield return null;
			}
			
			if(!isInFlight)
			{
				if(rootVine.isSwingingForward)
				{
					SwingForward();
				}
				else
				{
					SwingBack();
				}
			}
			
			isClimbing = false;
		}
	}

	public override void Respawn(Vector3 pos)
	{
		// Cancels a pending freeze left over from a previous death. isInFlight is set so the
		// following GrabOn latches on; without one, Jack waits at pos for the initial jump.
		StopCoroutine("EndLevelStopMoving");
		m_isAlive = true;
		isInFlight = true;
		collider.enabled = true;
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		transform.position = pos;
	}
}
