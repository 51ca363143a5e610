using System.Collections;
using UnityEngine;

public class LevelSelectButton : ScrollListItem {
	public LevelData m_levelData;

	[SerializeField] private GameObject m_unlockEffectsPrefab;
  [SerializeField] private GameObject m_starsParentObj;
  [SerializeField] private UISprite[] m_stars;

	private const string kUnlockedSpriteName = "Menu_UnLockGlow";
  private const string kFullStarSpriteName = "Menu_starfull";

	private System.Action<LevelData> m_onPressedCallback;

	private bool m_unlockOnFocus;  // Hack to trigger a single time from OnFocus().
  
  private UIButtonSprite m_uiButtonSprite;
	
  //
  // Monobehaviours.
  //

  void Awake() {
    m_uiButtonSprite = GetComponent<UIButtonSprite>();
  }

	void OnDestroy() {
		m_onPressedCallback = null;
	}

	//
	// Public.
	//

  void OnClick () {
     // Don't allow clicking if we are scrolling.
    if (m_dragged) {
      return;
    }
    
    if (m_onPressedCallback != null) {
      m_onPressedCallback(m_levelData);
    }
  }
  
	/// <summary>
	/// Locks the button and hides its stars until the unlock animation runs on the next snap focus.
	/// </summary>
	public void SetLevelJustUnlocked() {
		if(m_uiButtonSprite != null) {
			m_uiButtonSprite.isEnabled = false;  // Will be enabled when unlock animation completes.
		}
    
    if(m_starsParentObj != null) {
      m_starsParentObj.SetActive(false);
    }

		m_unlockOnFocus = true;
	}

	public void SetPressedCallback(System.Action<LevelData> callback) {
		m_onPressedCallback = callback;
	}
  
  /// <summary>
  /// Shows the rank of the player for level
  /// </summary>
  /// <param name='numStars'>
  /// Number stars, should be lessthanorequal to 3
  /// </param>
  public void ReflectRank (int numStars) {
    // Does nothing when numStars exceeds the number of star sprites, rather than filling only
    // some.
    if (m_stars.Length >= numStars) {
      for (int i=0; i<numStars; i++) {
        m_stars[i].spriteName = kFullStarSpriteName;
      }
    }
  }
  
  public void SetLocked () {
    if(m_uiButtonSprite != null) {
			m_uiButtonSprite.isEnabled = false;  // Will be enabled when unlock animation completes.
		}
    
    if(m_starsParentObj != null) {
      m_starsParentObj.SetActive(false);
    }
  }

	public LevelData GetLevelData() {
		return m_levelData;
	}

	// ScrollListItem.
	
	public override void SnapFocus() {
		// The flag is cleared before starting so repeated focus never replays the unlock.
		base.SnapFocus();
		if(m_unlockOnFocus) {
			m_unlockOnFocus = false; // Hack only do this once.
			StartCoroutine(UnlockAnim());
		}
	}
	
	private IEnumerator UnlockAnim() {
	  if(m_unlockEffectsPrefab != null) {

			GameObject unlockEffect = NGUITools.AddChild(gameObject, m_unlockEffectsPrefab);
			UISprite sprite = unlockEffect.GetComponentInChildren<UISprite>();
			if(sprite != null) {
				unlockEffect.transform.localPosition = new Vector3(0, 0, -10);
				// The effect shows for half a second before its sprite switches to the unlocked
				// glow.
				yield return new WaitForSeconds(0.5f);
				sprite.spriteName = kUnlockedSpriteName;
			} else {
				yield return new WaitForSeconds(0.5f);  // Original wait time for first anim for consistency.
			}
			if(audio != null) {
				audio.Play();
			}
			// The button and stars come back only after the half-second wait.
			if(m_uiButtonSprite != null) {
				m_uiButtonSprite.isEnabled = true;
			}
      if(m_starsParentObj != null) {
        m_starsParentObj.SetActive(true);
      }

			// Effect grows to 1.5 times its size while fading out over 0.75 seconds.
			TweenScale tweenScale = UITweener.Begin<TweenScale>(unlockEffect, 0.75f);
			tweenScale.from = Vector3.one;
			tweenScale.to = Vector3.one * 1.5f;
			tweenScale.Play(true);

			TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(unlockEffect, 0.75f);
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0;
			tweenAlpha.Play(true);
		} else {
			// Without the effects prefab the button is re-enabled at once, but the stars stay
			// hidden.
			if(m_uiButtonSprite != null) {
				m_uiButtonSprite.isEnabled = true;
			}		
		}
	}
}
