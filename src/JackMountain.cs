/*
 * Runs the mountain character: each frame Update casts two short rays down and, on ground, sets
 * the rigidbody's velocity along the slope at m_runSpeed with gravity off; in the air, gravity
 * takes over. Touch, swipe and joystick handlers lead to GoJump, Slide and RunFaster. JumpState,
 * advanced by short Invoke timers, decides whether a press is a ground jump, a double jump or
 * ignored. RunFaster, SlowDown, Stunned and Hit share m_runSpeed and m_speedState, so Stunned and
 * Hit stop the boost before starting SlowDown. Clearing m_isAlive halts Update's steering and all
 * input handling.
 */
using UnityEngine;
using System.Collections;

public class JackMountain : BasePlayerCharacter
{
	public float RunSpeed
	{
		get
		{
			return m_runSpeed;
		}
	}
	/// <summary>
	/// True from a hit until Hit's invulnerability window closes; while it is set, Hurt takes no
	/// HP.
	/// </summary>
	public bool IsOnHurtInvincibility
	{
		get
		{
			return m_isInvincible;
		}
	}

	/// <summary>
	/// Coroutine names are passed as strings to StartCoroutine and StopCoroutine, so each must
	/// match its method name exactly; StopCoroutine by string only stops runs that were started by
	/// string.
	/// </summary>
	private const string kHitCoroutineName = "Hit";

	private const string kDieAnimName = "RunDie";
	private const string kHurtAnimName = "RunHit";
	private const string kRunAnimName = "Run";
	private const string kJumpAnimName = "Jump";
	private const string kDuckAnimName = "Slide";
	private const string kDiveAnimName = "Dive";
	private const string kHangOnChopperAnimName = "HangOnChopper";

	/// <summary>
	/// Invoke looks these methods up by name, so renaming a method silently breaks its timer.
	/// </summary>
	private const string kJustJumpedFunctionName = "JustJumpedOff";
	private const string kJustFellOffFunctionName = "JustFellOff";
	private const string kStunFunctionName = "Stunned";
	private const string kJustSpringBoardedFunctionName = "JustSpringBoarded";

	private const string kRunFastCoroutineName = "RunFaster";
	private const string kSlowDownCoroutineName = "SlowDown";

	private const float kSlideDuration = 1.0f;
	private readonly Vector3 kJumpForce = new Vector3(0,10,0);
	private readonly Vector3 kStunForce = new Vector3(-3, 1, 0);
	private readonly Vector3 kSpringForce = new Vector3(0, 12, 0);

	private const float kHurtInvulnDuration = 1.0f;
	
	private const float kNormalRunSpeed = 5;
	private const float kFastRunSpeed = 7;
	private const float kSlowRunSpeed = 3;

	private const float kSlideColliderHeight = 0.75f;
	private const float kSlideColliderRadius = 0.25f;
	private readonly Vector3 kSlideColliderCenter = new Vector3 ( 0 ,0.5f, 0);

	/// <summary>
	/// Running is grounded. JustFell is a 0.3 s grace after leaving ground, in which a ground jump
	/// is still allowed. JustJumped and JustSpringFromGround are short windows in which Update
	/// won't snap back to Running while the rays still hit. FirstJump allows one double jump,
	/// SpringFromGround jumps as if grounded, and SecondJump and Falling allow none.
	/// </summary>
	private enum JumpState
	{
		Running,
		JustFell,
		Falling,
		JustJumped,
		FirstJump,
		SecondJump,
		JustSpringFromGround,
		SpringFromGround,
	}

	private enum SpeedState
	{
		Normal,
		Fast,
		Slow,
	}

	#region SERIALIZED VARIABLES
	[SerializeField] private GameObject m_runFastEffectPrefab;
	[SerializeField] private Vector3 m_runFastEffectOffset;

	[SerializeField] private AudioSource m_jump1Audio;
	[SerializeField] private AudioSource m_jump2Audio;
	[SerializeField] private AudioClip m_finishLevelAudio;
	
	#endregion

	/// <summary>
	/// The two ground rays start 0.2 to either side of the position, 0.4 apart.
	/// </summary>
	private readonly Vector3 kRunRaycastOffset = new Vector3(.2f, 0, 0);

