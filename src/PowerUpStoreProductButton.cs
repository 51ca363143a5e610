using UnityEngine;
using System;

/// <summary>
/// All of the info that is needed to know about a power up to display it in the shop!
/// </summary>
public class PowerUpStoreProductButton : ScrollListItem
{
    [SerializeField]
    private UILabel m_nameLabel;

    [SerializeField]
    private UILabel m_costLabel;

    [SerializeField]
    private UISprite m_iconSprite;

    [SerializeField]
    private UILabel m_descriptionLabel;

    private PowerUpProduct m_productData;

    private Action<PowerUpProduct, PowerUpStoreProductButton> m_onUse;

    /// <summary>
    /// Dropping the delegate releases the store panel's handler.
    /// </summary>
    void OnDestroy()
    {
        m_onUse = null;
    }

    /// <summary>
    /// Ignored while m_dragged is set. Otherwise the sender is passed along so the store can anchor
    /// its buy effect on this button.
    /// </summary>
    void OnClick()
    {
        if (m_dragged)
        {
            return;
        }

        // Notify delegate has been set and fire
        if (m_onUse != null)
        {
            m_onUse(m_productData, this);
        }
    }

    /// <summary>
    /// A null product leaves the previous data and labels unchanged. Each label is optional.
    /// </summary>
    public void SetProductData(PowerUpProduct product)
    {
        if (product == null)
        {
            return;
        }

        m_productData = product;

        // Set text
        if (m_nameLabel != null)
        {
            m_nameLabel.text = product.name;
        }

        if (m_costLabel != null)
        {
            m_costLabel.text = product.coinCost.ToString();
        }

        // Set description
        if (m_descriptionLabel != null)
        {
            m_descriptionLabel.text = product.description;
        }

        // Set icon
        if (m_iconSprite != null)
        {
            m_iconSprite.spriteName = product.spriteName;
        }
    }

    public void SetUseDelegate(Action<PowerUpProduct, PowerUpStoreProductButton> onUse)
    {
        m_onUse = onUse;
    }
}
