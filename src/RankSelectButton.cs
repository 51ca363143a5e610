/*
 * Shows a rank label and reports its stored rank index to a callback when clicked.
 */
using UnityEngine;
using System;

/// <summary>
/// Used in the rank panel upon death!
/// </summary>
public class RankSelectButton : MonoBehaviour
{
    [SerializeField]
    private UILabel m_label; 

    private int m_rankIndex;

    private Action<int> m_clickCallback;

    void OnDestroy()
    {
        // Dropping the callback releases whatever object it references.
        m_clickCallback = null;
    }

    public void SetRank(int rankIndex)
    {
        m_rankIndex = rankIndex;
        // D2 pads to at least two digits, so rank 3 shows r03 and rank 12 shows r12.
        m_label.text = "r" + rankIndex.ToString("D2");
    }

    public void SetReturnDelegate(Action<int> clickCallback)
    {
        m_clickCallback = clickCallback;
    }

    void OnClick()
    {
        if (m_clickCallback != null)
        {
            m_clickCallback(m_rankIndex);
        }
    }
}