	#region PRIVATE STUFF
	private GameObject m_runFastEffect;

	private SpeedState m_speedState;
	private JumpState m_jumpState;

	private bool m_isSliding;
	private int m_groundLayer;
	private int m_groundLayerMask;
	private int m_numGroundObjsTouching;
	private Vector3 m_runDirection;
	private Vector3 m_initialInputPos;
	private float m_runSpeed = kNormalRunSpeed;
	

	private bool m_isHurtStunned;
	private bool m_isOverThreshold;

	private CapsuleCollider m_capsuleCollider;
	private float m_originalColliderHeight;
	private float m_originalColliderRadius;
	private Vector3 m_originalColliderCenter;

	private bool m_isTouchingGround;
	#endregion

	//for debug
	void OnDrawGizmos()
	{
		Gizmos.color = m_isTouchingGround ? Color.green : Color.red;
		Gizmos.DrawWireSphere(transform.position , 2);
	}

	protected override void Awake()
	{
		base.Awake();

		//set default animation
		if(m_animation != null)
		{
			m_animation.Play(kRunAnimName);
		}

		//input part
		InputManager.OnInputStart += OnPress;
		InputManager.OnSwipe += OnSwipe;
		InputControllerManager.OnButton1Pressed += JoyButton1Pressed;
		InputControllerManager.OnLeftJoystickXUpdate += JoyXAxisUpdate;
		InputControllerManager.OnLeftJoystickYUpdate += JoyYAxisUpdate;

		//groud part
		m_groundLayer = LayerMask.NameToLayer("MountainGround");
		// Raycast takes a bit mask, so layer n becomes bit n; layer 8 gives 256.
		m_groundLayerMask = 1 << m_groundLayer;

		//collider part
		m_capsuleCollider = GetComponent<CapsuleCollider>();

		// The original shape is kept so Slide can restore it afterwards.
		if(m_capsuleCollider != null)
		{
			m_originalColliderCenter = m_capsuleCollider.center;
			m_originalColliderHeight = m_capsuleCollider.height;
			m_originalColliderRadius = m_capsuleCollider.radius;
		}

		//run fast effect
		if(m_runFastEffectPrefab != null)
		{
			m_runFastEffect = Instantiate(m_runFastEffectPrefab) as GameObject;
			m_runFastEffect.transform.parent = transform;
			m_runFastEffect.transform.localPosition = m_runFastEffectOffset;
			// Parented so it follows the character, and created hidden; RunFaster shows it only
			// during a boost.
			m_runFastEffect.SetActive(false);
		}
	}

	protected override void OnDestroy()
	{
		// Unsubscribes each handler Awake added, so the input events stop calling this object once
		// it is destroyed.
		base.OnDestroy();

		//input part
		InputManager.OnInputStart  -= OnPress;
		InputManager.OnSwipe -= OnSwipe;
		
		InputControllerManager.OnButton1Pressed -= JoyButton1Pressed;
		InputControllerManager.OnLeftJoystickXUpdate -= JoyXAxisUpdate;
		InputControllerManager.OnLeftJoystickYUpdate -= JoyYAxisUpdate;

		}


