/*
 * Holds one link entry, shows its name and icon, and opens its link when clicked.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour {
    [SerializeField] private UILabel m_nameLabel;
    [SerializeField] private UISprite m_iconSprite;
    
    private MoreGamesPanel.MoreGamesData m_moreGamesData;

    private void OnClick()
    {
        if (m_moreGamesData != null)
        {
            Application.OpenURL(m_moreGamesData.url);
        }
    }

    public void SetData(MoreGamesPanel.MoreGamesData data)
    {
        // Null data is stored as given: the label and icon keep whatever they showed before, and
        // clicks do nothing.
        m_moreGamesData = data;

        if (m_moreGamesData != null)
        {
            if (m_nameLabel != null)
            {
                m_nameLabel.text = m_moreGamesData.gameName;
            }

            if (m_iconSprite != null)
            {
                m_iconSprite.spriteName = m_moreGamesData.spriteName;
            }
        }
    }

}
