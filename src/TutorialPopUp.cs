/*
 * Sets the text of its label, when a label is assigned.
 */
using UnityEngine;

public class TutorialPopUp : MonoBehaviour
{
	[SerializeField] private UILabel m_textLabel; 
	
	public void SetText(string text)
	{
		if(m_textLabel != null)
		{
			m_textLabel.text = text; 
		}
	}
}