	protected override void Update()
	{
		base.Update();
		//if not alive, do nothing
		if(!m_isAlive || m_isHurtStunned)
		{
			return;
		}

		//	raycast 2 directions - isTouchingGround
		Ray touchGroundRay = new Ray(transform.position + kRunRaycastOffset, Vector3.down);
		Ray touchGround2Ray = new Ray(transform.position - kRunRaycastOffset, Vector3.down);

		Debug.DrawRay(transform.position + kRunRaycastOffset, Vector3.down * .2f);
		Debug.DrawRay(transform.position - kRunRaycastOffset, Vector3.down * .2f);

		RaycastHit hitInfo;
		// Grounded if either ray hits ground within 0.2. The || skips the second ray when the
		// first hits, so hitInfo holds the first ray's hit, or the second's when only it hits.
		m_isTouchingGround = Physics.Raycast(touchGroundRay, out hitInfo, .2f, m_groundLayerMask) ||
			Physics.Raycast(touchGround2Ray, out hitInfo, .2f, m_groundLayerMask);
		
		//	if both hit - calculate correct run direction to be perpendecular to ground normal, then set runDirection
		if(m_isTouchingGround &&
		   m_jumpState != JumpState.JustJumped &&
		   m_jumpState != JumpState.JustSpringFromGround)
		{
			// A slide keeps its own animation instead of the run clip.
			if(m_animation != null && !m_isSliding)
			{
				m_animation.Play(kRunAnimName);
			}
			m_jumpState = JumpState.Running;
			
			//		newRunDirreciton = atan2( hit.y, hit.x) - PI/2
			Vector3 normal = hitInfo.normal;
			// The run direction is the surface normal turned 90 degrees clockwise. A flat normal
			// (0,1) gives angle π/2, runAngle 0 and direction (1,0); a downhill normal (0.6,0.8)
			// gives (0.8,-0.6).
			float angle = Mathf.Atan2(normal.y, normal.x);
			float runAngle = angle - Mathf.PI / 2;
			
			var newRunDir = new Vector3(Mathf.Cos(runAngle),Mathf.Sin(runAngle) ,0);
			
			m_runDirection = newRunDir;
			
			//		set rigidbody velocity = newRunDir * runSpeed;
			var velocity = m_runDirection * m_runSpeed;
			
			// With gravity off, the assigned velocity stays exactly along the slope until the next
			// frame sets it again.
			rigidbody.useGravity = false;
			
			rigidbody.velocity = velocity;
		}
		//	else falling
		else
		{
			// Only a run that leaves the ground starts the grace timer; a slide that loses the
			// ground stays in Running until it ends.
			if(m_jumpState == JumpState.Running && !m_isSliding)
			{
				//		set state to Falling
				m_jumpState = JumpState.JustFell;

				Invoke(kJustFellOffFunctionName, .3f);
			}

			rigidbody.useGravity = true;
		}
	}

	void JustFellOff()
	{
		// The check drops the timer when a jump or a landing changed the state during the 0.3 s.
		if(m_jumpState == JumpState.JustFell)
		{
			m_jumpState = JumpState.Falling;
		}
	}
	void JustJumpedOff()
	{
		// Runs 0.1 s after a ground jump. If a swipe cancelled the jump or a double jump came
		// first, the state has moved on and no first-jump animation or sound plays.
		if(m_jumpState == JumpState.JustJumped)
		{
			if(m_animation != null)
			{
				// Stop rewinds a running jump clip so the crossfade starts it from the beginning.
				if(m_animation.IsPlaying(kJumpAnimName))
				{
					m_animation.Stop();
				}

				m_animation.CrossFade(kJumpAnimName, .1f);
			}
			if(m_jump1Audio != null)
			{
				m_jump1Audio.Play();
			}

			
			m_jumpState = JumpState.FirstJump;
		}
	}

	void JustSpringBoarded()
	{
		if(m_jumpState == JumpState.JustSpringFromGround)
		{
			m_jumpState = JumpState.SpringFromGround;
		}
	}

	void JoyButton1Pressed ()
	{

        // Joystick input is ignored while paused; a missing game manager counts as not paused.
        if( BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused )
        {
            return;
        }

		GoJump();
	}

	void JoyXAxisUpdate(float axisInput)
	{

        if( BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused )
        {
            return;
        }

		// Only from normal speed, so repeated axis updates don't restart the 3 s boost or cut a
		// slow-down short.
		if(!m_isAlive || m_isHurtStunned || m_speedState != SpeedState.Normal)
		{
			return;
		}

		if(axisInput > 0.5f)
		{
			StartCoroutine(kRunFastCoroutineName);
		}
	}

	void JoyYAxisUpdate (float axisInput)
	{

        if( BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused )
        {
            return;
        }

		if(!m_isAlive || m_isHurtStunned)
		{
			return;
		}

		// Pushing the stick down slides only while grounded.
		if(axisInput < -0.5f && m_isTouchingGround)
		{
			StartCoroutine(Slide());
		}
	}

	void OnPress (Vector3 inputPos)
	{
		// Every touch start tries to jump; a swipe that follows is handled by OnSwipe, which can
		// undo this jump.
		GoJump();
	}

