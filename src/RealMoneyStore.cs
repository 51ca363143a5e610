using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up the real money store. Should be used in a scene that uses
/// the RealMoneyStoreOverlay prefab.
/// </summary>
public class RealMoneyStore : MonoBehaviour 
{
	private static RealMoneyStore sInstance = null;
	public static RealMoneyStore Instance
	{
		get { return sInstance; }
	}
	
	[SerializeField] private GameObject m_connectingPreloader = null;
	[SerializeField] private GameObject m_buttonParentObject = null;
	[SerializeField] private UILabel m_preloaderStatusLabel = null;

	[SerializeField] private RealMoneyProduct[] m_productData = null;
	[SerializeField] private RealMoneyPurchaseButton[] m_correspondingButtons = null;
	
	[SerializeField] private UIButtonDelegate m_freeCoinsButton = null;
	
	private bool m_connectionMade = false;
	
	private Dictionary <string, RealMoneyProduct> m_realMoneyProducts;

	/// <summary>
	/// Initializes static reference, sets up data based on fields provided
	/// and spawns the purchase manager. Also sets all 
	/// delegates for store related events.
	/// </summary>
	private void Awake() {
		if (sInstance != null) {
			Debug.LogError("There are multiple instances of RealMoneyStore in the scene. There should only be one.");
		}
		
		sInstance = this;

		// Products and buttons are paired by array index: button i belongs to product i. Extra
		// products without a button still get registered.
		if (m_productData.Length > 0) {
			m_realMoneyProducts = new Dictionary<string, RealMoneyProduct>(m_productData.Length);
		
			for (int i = 0; i < m_productData.Length; i++) {
				// Dictionary.Add throws on a duplicate productIdentifier, so every identifier in
				// the product list must be unique.
				m_realMoneyProducts.Add(m_productData[i].productIdentifier, m_productData[i]);
		
				if (m_correspondingButtons.Length > i) {
					m_productData[i].correspondingButton = m_correspondingButtons[i];
					m_correspondingButtons[i].SetProductData(m_productData[i]);
					m_correspondingButtons[i].SetPressedDelegate(ProductPressed);
					if (!m_productData[i].consumable) {
						// Non-consumables start with the stored purchased flag so the button shows
						// the owned state before the store connects.
						bool purchased = NonConsumablePurchaseManager.GetPurchased(m_productData[i].productIdentifier);
						m_correspondingButtons[i].SetPurchased(purchased);
					}
				}
			}
		}
		
		if (m_freeCoinsButton != null) {
			m_freeCoinsButton.SetCallbackDelegate(FreeCoinsButtonPressed);
		}
		
		// The manager must exist before Start reads RealMoneyPurchaseManager.Instance.IsConnected,
		// so it is spawned here in Awake.
		RealMoneyPurchaseManager.SpawnIfNotSpawned();
		
		// These are static events, so every handler added here must be removed in OnDestroy or a
		// destroyed store would still be called.
		RealMoneyPurchaseManager.OnStoreConnectionMade += StoreConnectionMade;
		RealMoneyPurchaseManager.OnStoreConnectionFailed += StoreConnectionFailed;
		RealMoneyPurchaseManager.OnProductPurchaseStatusUpdated += RefreshPurchaseStatus;
		RealMoneyPurchaseManager.OnPurchaseAwarded += PurchaseAwarded;
		RealMoneyPurchaseManager.OnPurchaseRevoked += PurchaseRevoked;
	}
	
