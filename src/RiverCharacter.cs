/*
 * Controls the river-swimming player. Each frame it moves forward along x, and it follows touch
 * drags and the left stick up and down within fixed height limits. It turns swipes, taps and
 * button presses into timed speed boosts, slow-downs and attacks. Breath is a countdown in
 * seconds: the HoldBreath coroutine drains it each frame and reports it to the RiverGameManager,
 * boosts and attacks spend it, GotAir refills it, and at zero the character drowns. One State
 * field and several coroutines started by name decide which actions are accepted, and each
 * coroutine sets normal speed and state again when it ends.
 */
using UnityEngine;
using System.Collections;

public class RiverCharacter : BasePlayerCharacter
{
    // Constants
    private const float kInitialBreathTime = 30.0f; // seconds
    /// <summary>
    /// When breath falls to this level or below, HoldBreath loops the critical warning sound. It
    /// stops the sound again once breath rises above this level.
    /// </summary>
    private const float kBreathCriticalThreshold = 5.0f; // seconds

    private const float kMoveThreshold = 1.0f;

    private const float kVerticalMoveSpeed = 8.0f;
    private const float kHurtInvulnTime = 1.5f;
    private const float kElectricalEffectsTime = 1.0f;
    
    private const float kNormalSwimSpeed = 3.7f;
    private const float kHurtSwimSpeed = 2.0f;
    
    private const float kSlowSwimSpeed = 2f;
    private const float kSlowSwimDuration = 2f;
    private const float kFastSwimSpeed = 6f;
    private const float kFastSwimDuration = 2f;

    private const float kAttackWindUpSpeed = 0.0f;
    private const float kAttackSwimSpeed = 10f;

    /// <summary>
    /// Seconds of breath that an attack costs without breath power. Breath must be strictly greater
    /// than the cost, so at exactly 2 seconds the attack is refused.
    /// </summary>
    private const float kAttackAirPenalty = 2f;
    private const float kSwimFastAirPenalty = 2f;

    /// <summary>
    /// Vertical limits for the swimmer. MoveTo and GetInputWorldPoint both clamp y into the range
    /// -2.5 to 8.2.
    /// </summary>
    private const float kMaxSwimY = 8.2f;
    private const float kMinSwimY = -2.5f;

    private const string kSwimAnimName = "Swim";
    private const string kDrownedAnimName = "Drowned";
    private const string kDrowningAnimName = "Drowning";
    private const string kSwimHitAnimName = "SwimHit";
    private const string kAttackAnimName = "SwimPunch";
    private const string kClimbUpAnimName = "ClimbUp";
    private const string kSkillShotWadingAnimName = "Wading";

    /// <summary>
    /// The breath coroutine is started by name so that StopCoroutine with the same string can end
    /// it from Hit, SkillShotComplete and HitEndLevelVine.
    /// </summary>
    private const string kHoldBreathCoroutine = "HoldBreath";

    // Inspector Variables
    [SerializeField]
    private AudioSource m_breathCriticalAudio;

    [SerializeField]
    private AudioClip m_electrifiedAudioClip;

    [SerializeField]
    private AudioClip m_swimFastAudioClip;

    [SerializeField]
    private GameObject m_electricalDamageEffects;
    
    [SerializeField]
    private Attack m_attackPrefab;

    [SerializeField]
    private GameObject m_swimFastEffectPrefab;

	[SerializeField]
	private Vector3 m_swimFastEffectOffset;

    [SerializeField]
    private GameObject m_HelmetDeepSea;

    [SerializeField]
    private GameObject m_HelmetNeckPiece;

    [SerializeField]
    private AudioClip m_endLevelClip;

    // Variables
    private AudioSource m_swimFastAudioSource;
    private GameObject m_swimFastEffect;

    private Attack m_spawnedAttack;