	void OnSwipe (Vector3 startPos, Vector3 endPos)
	{
		if(!m_isAlive || m_isHurtStunned)
		{
			return;
		}

		// A swipe counts only within the 0.1 s after a ground jump. The press that began the swipe
		// has already jumped, so the jump is undone by zeroing vertical speed and returning to
		// Running.
		if(m_jumpState == JumpState.JustJumped)
		{
			var velocity = rigidbody.velocity;
			velocity.y = 0;
			rigidbody.velocity = velocity;

			m_jumpState = JumpState.Running;

			// Horizontal when x travel beats y travel, and a tie slides. The sign isn't checked,
			// so a swipe from (0,0) to (-50,10) also runs fast.
			if(System.Math.Abs(startPos.x - endPos.x) > System.Math.Abs(startPos.y- endPos.y))
			{
				//horizontal
				if(m_speedState == SpeedState.Normal)
				{
					StartCoroutine(kRunFastCoroutineName);
				}
			}
			else 
			{
				//vertical
				StartCoroutine(Slide());
			}
		}
	}

	void GoJump ()
	{
		//if not alive do nothing
		if(!m_isAlive || m_isHurtStunned)
		{
			return;
		}

		// Ground jump: allowed on ground, in the 0.3 s after running off an edge, or after a
		// springboard.
		if(m_isTouchingGround || 
		   m_jumpState == JumpState.JustFell ||
		   m_jumpState == JumpState.JustSpringFromGround ||
		   m_jumpState == JumpState.SpringFromGround)
		{
			//else just jump
			Jump();
			// The 0.1 s JustJumped window keeps Update from treating the still-near ground as a
			// landing and lets OnSwipe cancel this jump.
			m_jumpState = JumpState.JustJumped;
			Invoke(kJustJumpedFunctionName, .1f);
		}
		else if(m_jumpState == JumpState.FirstJump || m_jumpState == JumpState.JustJumped)
		{
			//else jump again
			m_jumpState = JumpState.SecondJump;
			Jump();
			if(m_jump2Audio != null)
			{
				m_jump2Audio.Play();
			}

			if(m_animation != null)
			{
				if(m_animation.IsPlaying(kJumpAnimName))
				{
					m_animation.Stop();
				}
				m_animation.CrossFade(kJumpAnimName, .1f);
			}
		}
	}

	void Jump()
	{
		//vertical velocity = 0
		var velocity = rigidbody.velocity;
		velocity.y = 0;
		rigidbody.velocity = velocity;

		//jump force
		rigidbody.AddForce(kJumpForce, ForceMode.VelocityChange);
	}

	public override void Respawn(Vector3 position)
	{
		transform.position = position;
		rigidbody.AddForce(Vector3.down, ForceMode.Force);

		m_isAlive = true;
		//set default animation
		if(m_animation != null)
		{
			m_animation.Play(kRunAnimName);
		}
	}

	public void Stun()
	{
		// Stopping and then starting by name restarts the 0.5 s stun instead of running two at
		// once.
		StopCoroutine(kStunFunctionName);

		StartCoroutine(kStunFunctionName);
	}

	IEnumerator Stunned()
	{
		m_isHurtStunned = true;

		// SlowDown restarts for its full 1.5 s. The effect is hidden here because the stopped
		// RunFaster never reaches its own cleanup.
		StopCoroutine(kSlowDownCoroutineName);
		StopCoroutine(kRunFastCoroutineName);
		StartCoroutine(kSlowDownCoroutineName);
		m_runFastEffect.SetActive(false);

		if(m_animation != null)
		{
			m_animation.CrossFade(kHurtAnimName, .1f);
			m_animation.CrossFadeQueued(kRunAnimName, .3f);
			// A fast run cancelled above never resets its run speed-up.
			m_animation[kRunAnimName].speed = 1;
		}

		// A grounded stun gets the same 0.3 s grace as running off an edge.
		if(m_jumpState == JumpState.Running)
		{
			m_jumpState = JumpState.JustFell;
			Invoke(kJustFellOffFunctionName, .3f);
		}

		rigidbody.useGravity = true;
		// Clearing velocity makes the knockback exactly (-3, 1, 0); Update skips while stunned, so
		// this isn't overwritten for 0.5 s.
		rigidbody.velocity = Vector3.zero;

		rigidbody.AddForce(kStunForce, ForceMode.VelocityChange);

		yield return new WaitForSeconds(.5f);
		m_isHurtStunned = false;
	}

