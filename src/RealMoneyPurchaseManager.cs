using UnityEngine;

using System;

public class RealMoneyPurchaseManager : MonoBehaviour 
{
	private static RealMoneyPurchaseManager sInstance = null;
	public static RealMoneyPurchaseManager Instance
	{
		get { return sInstance; }
	}
	
	public static void SpawnIfNotSpawned() {
		if (sInstance != null) {
			return;
		}
		
		GameObject newPurchaseManager = new GameObject("RealMoneyPurchaseManager");
#if UNITY_ANDROID
		newPurchaseManager.AddComponent<RealMoneyPurchaseAndroidManager>();
#elif UNITY_IPHONE
		newPurchaseManager.AddComponent<RealMoneyPurchaseAppleManager>();
#endif
	}
	
	public static Action OnStoreConnectionMade;
	public static Action<string> OnStoreConnectionFailed;
	public static Action OnProductPurchaseStatusUpdated;
	public static Action<string> OnPurchaseAwarded;
	public static Action<string> OnPurchaseRevoked;
	
	private Action m_restorePurchaseSuccessCallback = null;
	private Action<string> m_restorePurchaseFailureCallback = null;
	
	protected RealMoneyPurchaseData m_currentPurchaseData;

	private bool m_isConnected = false;
	public bool IsConnected {
		get { return m_isConnected; }
	}

	protected virtual void Awake() {
		if (sInstance != null) {
			Debug.LogError("Multiple RealMoneyPurchaseManagers detected. Possible memory leak.");
		}
		
		sInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	protected virtual void OnDestroy () {
		sInstance = null;
		OnStoreConnectionMade = null;
		OnStoreConnectionFailed = null;
		OnProductPurchaseStatusUpdated = null;
		m_restorePurchaseSuccessCallback = null;
		m_restorePurchaseFailureCallback = null;
		m_currentPurchaseData = null;
	}
	
	public virtual void MakePurchase(RealMoneyPurchaseData purchaseData) {
		if(m_currentPurchaseData != null) {
			purchaseData.failCallback("Only one purchase can happen at a time");
			return;
		}
		
		m_currentPurchaseData = purchaseData;
	}
	
	public virtual void RestorePurchases(Action successCallback, Action<string> failureCallback) 
	{
		Debug.Log("RESTORING PURCHASES.");
		m_restorePurchaseSuccessCallback = successCallback;
		m_restorePurchaseFailureCallback = failureCallback;
	}
	
	protected void RestoreSuccess() 
	{
		if (m_restorePurchaseSuccessCallback != null)
		{
			m_restorePurchaseSuccessCallback.Invoke();
		}
		
		m_restorePurchaseSuccessCallback = null;
	}
	
	protected void RestoreFailed(string error) 
	{
		if (m_restorePurchaseFailureCallback != null)
		{
			m_restorePurchaseFailureCallback.Invoke(error);
		}
		
		m_restorePurchaseFailureCallback = null;
	}
	
	protected void ConnectionSuccess() 
	{
		m_isConnected = true;
		
		if(OnStoreConnectionMade != null) 
		{
			OnStoreConnectionMade.Invoke();
		}
	}
	
	protected void ConnectionFailed(string error) 
	{
		m_isConnected = false;
		
		if(OnStoreConnectionFailed != null) 
		{
			OnStoreConnectionFailed.Invoke(error);
		}
	}
}