	/// <summary>
	/// Sets the state of the overlay based on whether or not the store connected
	/// </summary>
	private void Start() {
		// The manager may already be connected from an earlier scene, because it survives scene
		// loads; in that case no connection event will arrive, so the state is read directly.
		m_connectionMade = RealMoneyPurchaseManager.Instance.IsConnected;
		
		if (!m_connectionMade) {
			if (m_connectingPreloader != null) {
				m_connectingPreloader.SetActive(true);
			}
			
			if (m_buttonParentObject != null) {
				// Buttons stay hidden until StoreConnectionMade shows them.
				m_buttonParentObject.SetActive(false);
			}
		}
		else {
			if (m_connectingPreloader != null) {
				m_connectingPreloader.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Reset static reference and remove delegates.
	/// </summary>
	private void OnDestroy () {
		// m_realMoneyProducts is cleared here, but the static events are still unsubscribed below,
		// so handlers never run against the cleared data.
		m_productData = null;
		m_correspondingButtons = null;
		
		if (m_realMoneyProducts != null) {
			m_realMoneyProducts.Clear();
		}
		
		RealMoneyPurchaseManager.OnStoreConnectionMade -= StoreConnectionMade;
		RealMoneyPurchaseManager.OnStoreConnectionFailed -= StoreConnectionFailed;
		RealMoneyPurchaseManager.OnProductPurchaseStatusUpdated -= RefreshPurchaseStatus;
		RealMoneyPurchaseManager.OnPurchaseAwarded -= PurchaseAwarded;
		RealMoneyPurchaseManager.OnPurchaseRevoked -= PurchaseRevoked;
	}
	
	/// <summary>
	/// Click event for the "get free coins" button. Opens up the ad colony module.
	/// </summary>
	private void FreeCoinsButtonPressed() {;
		AdManager.PlayAdColonyEarnCoins();
	}
	
	/// <summary>
	/// Awards products to player once they have paid
	/// </summary>
	/// <param name="productId">the id of the purchased good</param>
	private void PurchaseAwarded(string productId) {
		// Ids not in the product list are only logged, so an unknown award grants nothing.
		if (m_realMoneyProducts.ContainsKey(productId)) {
			m_realMoneyProducts[productId].Activate();
		}
		else {
			Debug.LogError("Product Id not recognized while awarding!");
		}
	}
	
	/// <summary>
	/// Revokes product if player receives a refund. Immediately take items away from player.
	/// </summary>
	/// <param name="productId">the id of the refunded good</param>
	private void PurchaseRevoked(string productId) {
		if (m_realMoneyProducts.ContainsKey(productId)) {
			m_realMoneyProducts[productId].Deactivate();
		}
		else {
			Debug.LogError("Product Id not recognized while revoking!");
		}
	}
	
	/// <summary>
	/// Called when full refresh of all non-consumables happens
	/// </summary>
	private void RefreshPurchaseStatus() {
		// Walks the buttons and checks the index against m_productData, since the two arrays can
		// differ in length.
		for (int i=0; i<m_correspondingButtons.Length; i++) {
			if (m_productData.Length > i && !m_productData[i].consumable) {
				m_correspondingButtons[i].SetPurchased(NonConsumablePurchaseManager.GetPurchased(m_productData[i].productIdentifier));
			}
		}
	}
	
	/// <summary>
	/// callback for store connection successful
	/// </summary>
	private void StoreConnectionMade() {
		m_connectionMade = true;
	
		if (m_connectingPreloader != null) {
			m_connectingPreloader.SetActive(false);
		}
	
		if (m_buttonParentObject != null) {
			m_buttonParentObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Callback for store connection unsuccessful. Gives error message.
	/// </summary>
	/// <param name="error">Error.</param>
	private void StoreConnectionFailed(string error) {
		Debug.LogWarning("Connection to store not made: " + error);
		m_connectionMade = false;
	
		if (m_connectingPreloader != null) {
			m_connectingPreloader.SetActive(true);
		}
	
		if (m_buttonParentObject != null) {
			m_buttonParentObject.SetActive(false);
		}
		
		if(m_preloaderStatusLabel != null) {
			// The store error text is shown on the preloader, which stays visible in place of the
			// buttons.
			m_preloaderStatusLabel.text = error;
		}
	}
	
	/// <summary>
	/// Event for product pressed. Initiates purchase request. Callback from purchase button.
	/// </summary>
	/// <param name="product">the product in question</param>
	private void ProductPressed(RealMoneyProduct product) {
		// Only one purchase runs at a time in the manager; a second press goes to PurchaseFailed
		// with that reason.
		RealMoneyPurchaseManager.Instance.MakePurchase(new RealMoneyPurchaseData {
			productKey = product.productIdentifier,
			successCallback = PurchaseSuccessful,
			failCallback = PurchaseFailed	
		});
	}
	
	/// <summary>
	/// Successful purchase callback from store
	/// </summary>
	/// <param name="productID">the bought item id</param>
	private void PurchaseSuccessful(string productID) {
	}
	
	/// <summary>
	/// Failed purchase callback. Gives error message readout.
	/// </summary>
	/// <param name="error">Error.</param>
	private void PurchaseFailed(string error) {
		string errorMessage = "Purchase Failed: " + error;
		Debug.LogWarning(errorMessage);
		
		NotificationManager.Instance.ShowNotification(errorMessage, "Okay", null);
	}
	
	public RealMoneyProduct GetProductData(string productId) {
		// Returns null for unknown ids rather than throwing.
		if (m_realMoneyProducts.ContainsKey(productId)) {
			return m_realMoneyProducts[productId];
		}
		
		return null;
	}
}