	public IEnumerator RunFaster()
	{
		StopCoroutine(kSlowDownCoroutineName);
		m_runFastEffect.SetActive(true);
		m_speedState = SpeedState.Fast;
		m_runSpeed = kFastRunSpeed;
		// The run clip plays at 1.5x speed for the boost.
		m_animation[kRunAnimName].speed = 1.5f;

		// After 3 s every boosted value is put back. Stunned and Hit stop this coroutine early and
		// reset the effect and clip speed themselves.
		yield return new WaitForSeconds(3);
		
		m_runFastEffect.SetActive(false);
		m_animation[kRunAnimName].speed = 1;
		m_runSpeed = kNormalRunSpeed;
		m_speedState = SpeedState.Normal;
	}

	IEnumerator Slide()
	{
		// While set, Update neither replays the run animation nor marks a fall.
		m_isSliding = true;

		if(m_animation != null)
		{
			m_animation.CrossFade(kDuckAnimName, .2f);
		}

		if(m_capsuleCollider != null)
		{
			// Shrunken capsule: center 0.5 up, height 0.75, radius 0.25, held for kSlideDuration.
			m_capsuleCollider.center = kSlideColliderCenter;
			m_capsuleCollider.height = kSlideColliderHeight;
			m_capsuleCollider.radius = kSlideColliderRadius;
		}
		
		yield return new WaitForSeconds(kSlideDuration);

		// now check so he won't die if we go back to original collider
		while(Physics.Raycast(transform.position, transform.up, 2, m_groundLayerMask))
		{
			// Rechecks once per frame, casting 2 units up along transform.up from the position.
			yield return null;
		}

		if(m_capsuleCollider != null)
		{
			m_capsuleCollider.center = m_originalColliderCenter;
			m_capsuleCollider.height = m_originalColliderHeight;
			m_capsuleCollider.radius = m_originalColliderRadius;
		}
		
		
		if(m_animation != null)
		{
			m_animation.CrossFade(kRunAnimName, .2f);
		}

		m_isSliding = false;
	}

	public void Die()
	{
		// Repeated calls do nothing once the character is dead.
		if(!m_isAlive)
		{
			return;
		}

		Debug.Log("Die()");
		m_isAlive = false;

		rigidbody.velocity = Vector3.zero;
		// Zero velocity plus Sleep halts the body; with m_isAlive false, Update no longer drives
		// it.
		rigidbody.Sleep();

		if(m_animation != null)
		{
			m_animation.CrossFade(kDieAnimName, .3f);
		}
	}

	IEnumerator Hit()
	{
		// This flag blocks HP loss in Hurt for kHurtInvulnDuration.
		m_isInvincible = true;
		
		StopCoroutine(kSlowDownCoroutineName);
		StopCoroutine(kRunFastCoroutineName);
		m_runFastEffect.SetActive(false);
		StopCoroutine(kStunFunctionName);
		// The stun stopped here never reaches its own end, so its flag is cleared with it.
		m_isHurtStunned = false;
		StartCoroutine(kSlowDownCoroutineName);

		if(m_animation != null)
		{
			m_animation.CrossFade(kHurtAnimName, .1f);
			m_animation.CrossFadeQueued(kRunAnimName, .3f);
			// A fast run cancelled above never resets its run speed-up.
			m_animation[kRunAnimName].speed = 1;
		}

		if(m_characterMaterial != null)
		{
			// Loops a pulse that lowers green and blue to 0.5, 0.1 s each way, for the
			// invulnerability window.
			iTween.ColorTo(m_characterMaterial,
			               iTween.Hash("g",0.5f ,
			            "b",0.5f,
			            "looptype", iTween.LoopType.pingPong,
			            "easetype", iTween.EaseType.easeInOutSine,
			            "time", .1f));
		}

		yield return new WaitForSeconds(kHurtInvulnDuration);
		
		//if not in super jack, unaffect him from hit
		if(!m_isSuperJackActive)
		{
			if(m_characterMaterial != null)
			{
				iTween.ColorTo(m_characterMaterial,
				               iTween.Hash("g", 1f, 
				            "b", 1f,
				            "easetype", iTween.EaseType.easeInOutSine,
				            "time", .1f));
			}

			m_isInvincible = false;
		}
	}

