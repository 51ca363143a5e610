/*
 * Reacts to the invincibility and coin-magnet start and stop events by toggling flags, audio,
 * helmets and an attached magnet field. While alive, it reports its position to the game manager
 * every frame. Subclasses supply Respawn and may extend Hurt and ElectricalDamage. Awake and
 * OnDestroy pair every subscription to these static events with an unsubscription.
 */
using UnityEngine;

/// <summary>
/// Base player character will handle getting all the power up callbacks.
/// These include super jack, coin magnet, etc.
/// </summary>
public abstract class BasePlayerCharacter : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	protected Animation m_animation;
	[SerializeField]
	protected GameObject m_characterMaterial;
	[SerializeField]
	protected GameObject m_coinMagnetFieldPrefab;
	[SerializeField]
	protected GameObject m_helmetNormal;
	[SerializeField]
	protected GameObject m_helmetCoinMagnet;
	[SerializeField]
	protected GameObject m_helmetSuperCoinMagnet;
	[SerializeField]
	protected SuperJackEffect m_superJackEffect;
	[SerializeField]
	private AudioClip m_hurtSound;
	[SerializeField]
	private AudioSource m_invincibilityAudio;
	[SerializeField]
	private AudioSource m_magnetAudio;

	/// <summary>
	/// Set and cleared only by the invincibility events; Hurt reads it to ignore damage.
	/// </summary>
	protected bool m_isInvincible;
	protected bool m_isSuperJackActive;
	protected GameObject m_coinMagnetField;
	public bool m_isMagnetized;
	/// <summary>
	/// Starts true; when false, Hurt returns early and Update stops reporting the position.
	/// </summary>
	protected bool m_isAlive = true;

	#endregion

	#region Unity Callbacks

	protected virtual void Awake()
	{
		InvincibilityActivator.OnInvincibilityStart += InvincibilityStart;
		InvincibilityActivator.OnInvincibilityStop += InvincibilityStop;
		CoinMagnetActivator.OnCoinMagnetStart += CoinMagnetStart;
		CoinMagnetActivator.OnCoinMagnetStop += CoinMagnetStop;

		if (m_animation == null)
		{
			Debug.LogError("Missing reference to Animation on PlayerCharacter.");
		}
		if (m_characterMaterial == null)
		{
			Debug.LogError("Missing reference to Character Material.");
		}
	}

	protected virtual void OnDestroy()
	{
		InvincibilityActivator.OnInvincibilityStart -= InvincibilityStart;
		InvincibilityActivator.OnInvincibilityStop -= InvincibilityStop;
		CoinMagnetActivator.OnCoinMagnetStart -= CoinMagnetStart;
		CoinMagnetActivator.OnCoinMagnetStop -= CoinMagnetStop;
	}

	protected virtual void Update()
	{
		if (m_isAlive)
		{
			BaseGameManager.Instance.ReportPlayerPosition(transform.position);
		}
	}

	#endregion

	#region Delegates

	/// <summary>
	/// A second start before a stop replaces the field, so only one is ever attached.
	/// </summary>
	void CoinMagnetStart(float duration)
	{
		Destroy(m_coinMagnetField);
		// Spawned at the player's position and parented to the player so it moves with the player.
		m_coinMagnetField = Instantiate(m_coinMagnetFieldPrefab, transform.position, Quaternion.identity) as GameObject;
		m_coinMagnetField.transform.parent = transform;

		if (m_magnetAudio != null)
		{
			m_magnetAudio.Play();
		}

		if (m_helmetNormal != null)
		{
			m_helmetNormal.SetActive(false);
		}
		m_helmetCoinMagnet.SetActive(true);
	}

	void CoinMagnetStop()
	{
		if (m_helmetNormal != null)
		{
			m_helmetNormal.SetActive(true);
		}
		m_helmetCoinMagnet.SetActive(false);

		if (m_magnetAudio != null)
		{
			m_magnetAudio.Stop();
		}

		Destroy(m_coinMagnetField);
	}

	void InvincibilityStart(float duration)
	{
		// The duration goes to the visual effect. The flags set here are cleared only by the stop
		// event, not by this duration.
		m_superJackEffect.SuperJack(duration);
		m_isSuperJackActive = true;

		if (m_invincibilityAudio != null)
		{
			m_invincibilityAudio.Play();
		}

		m_isInvincible = true;
	}
	
	void InvincibilityStop()
	{
		m_isInvincible = false;
		m_isSuperJackActive = false;

		if (m_invincibilityAudio != null)
		{
			m_invincibilityAudio.Stop();
		}
	}

	#endregion

	#region Member Functions

	public abstract void Respawn(Vector3 pos);

	/// <summary>
	/// The base version returns without effect while invincible or dead, and otherwise only plays
	/// the hurt sound at the player's position; the damage value is left to overrides.
	/// </summary>
	public virtual void Hurt(int damage)
	{
		if (m_isInvincible || !m_isAlive)
		{
			return;
		}

		if (m_hurtSound != null)
		{
			AudioSource.PlayClipAtPoint(m_hurtSound, transform.position);
		}
	}

	public virtual void ElectricalDamage()
	{
	}

	#endregion
}
