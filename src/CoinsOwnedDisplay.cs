/*
 * Keeps a coin-count label in step with CurrencyManager. Awake shows the current total and
 * subscribes to OnCoinChange, and OnDestroy unsubscribes. Each change rewrites the label, plays
 * the optional sound and pulses the optional FX sprite.
 */
using UnityEngine;

public class CoinsOwnedDisplay : MonoBehaviour
{
	/// <summary>
	/// "D3" pads to at least three digits, so 7 shows as "007" while 1234 stays "1234".
	/// </summary>
	private const string kCoinsStringFormat = "D3";

	[SerializeField]
	private UILabel m_coinsLabel;

	[SerializeField]
	private UISprite m_FXCoinsSprite;

	[SerializeField]
	private AudioClip m_amountChangeSound;

	/// <summary>
	/// Captured in Awake so that every pulse starts from the original size, not from a size left by
	/// an earlier tween.
	/// </summary>
	private Vector3 m_FXSpriteInitialScale;

	private void Awake()
	{
		CurrencyManager.OnCoinChange += CoinsChanged;
		m_coinsLabel.text = CurrencyManager.GetCoins().ToString(kCoinsStringFormat);
		if (m_FXCoinsSprite != null)
		{
			m_FXSpriteInitialScale = m_FXCoinsSprite.transform.localScale;
		}
		if (m_FXCoinsSprite != null)
		{
			m_FXCoinsSprite.alpha = 0f;
		}
		if (m_amountChangeSound != null)
		{
			// The AudioSource is added only when a clip is assigned, and CoinsChanged plays it
			// only when it exists.
			gameObject.AddComponent<AudioSource>();
			audio.clip = m_amountChangeSound;
		}
	}

	private void OnDestroy()
	{
		CurrencyManager.OnCoinChange -= CoinsChanged;
	}

	private void CoinsChanged(int numCoins)
	{
		if (m_coinsLabel != null)
		{
			m_coinsLabel.text = numCoins.ToString(kCoinsStringFormat);
		}
		if (audio != null)
		{
			audio.Play();
		}
		if (m_FXCoinsSprite != null)
		{
			// Both tweens run for 0.5 s on the same object. The scale grows to 1.5 times while
			// alpha fades from 1 to 0, so the sprite flashes and ends invisible, as Awake left it.
			TweenScale tweenScale = UITweener.Begin<TweenScale>(m_FXCoinsSprite.gameObject, 0.5f);
			tweenScale.from = m_FXSpriteInitialScale;
			tweenScale.to = m_FXSpriteInitialScale * 1.5f;
			tweenScale.Play(true);
			TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(m_FXCoinsSprite.gameObject, 0.5f);
			tweenAlpha.from = 1f;
			tweenAlpha.to = 0f;
			tweenAlpha.Play(true);
		}
	}
}
