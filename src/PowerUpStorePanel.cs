/*
 * Builds the in-game power-up store and runs coin purchases: Start adds a button for each product
 * available in the current level, and a button press opens a confirmation whose Buy action checks
 * coins, adds one power-up, spends the coins and plays a floating fade effect over the pressed
 * button.
 */
using UnityEngine;
using System;

/// <summary>
/// The store panel used inside the in-game pause for spending coins on powerups!
/// </summary>
public class PowerUpStorePanel : MonoBehaviour
{
    [SerializeField]
    private PowerUpProductSerializer m_productSerializer;

    [SerializeField]
    private GameObject m_productButtonPrefab;

    [SerializeField]
    private ScrollList m_scrollList;

    [SerializeField]
    private GameObject m_buyFX;

    private PowerUpProduct[] m_products;

    private Action m_onGetMoreCoinsPressed;

    void Start()
    {
        if (m_buyFX != null)
        {
            // Hidden until a purchase succeeds, then shown and tweened away.
            m_buyFX.SetActive(false);
        }

        // Stays null without a game manager and is passed to the availability check as null.
        LevelData currentLevelData = null;

        if (BaseGameManager.Instance != null)
        {
            currentLevelData = BaseGameManager.Instance.m_levelData;
        }

        if (m_productSerializer != null)
        {
            m_products = m_productSerializer.GetProducts();
            foreach (PowerUpProduct product in m_products)
            {
                if (product.IsProductAvailableInThisLevel(currentLevelData))
                {
                    // The new button is parented under this panel's game object.
                    GameObject newProduct = NGUITools.AddChild(gameObject, m_productButtonPrefab);
                    PowerUpStoreProductButton productButton = newProduct.GetComponent<PowerUpStoreProductButton>();
                    if (productButton != null)
                    {
                        productButton.SetProductData(product);
                        // Each button reports its product and itself back to BuyPowerUpPressed.
                        productButton.SetUseDelegate(BuyPowerUpPressed);
                    }

                    ScrollListItem scrollItem = productButton.GetComponent<ScrollListItem>();
                    if (scrollItem != null)
                    {
                        m_scrollList.Add(scrollItem);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("missing reference to productDataSerializer in PowerUpStorePanel.");
        }
    }

    /// <summary>
    /// The coin check runs inside the Buy callback, so it uses the coin total at the moment Buy is
    /// pressed, not when the dialog opened.
    /// </summary>
    private void BuyPowerUpPressed(PowerUpProduct product, PowerUpStoreProductButton sender)
    {
        if (product == null || product.powerActivatePrefab == null)
        {
            Debug.LogError("Product data is missing itself or the product data is missing a product powerup activator prefab!");
            return;
        }

        NotificationManager.Instance.ShowNotificationConfirmation(
            "Are you sure you want to buy " + product.name + " for " + product.coinCost + " coins?", 
            "Cancel", null, Color.red, 
            "Buy", () => 
            {
                if (CurrencyManager.GetCoins() < product.coinCost)
                {
                    // Get More calls whatever SetGetMoreCoinsDelegate stored, which is null if it
                    // was never set.
                    NotificationManager.Instance.ShowNotificationConfirmation(
                        "You don't have enough coins to buy this Power Up.", 
                        "Okay", null, Color.yellow, 
                        "Get More", m_onGetMoreCoinsPressed, 
                        new Color(0.5f,0f,0f));
                }
                else
                {
                    // Player owns enough coins, proceed with purchase
                    product.AddPowerUp(1);
                    // The power-up is added before the coins are spent, both using the product's
                    // coinCost.
                    CurrencyManager.SpendCoins(product.coinCost);

                    if (m_buyFX != null)
                    {
                        m_buyFX.SetActive(true);

                        UILabel label = m_buyFX.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.alpha = 1.0f;
                        }

                        // Fade and rise share this duration and a 0.4 second delay, so the effect
                        // moves from 0.4 to 1.6 seconds after the purchase.
                        float slideTime = 1.2f;

                        TweenAlpha alphaTween = UITweener.Begin<TweenAlpha>(m_buyFX, slideTime);
                        alphaTween.from = 1.0f;
                        alphaTween.to = 0.0f;
                        alphaTween.delay = 0.4f;
                        alphaTween.Play(true);

                        // The effect starts 30 units above the pressed button's origin and rises
                        // 100 more, ending at y 130.
                        Vector3 fxPosition = new Vector3(0, 30.0f, -10.0f);
                        // Reparenting makes the local position relative to the button that was
                        // pressed.
                        m_buyFX.transform.parent = sender.transform;
                        m_buyFX.transform.localPosition = fxPosition;

                        TweenPosition tweener = UITweener.Begin<TweenPosition>(m_buyFX, slideTime);
                        tweener.from = fxPosition;
                        
                        fxPosition.y += 100.0f;
                        tweener.to = fxPosition;
                        tweener.delay = 0.4f;
                        tweener.Play(true);
                    }
                }

            }, Color.green);
    }

    /// <summary>
    /// The delegate that gets called when the "get more coins" button is pressed!
    /// </summary>
    /// <param name="getMoreCoinsDelegate">Get more coins delegate.</param>
    public void SetGetMoreCoinsDelegate(Action getMoreCoinsDelegate)
    {
        // Replaces any earlier delegate; used by the not-enough-coins dialog.
        m_onGetMoreCoinsPressed = getMoreCoinsDelegate;
    }
}
