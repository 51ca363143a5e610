using UnityEngine;
using System;

/// <summary>
/// Real money purchase button! Used in the real money store panel. 
/// </summary>
public class RealMoneyPurchaseButton : ScrollListItem {
    /// <summary>
    /// Formats in the current culture's currency, e.g. 0.99 gives "$0.99" under en-US.
    /// </summary>
    private const string kCurrencyKey = "{0:C}";
    /// <summary>
    /// A discount of 20 shows "20%" with "FREE" on the next line.
    /// </summary>
    private const string kDiscountPostFix = "%\nFREE";

    private const string kPurchasedText = "PURCHASED";

    [SerializeField]
    private UILabel m_nameLabel;

    [SerializeField]
    private UILabel m_costLabel;

    [SerializeField]
    private UILabel m_discountLabel;

    private RealMoneyProduct m_productData;

    private Action<RealMoneyProduct> m_onPressed;

    void OnDestroy()
    {
        m_onPressed = null;
    }

    /// <summary>
    /// The same drag guard as the power-up button. The stored product is passed even if
    /// SetProductData was never called.
    /// </summary>
    void OnClick()
    {
        if (m_dragged)
        {
            return;
        }

        // Notify delegate has been set and fire
        if (m_onPressed != null)
        {
            m_onPressed(m_productData);
        }
    }

    /// <summary>
    /// Used to set up the look of the button
    /// </summary>
    /// <param name="product">Product.</param>
    public void SetProductData(RealMoneyProduct product)
    {
        // Expects a non-null product. A discount of 0 or less leaves the discount label as it was.
        m_productData = product;

        // Set text
        if (m_nameLabel != null)
        {
            m_nameLabel.text = product.name;
        }

        if (m_costLabel != null)
        {
            m_costLabel.text = string.Format(kCurrencyKey, product.realMoneyCost);
        }

        if (m_discountLabel != null && product.discount > 0)
        {
            m_discountLabel.text = product.discount + kDiscountPostFix;
        }
    }

    /// <summary>
    /// Sets the delegate that is called once the button is pressed.
    /// </summary>
    /// <param name="onPressed">On pressed.</param>
    public void SetPressedDelegate(Action<RealMoneyProduct> onPressed)
    {
        m_onPressed = onPressed;
    }

    /// <summary>
    /// Call after SetProductData, or the cost text overwrites "PURCHASED". Passing false re-enables
    /// the buttons and shows the product's price again.
    /// </summary>
    public void SetPurchased(bool purchased)
    {
        if (purchased)
        {
            m_costLabel.text = kPurchasedText;
        }
        else if (m_productData != null)
        {
            m_costLabel.text = string.Format(kCurrencyKey, m_productData.realMoneyCost);
        }

        // Disable the button component as well
        UIButton[] buttons = GetComponents<UIButton>();
        
        if (buttons != null)
        {
            foreach (UIButton button in buttons)
            {
                button.isEnabled = !purchased;
            }
        }
    }
}
