using UnityEngine;
using System.Collections;

/// <summary>
/// Coin class. Defines behaviour of the coin object.
/// </summary>
public class Coin : MonoBehaviour
{
    // -- Static members -----------------------
    private const string kTweenCompleteTargetKey    = "oncompletetarget";
    
    // User-assigned-
    [SerializeField]
    private Material coinSingle;
    [SerializeField]
    private Material coinDouble;                                  // used for double coins power-up
    [SerializeField]
    private MeshRenderer coinMeshRenderer;                        // used for swapping the materials
    
    [SerializeField]
    private AudioClip m_audioClip;                                // sound that plays when coin is collected
    
    // state checker
    private bool isMagnetized;                                    // determines if coin is being attracted to something

    /// <summary>
    /// Only assigned by EnterMagnetField, which also sets isMagnetized, so Update never reads it
    /// while it is null.
    /// </summary>
    private GameObject jack;                                    // reference to the character        
    private Vector3 jackCenterOffset = new Vector3(0.0f,1.0f,0.0f);
    
    //Coin Value
    private int coinValue = 1;                                    // the value of the coin. Used for the power-up

	/// <summary>
	/// A single hashtable is shared by all coins and built on first use, so every coin gets the
	/// same idle tween.
	/// </summary>
	private static Hashtable sIdleTweenParamHash = null;
	
	private static Hashtable sJumpTweenParamHash = null;        
	
    /// <summary>
    /// Initializes the coin. Starts a repeated sideways idle motion
    /// </summary>
    void Start()
    {
		if(sIdleTweenParamHash == null)
		{
			sIdleTweenParamHash = iTween.Hash("y",1.0f, "time", 2.0f, "easeType", iTween.EaseType.easeInOutBack, "loopType", iTween.LoopType.loop, "delay", 0.4f);
		}
		
        iTween.RotateBy(gameObject, sIdleTweenParamHash);
    }

    /// <summary>
    /// Subscribes to the coin doubler events.
    /// </summary>
    void OnEnable()
    {
        CoinDoubleActivator.OnCoinDoublerStart += CoinDouble;
        CoinDoubleActivator.OnCoinDoublerStop += CoinDoubleStop;
    }
    
    /// <summary>
    /// Removes the ff. to avoid memory leak
    /// </summary>
    void OnDisable()
    {
        CoinDoubleActivator.OnCoinDoublerStart -= CoinDouble;
        CoinDoubleActivator.OnCoinDoublerStop -= CoinDoubleStop;
    }
    
    /// <summary>
    /// Coin picked up. play sound, add coins to game manager.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<BasePlayerCharacter>() != null)
        {
            BaseGameManager.Instance.AddCoins(coinValue);
            
            if(m_audioClip != null)
            {
                AudioSource.PlayClipAtPoint(m_audioClip, transform.position);
            }
            
            // Make sure no one else picks this coin
            collider.enabled = false;
            
            // deactivate
            iTween.Stop(gameObject);
            
			if(sJumpTweenParamHash == null)
			{
				sJumpTweenParamHash = iTween.Hash("y",2.0f, "time", 0.2f, "easeType", iTween.EaseType.easeOutCirc, "oncomplete", "JumpTweenComplete");
			}

			// The shared hash gets this coin as its completion target each time it is used, so
			// JumpTweenComplete runs on the coin that was picked up.
			sJumpTweenParamHash[kTweenCompleteTargetKey] = gameObject;
			
            iTween.MoveBy(gameObject, sJumpTweenParamHash);
            iTween.RotateBy(gameObject, new Vector3(0.0f,100.0f,0.0f), 0.2f);
        }
    }
    
    /// <summary>
    /// Updates if coins are atracted to character.
    /// </summary>
    void Update()
    {
        if(isMagnetized)
        {
            iTween.MoveUpdate(gameObject, jack.transform.position + jackCenterOffset, 1f);
        }
    }
    
    /// <summary>
    /// Disables the coin after jumping       
    /// </summary>
    void JumpTweenComplete()
    {
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Begin the coin double.
    /// </summary>
    private void CoinDouble()
    {
        coinMeshRenderer.material = coinDouble;
        // Only coins enabled while the doubler event fires switch over, because the subscription
        // exists only between OnEnable and OnDisable.
        coinValue = 2;
    }
    
    /// <summary>
    /// Stops the coin doube
    /// </summary>
    private void CoinDoubleStop()
    {
        coinValue = 1;
        coinMeshRenderer.material = coinSingle;
    }
    
    /// <summary>
    /// Coin enters magnetic field.
    /// </summary>
    public void EnterMagnetField(GameObject target)
    {
        jack = target;
        isMagnetized = true;
    }
}