    /// <summary>
    /// These are the drag anchor values. OnInputStart records where the touch began and where the
    /// player stood at that moment, and OnInputHold moves the player by the touch's offset from
    /// that start point.
    /// </summary>
    private float m_initInputPosY;
    private float m_initInputPlayerPositionY;

    /// <summary>
    /// The hurt tween ping-pongs the material's green and blue channels between their current value
    /// and 0.5 every 0.1 seconds, which makes the character flash. The return tween brings both
    /// channels back to 1.
    /// </summary>
    private Hashtable m_hurtFlashParams;
    private Hashtable m_returnToNormalParams;

    private float m_swimSpeed;
    private bool m_isSwimmingForward = true;

    private float m_airSupply;

    private float m_breathTime;
    private bool m_isBreathing;

    private bool m_inSkillShot;

    /// <summary>
    /// Boosting and slowing start only from Normal. Attack is refused only while in Hurt or
    /// Attacking. Each timed coroutine sets the state back to Normal when it ends.
    /// </summary>
    private enum State
    {
        Normal,
        SwimFast,
        SwimSlow,
        Hurt,
        Attacking,
    }
    private State m_state;

    private bool m_isObstructedByCoral;

    private bool m_hasBreathPower;

    // Unity Methods
    protected override void Awake()
    {
        // Subscribes to the static input, controller and breath-power events. OnDestroy removes
        // the same handlers, so the static events do not keep calling a destroyed character.
        base.Awake();

        // Input Control
        InputManager.OnTap += OnTap;
        InputManager.OnInputStart += OnInputStart;
        InputManager.OnInputHold += OnInputHold;
        InputManager.OnSwipe += OnSwipe;

        InputControllerManager.OnButton1Pressed += JoyButton1Pressed;
        InputControllerManager.OnLeftJoystickXUpdate += JoyXAxisUpdate;
        InputControllerManager.OnLeftJoystickYUpdate += JoyYAxisUpdate;

        BreathPowerActivator.OnBreathPowerStart += BreathPowerStart;
        BreathPowerActivator.OnBreathPowerStop += BreathPowerStop;

        m_hurtFlashParams = iTween.Hash("g", 0.5f, "b", 0.5f, "looptype", iTween.LoopType.pingPong,
                                        "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f);
        m_returnToNormalParams = iTween.Hash("g", 1.0f, "b", 1.0f, 
                                             "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f);

        m_swimSpeed = kNormalSwimSpeed;

        if (m_attackPrefab == null)
        {
            Debug.LogError("Missing reference to Attack Prefab on RiverCharacter.");
        }
        else
        {
            // A single Attack instance is spawned here and reused for every attack. It calls
            // AttackDone when it finishes.
            m_spawnedAttack = Instantiate(m_attackPrefab) as Attack;
            m_spawnedAttack.SetAttackerTransform(transform);
            m_spawnedAttack.SetAttackDoneCallback(AttackDone);
        }

        if (m_swimFastEffectPrefab != null)
        {
            m_swimFastEffect = Instantiate(m_swimFastEffectPrefab) as GameObject;
            m_swimFastEffect.transform.parent = transform;
            m_swimFastEffect.transform.localPosition = m_swimFastEffectOffset;
            m_swimFastEffect.SetActive(false);
        }
        if (m_swimFastAudioClip != null)
        {
            // The boost sound source is added only when a clip is assigned. Otherwise it stays
            // null, and SwimFast checks for null before playing it.
            m_swimFastAudioSource = gameObject.AddComponent<AudioSource>();
            m_swimFastAudioSource.clip = m_swimFastAudioClip;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Input Control
        InputManager.OnTap -= OnTap;
        InputManager.OnInputStart -= OnInputStart;
        InputManager.OnInputHold -= OnInputHold;
        InputManager.OnSwipe -= OnSwipe;

        InputControllerManager.OnButton1Pressed -= JoyButton1Pressed;
        InputControllerManager.OnLeftJoystickXUpdate -= JoyXAxisUpdate;
        InputControllerManager.OnLeftJoystickYUpdate -= JoyYAxisUpdate;

        BreathPowerActivator.OnBreathPowerStart -= BreathPowerStart;
        BreathPowerActivator.OnBreathPowerStop -= BreathPowerStop;
    }

    // Use this for initialization
    private void Start()
    {
        m_breathTime = kInitialBreathTime;
        // The breath countdown starts here and keeps running until drowning, death by damage, the
        // end-of-level vine or a completed skill shot stops it.
        StartCoroutine(kHoldBreathCoroutine);
    }

	// Update is called once per frame
	protected override void Update()
	{
	    // Forward motion is m_swimSpeed units per second in local x. It halts while coral blocks
	    // the swimmer or while swimming forward is off, which happens in a skill shot, after death
	    // and during the end climb.
	    if(m_isSwimmingForward && !m_isObstructedByCoral)
	    {
			transform.Translate(Vector3.right * Time.deltaTime * m_swimSpeed);
	    }

        // max y-velocity is 8/s, x-velocity is 3.7/s
        base.Update();
	}

    private void BreathPowerStart()
    {
        // While breath power is active, HoldBreath does not drain breath, and boosts and attacks
        // cost no air.
        m_hasBreathPower = true;

        EquipHelmet(true);
    }

    private void BreathPowerStop()
    {
        EquipHelmet(false);

        m_hasBreathPower = false;
    }

    private void OnTap(Vector3 inputPos)
    {
        Attack();
    }

    private void OnInputStart(Vector3 inputPos)
    {
        // Drag example: the player stands at y 3 and the touch starts at world y 2. When the
        // finger reaches y 4, OnInputHold targets y 3 + (4 - 2) = 5.
        m_initInputPlayerPositionY = transform.position.y;
        m_initInputPosY = GetInputWorldPoint(inputPos).y;
    }

    // Moves the swim in relation of the player's position
    // Compare the change in position of the user's touch
    // Accordingly move the player by the same amount in the y axis.
    //
    // However if the swim is touching coral move only up
    private void OnInputHold(Vector3 inputPos)
    {
        if (m_isAlive == false)
        {
            return;
        }

        Vector3 newPlayerPosition = transform.position;
        // The target is only a goal. MoveTo still clamps it and limits each step to
        // kVerticalMoveSpeed times the frame time.
        newPlayerPosition.y = (m_initInputPlayerPositionY + ((GetInputWorldPoint(inputPos).y) - m_initInputPosY));
        MoveTo(newPlayerPosition);
    }

    private void OnSwipe(Vector3 startPos, Vector3 endPos)
    {
        if (m_isAlive == false)
        {
            return;
        }
        
        if(m_state != State.Normal)
        {
            return;
        }
        
        Vector3 swipeDir = endPos - startPos;

        // Only swipes that are more horizontal than vertical count: rightward boosts and leftward
        // slows. Vertical swipes, and swipes with equal x and y size, do nothing.
        if (Mathf.Abs(swipeDir.x) > Mathf.Abs(swipeDir.y))
        {
            if (swipeDir.x > 0.0f)
            {
                GoSwimFast();
            }
            else
            {   
                GoSwimSlow();
            }
        }
    }

    private void JoyButton1Pressed()
    {
        // The pause check exists only on the controller handlers; the touch handlers above do not
        // check it.
        if (BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused)
        {
            return;
        }

        Attack();
    }

    private void JoyXAxisUpdate(float axisInput)
    {
        if (BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused)
        {
            return;
        }

        if (m_isAlive == false || m_state != State.Normal)
        {
            return;
        }

        // Stick values between -0.5 and 0.5 are a dead zone and change nothing.
        if (axisInput > 0.5f)
        {
            GoSwimFast();
        }
        else if (axisInput < -0.5f)
        {
            GoSwimSlow();
        }
    }
    
    private void JoyYAxisUpdate(float axisInput)
    {
        if (BaseGameManager.Instance != null && BaseGameManager.Instance.IsPaused)
        {
            return;
        }

        if (m_isAlive == false)
        {
            return;
        }

        // The stick value sets a target up to one unit away. MoveTo caps the actual step at 8
        // units per second.
        MoveTo(transform.position + Vector3.up * axisInput);
    }

    /// <summary>
    /// Coral only blocks downward moves, so upward moves and moves that keep the same height go
    /// through. After that, y is clamped; for example, a target of 10 becomes 8.2. The position
    /// then moves at most kVerticalMoveSpeed times the frame time toward the target.
    /// </summary>
    private void MoveTo(Vector3 position)
    {
        // if obcstructed by coral, reject moving down
        if (m_isObstructedByCoral)
        {
            // is it trying go go down?
            if(transform.position.y - position.y  > 0)
            {
                return;
            }
        }

        position.y = Mathf.Max(kMinSwimY, Mathf.Min(kMaxSwimY, position.y));
        transform.position = Vector3.MoveTowards(transform.position, position, kVerticalMoveSpeed * Time.deltaTime);
    }

    private Vector3 GetInputWorldPoint(Vector3 inputPosition)
    {
        if (Camera.main == null)
        {
            Debug.Log("Camera.main is null. Aborting GetInputWorldPoint");
            return Vector3.zero;
        }

        // The ray is cast from the main camera through the screen point against scene colliders.
        // If it hits nothing, or there is no main camera, the result is the zero vector, so a drag
        // then treats the touch as being at y 0.
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(inputPosition);

        if (Physics.Raycast(ray, out hit))
        {
            Vector3 point = hit.point;
            point.y = Mathf.Max(kMinSwimY, Mathf.Min(kMaxSwimY, point.y));
            return point;
        }
        return Vector3.zero;
    }

    private void GoSwimFast()
    {
        if (m_inSkillShot)
        {
            return;
        }

        // The test amounts to "has breath power, or breath is above the cost". For example, with
        // 2.5 seconds of breath the boost is allowed and leaves 0.5 seconds.
        if ((m_hasBreathPower == false && m_breathTime > kSwimFastAirPenalty) || m_hasBreathPower)
        {
            if (m_hasBreathPower == false)
            {
                m_breathTime -= kSwimFastAirPenalty;
            }
            // The boost is started by name so that Attack and Hit can stop it by the same name.
            StartCoroutine("SwimFast");
        }
    }
    
    private void GoSwimSlow()
    {
        if (m_inSkillShot)
        {
            return;
        }

        // Slowing down costs no breath, unlike boosting.
        StartCoroutine("SwimSlow");
    }

    private void Attack()
    {
        if (m_state == State.Hurt || m_state == State.Attacking)
        {
            return;
        }

        if (m_isAlive == false)
        {
            return;
        }

        if ((m_hasBreathPower == false && m_breathTime > kAttackAirPenalty) || m_hasBreathPower)
        {
            // AttackStart can refuse. Breath is charged only when the attack really begins.
            if (m_spawnedAttack != null && m_spawnedAttack.AttackStart())
            {
                if (m_hasBreathPower == false)
                {
                    m_breathTime -= kAttackAirPenalty;
                }

                // The boost is stopped first because its ending would otherwise set the speed and
                // state back to normal in the middle of the attack. The swim animation speed and
                // the boost effect are reset by hand for the same reason.
                StopCoroutine("SwimFast");

                if (m_animation != null)
                {
                    m_animation[kSwimAnimName].speed = 1f;
                }

                m_swimFastEffect.particleSystem.Clear();
                m_swimFastEffect.SetActive(false);

                StopCoroutine("SwimSlow");
                StartCoroutine("Attacking");

                if (m_animation != null)
                {
                    m_animation.CrossFade(kAttackAnimName, 0.1f);
                }
            }
        }
    }
    
    /// <summary>
    /// The Attack object calls this when it finishes. It sets Normal and picks the wading or
    /// swimming animation to match the skill-shot state. The Attacking coroutine also sets Normal
    /// when its own timers run out.
    /// </summary>
    private void AttackDone()
    {
        if (m_isAlive == false)
        {
            return;
        }

        if (m_animation != null)
        {
            var animNameToUse = m_inSkillShot ? kSkillShotWadingAnimName : kSwimAnimName;
            m_animation.CrossFade(animNameToUse, 0.2f);
        }

        m_state = State.Normal;
    }

    /// <summary>
    /// The boost lasts kFastSwimDuration, 2 seconds, at 6 units per second with the swim animation
    /// at double speed, and then returns to 3.7 units per second and Normal.
    /// </summary>
    private IEnumerator SwimFast()
    {
        if (m_swimFastAudioSource != null)
        {
            m_swimFastAudioSource.Play();
        }

        m_swimFastEffect.SetActive(true);

        m_state = State.SwimFast;
        m_swimSpeed = kFastSwimSpeed;
        
        if (m_animation != null)
        {
            m_animation.Play(kSwimAnimName);
            m_animation[kSwimAnimName].speed = 2f;
        }

        yield return new WaitForSeconds(kFastSwimDuration);

        if (m_animation != null)
        {
            m_animation[kSwimAnimName].speed = 1;
        }

        m_swimSpeed = kNormalSwimSpeed;
        m_state = State.Normal;

        m_swimFastEffect.particleSystem.Clear();
        m_swimFastEffect.SetActive(false);
    }

    /// <summary>
    /// The slow lasts 2 seconds at 2 units per second with the swim animation at 0.2 speed. It does
    /// not switch off the boost effect, because it only starts from Normal.
    /// </summary>
    private IEnumerator SwimSlow()
    {   
        m_state = State.SwimSlow;
        m_swimSpeed = kSlowSwimSpeed;

        if (m_animation != null)
        {
            m_animation.Play(kSwimAnimName);
            m_animation[kSwimAnimName].speed = 0.2f;
        }

        yield return new WaitForSeconds(kSlowSwimDuration);

        if (m_animation != null)
        {
            m_animation[kSwimAnimName].speed = 1f;
        }

        m_swimSpeed = kNormalSwimSpeed;
        m_state = State.Normal;
    }

    /// <summary>
    /// During the wind-up, which lasts the Attack's StartUpTime, forward motion stops because the
    /// speed is 0. The lunge then runs at 10 units per second for AttackTime before normal speed
    /// returns.
    /// </summary>
    private IEnumerator Attacking()
    {
        m_state = State.Attacking;

        m_swimSpeed = kAttackWindUpSpeed;
        yield return new WaitForSeconds(m_spawnedAttack.StartUpTime);

        m_swimSpeed = kAttackSwimSpeed;
        yield return new WaitForSeconds(m_spawnedAttack.AttackTime);

        m_swimSpeed = kNormalSwimSpeed;
        m_state = State.Normal;
    }

    /// <summary>
    /// Each frame, breath is first reported to the HUD and then reduced by the frame time, unless
    /// breath power is active. Starting from 30 seconds with no pickups or penalties, the character
    /// drowns after about 30 seconds. At zero the loop plays the drowning animations, stops the
    /// warning sound, calls Die and exits.
    /// </summary>
    private IEnumerator HoldBreath()
    {
        RiverGameManager riverGameManager = (BaseGameManager.Instance as RiverGameManager);
        while(true)
        {
            if (riverGameManager != null)
                riverGameManager.ReportPlayerBreath(m_breathTime);
            m_breathTime -= m_hasBreathPower ? 0.0f : Time.deltaTime;

            if(m_breathCriticalAudio != null)
            {
                if(m_breathTime <= kBreathCriticalThreshold)
                {
                    if (m_breathCriticalAudio.isPlaying == false)
                    {
                        m_breathCriticalAudio.Play();
                    }
                }
                else if (m_breathCriticalAudio.isPlaying)
                {
                    m_breathCriticalAudio.Stop();
                }
            }

            if (m_breathTime <= 0.0f)
            {
                if (m_animation != null)
                {
                    m_animation.CrossFade(kDrowningAnimName, 0.3f);
                    m_animation.CrossFadeQueued(kDrownedAnimName, 0.3f);
                }

                if(m_breathCriticalAudio != null && m_breathCriticalAudio.isPlaying)
                {
                    m_breathCriticalAudio.Stop();
                }

                Die();
                break;
            }

            yield return null;
        }
    }
    
    /// <summary>
    /// The other action coroutines are stopped first so that their endings cannot overwrite the
    /// Hurt speed and state. CharacterLoseHP returns the remaining HP. At zero or below the
    /// character dies and the breath countdown stops. Otherwise the character flashes, swims at 2
    /// units per second and stays invincible for 1.5 seconds, and it remains invincible afterwards
    /// if the super jack power is active.
    /// </summary>
    private IEnumerator Hit(int damage)
    {
        StopCoroutine("Attacking");

        StopCoroutine("SwimFast");
		m_swimFastEffect.SetActive(false);


        StopCoroutine("SwimSlow");
        if (m_animation != null)
        {
            m_animation[kSwimAnimName].speed = 1f;
        }

        bool animationMissing = m_animation == null;
        if (animationMissing == false)
        {
            m_animation.CrossFade(kSwimHitAnimName, 0.3f);
        }

        if (BaseGameManager.Instance.CharacterLoseHP(damage) <= 0)
        {
            if (animationMissing == false)
            {
                m_animation.CrossFadeQueued(kDrownedAnimName, 0.3f);
            }

            Die();
            StopCoroutine(kHoldBreathCoroutine);
        }
        else
        {
            if (animationMissing == false)
            {
                var animNameToUse = m_inSkillShot ? kSkillShotWadingAnimName : kSwimAnimName; 
                m_animation.CrossFadeQueued(animNameToUse, 0.3f);
            }

            m_isInvincible = true;

            iTween.ColorTo(m_characterMaterial, m_hurtFlashParams);

            m_state = State.Hurt;
            m_swimSpeed = kHurtSwimSpeed;
            yield return new WaitForSeconds(kHurtInvulnTime);
            m_swimSpeed = kNormalSwimSpeed;
            m_state = State.Normal;

            if (m_isSuperJackActive == false)
            {
                iTween.ColorTo(m_characterMaterial, m_returnToNormalParams);
                m_isInvincible = false;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Stops forward motion and blocks the alive-checked handlers before reporting a lost game.
    /// </summary>
    private void Die()
    {
        m_isAlive = false;
        m_isSwimmingForward = false;
        BaseGameManager.Instance.GameOver(false);
    }

    // PUBLIC METHODS
    public override void Hurt(int damage)
    {
        // A new Hit starts only when the character is alive and not invincible, so damage taken
        // during the 1.5-second hurt window is ignored here.
        base.Hurt(damage);

        if (m_isInvincible == false && m_isAlive)
        {
            StartCoroutine(Hit(damage));
        }
    }

    public void GotAir(float airAmount)
    {
        if (m_isAlive == false)
        {
            return;
        }

        // Breath is capped at kMaxBreath; for example, 35 plus 10 gives 40.
        m_breathTime = Mathf.Min(m_breathTime + airAmount, RiverGameManager.kMaxBreath);
    }

    public void TouchCoralEnter()
    {
        m_isObstructedByCoral = true;
    }

    public void TouchCoralExit()
    {
        m_isObstructedByCoral = false;
    }

    /// <summary>
    /// While in the skill shot, boosts and slows are refused, and AttackDone and Hit go back to the
    /// wading animation instead of swimming.
    /// </summary>
    public void EnteredSkillShot()
    {
        m_isSwimmingForward = false;
        m_inSkillShot = true;

        if (m_animation != null)
        {
            m_animation.CrossFade(kSkillShotWadingAnimName, 0.2f);
        }
    }

    public void SkillShotComplete()
    {
        if (m_isAlive == false)
        {
            return;
        }

        m_inSkillShot = false;

        if (m_animation != null)
        {
            m_animation.CrossFade(kSwimAnimName, 0.2f);
        }

        StopCoroutine(kHoldBreathCoroutine);

        m_isSwimmingForward = true;
    }

    /// <summary>
    /// Marking the character as not alive makes the input handlers and Hurt ignore it during the
    /// climb. The breath countdown and warning sound stop so the character cannot drown. ClimbUp
    /// then ends the level.
    /// </summary>
    public void HitEndLevelVine()
    {
        if (m_isAlive == false)
        {
            return;
        }

        if (m_animation != null)
        {
            m_animation.CrossFade(kClimbUpAnimName, 0.2f);
        }
 
        StopCoroutine(kHoldBreathCoroutine);

        m_isSwimmingForward = false;
        m_isAlive = false;

        if (m_breathCriticalAudio != null)
        {
            m_breathCriticalAudio.Stop();
        }

        if (m_endLevelClip != null)
        {
            AudioSource.PlayClipAtPoint(m_endLevelClip, Vector3.zero);
        }

        StartCoroutine(ClimbUp());
    }

    /// <summary>
    /// Restores movement, speed, state and a full 30 seconds of breath, then restarts the breath
    /// coroutine that drowning, death by damage or the vine had stopped.
    /// </summary>
    public override void Respawn(Vector3 position)
    {
        m_isAlive = true;
        m_isSwimmingForward = true;
        m_swimSpeed = kNormalSwimSpeed;
        m_state = State.Normal;

        if (m_animation != null)
        {
            m_animation.Play(kSwimAnimName);
        }

        // Reset Position
        transform.position = position;

        m_breathTime = kInitialBreathTime;
        StartCoroutine(kHoldBreathCoroutine);
    }

	// Handle electrical surface damage.
	public override void ElectricalDamage() 
	{
		base.ElectricalDamage();

		if( m_electricalDamageEffects != null )
            m_electricalDamageEffects.SetActive(true);

        if (m_electrifiedAudioClip != null)
        {
            AudioSource.PlayClipAtPoint(m_electrifiedAudioClip, transform.position);
        }

		// The effect is switched off by name after kElectricalEffectsTime, 1 second.
		Invoke("TurnOffElectricalEffects", kElectricalEffectsTime);
	}

	// Disable the electrified graphics.
	private void TurnOffElectricalEffects()
	{
		if( m_electricalDamageEffects != null )
            m_electricalDamageEffects.SetActive(false);
	}

    /// <summary>
    /// Swaps the normal helmet for the deep-sea helmet and neck piece while breath power is on, and
    /// back again when it is off.
    /// </summary>
    private void EquipHelmet(bool isOn)
    {
        if (m_helmetNormal != null)
        {
            m_helmetNormal.SetActive(!isOn);
        }

        m_HelmetDeepSea.SetActive(isOn);
        m_HelmetNeckPiece.SetActive(isOn);
    }

    /// <summary>
    /// Rises in local y at the current m_swimSpeed until y reaches 13, then reports a won game. For
    /// example, at 3.7 units per second from y 5, the climb takes about 2.2 seconds.
    /// </summary>
    private IEnumerator ClimbUp()
    {
        while(transform.position.y < 13f)
        {
            yield return null;

            transform.Translate(Vector3.up * Time.deltaTime * m_swimSpeed);
        }
        BaseGameManager.Instance.GameOver(true);
    }
}