	IEnumerator SlowDown()
	{
		// 1.5 s at speed 3; Update applies m_runSpeed on each grounded frame.
		m_speedState = SpeedState.Slow;
		m_runSpeed = kSlowRunSpeed;
		yield return new WaitForSeconds(1.5f);
		m_runSpeed = kNormalRunSpeed;
		m_speedState = SpeedState.Normal;
	}

	public override void Hurt (int damage)
	{
		// base.Hurt runs even when invincible; only the HP loss and the Hit or death reaction are
		// gated.
		base.Hurt(damage);
		
		if(!m_isInvincible)
		{
			int remainingHP = BaseGameManager.Instance.CharacterLoseHP(damage);

			//if still not dead, hurt
			if(remainingHP > 0)
			{
				StopCoroutine(kHitCoroutineName);
				StartCoroutine(kHitCoroutineName);
			}
			//else death
			else
			{
				Die();
			}
		}
	}

	public void GetCaughtByHelicopter()
	{
		//if not alive do nothing
		if(!m_isAlive)
		{
			return;
		}

		m_isAlive = false;

		rigidbody.velocity = Vector3.zero;
		rigidbody.Sleep();

		if(m_animation != null)
		{
			// Unlike Die, no death animation plays; the current clip just stops.
			m_animation.Stop();
		}
	}

	public void StartOnHelicopter(Transform heliParentObj)
	{
		//no rigidbody
		rigidbody.isKinematic = true;
	

		//attached to helicopter parent
		transform.parent = heliParentObj;

		//set correct rotation and position
		transform.localRotation = Quaternion.Euler(new Vector3 (180,90,90));
		transform.localPosition = Vector3.zero;

		//we are not alive
		m_isAlive = false;

		//invoke jumping off
		//at least invoke for 2 secs
		Invoke("JumpOff",2);
	}

	void JumpOff()
	{
		if(m_animation != null)
		{
			m_animation.CrossFade(kJumpAnimName, .1f);
		}
		//no transform parent
		transform.parent = null;

		//set to 0 z
		var posIJustWant = transform.position;
		// Back onto the z = 0 plane; run direction has no z part, so the run stays on it.
		posIJustWant.z = 0;
		transform.position = posIJustWant;

		//we are alive
		m_isAlive = true;

		//add force
		rigidbody.isKinematic = false;

		rigidbody.AddForce(Vector3.forward, ForceMode.Impulse);

		//set fall state
		m_jumpState = JumpState.Falling;

	}
	public void Bounce()
	{
		// The same push as a jump but with no state change, so JumpState stays as it was.
		Jump();
	}
	public void Pitfall()
	{
		// Draining kMaxHealth leaves no HP whatever remained; Die does nothing if already dead.
		BaseGameManager.Instance.CharacterLoseHP(BaseGameManager.kMaxHealth);
		Die();
	}

	public void Dive()
	{
		if(m_animation != null)
		{
			m_animation.Play(kDiveAnimName);
		}
	}

	public void SpringBounce()
	{
		// Only a grounded spring opens the 0.2 s window that keeps Update from snapping back to
		// Running; an airborne spring keeps its JumpState.
		if(m_isTouchingGround)
		{
			m_jumpState = JumpState.JustSpringFromGround;
			Invoke(kJustSpringBoardedFunctionName, 0.2f);
		}

		if(m_animation != null)
		{
			m_animation.CrossFade(kJumpAnimName, 0.3f);
		}

		var velocity = rigidbody.velocity;
		velocity.y = 0;
		rigidbody.velocity = velocity;
		
		// With y zeroed, upward speed becomes exactly 12.
		rigidbody.AddForce(kSpringForce, ForceMode.VelocityChange);
	}

	public void FinishLevel()
	{
		if(m_finishLevelAudio != null)
		{
			AudioSource.PlayClipAtPoint(m_finishLevelAudio, Vector3.zero);
		}

		// Stops Update and input, while the body keeps its velocity for 2 s until EndLevelStop
		// halts it.
		m_isAlive = false;

		Invoke("EndLevelStop", 2);

		m_animation.Stop();
	}

    void EndLevelStop( )
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.Sleep();
    }
}
