/*
 * Shows end-of-level results: fills the coin, time, best-time, kill-count and rank labels, plays a
 * rank animation and sound, swaps the rank icon's material after a delay, then runs a timed star
 * sequence before revealing the results text. A rank number is split into an icon index (rank / 3)
 * and a colour index (rank % 3), which pick the model, the material and the animation name.
 * Callers set the button callbacks through SetButtonDelegates and pass everything else in one
 * LevelResultsData value to Activate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ResultsScreen3D : MonoBehaviour
{
	private const string kStarFullSpriteName = "Menu_starfull";

	/// <summary>
	/// Results for one finished level, filled in by the caller; within this class only Activate
	/// reads it.
	/// </summary>
	public struct LevelResultsData
	{
		public int earnedCoins;
		public float time;
		public float bestTime;

		public int oldRank;
		public int newRank;

		public bool bonusStage;
		
		public int starsEarned;
		public bool isFirstTimeCompletingLevel;
		public bool improvedResult;
		public float healthPercentage;
		public bool upgradeCharacterLooks;
		public bool showEnemiesKilled;
		public int numEnemiesKilled;
		
		public bool isMultiplayerLevel;
	}

	[SerializeField] private UILabel m_coinsLabel;
	[SerializeField] private UILabel m_timeLabel;
	[SerializeField] private UILabel m_bestTimeLabel;
	[SerializeField] private UILabel m_rankNameLabel;
	[SerializeField] private UILabel m_numEnemiesKilledLabel;
	[SerializeField] private GameObject m_numEnemiesKilledLabelLabelGameObject;

	[SerializeField] private Animation m_rankAnimation;
	[SerializeField] private GameObject[] m_rankIconModels;
	[SerializeField] private Material[] m_rankMaterials;
	[SerializeField] private GameObject m_resultsTextParentObj;


	[SerializeField] private UIButtonDelegate m_storeButton;
	[SerializeField] private UIButtonDelegate m_continueButton;
	[SerializeField] private UIButtonDelegate m_replayButton;
	[SerializeField] private UIButtonDelegate m_bonusButton;

	[SerializeField] private AudioSource m_rankUpAudioSource;
	[SerializeField] private AudioSource m_rankUpNewCharacterAudioSource;
	[SerializeField] private AudioSource m_musicAudioSource;
	[SerializeField] private AudioClip m_starFillAudioClip;

	[SerializeField] private GameObject m_starResultsParentObj;
	[SerializeField] private GameObject m_improvedResultObj;
	[SerializeField] private UILabel m_starResultsHealthLabel;

	[SerializeField] private UISprite[] m_starIcons;



	public void InitializeRank(int rank)
	{
		// Rank 7 gives icon 2 and colour 1; here the material is applied at once, without the
		// delay used in Activate.
		int rankIndex = rank/3;
		int colorIndex = rank%3;

		if(m_rankIconModels.Length > rankIndex && m_rankMaterials.Length > colorIndex)
		{
			m_rankIconModels[rankIndex].renderer.material = m_rankMaterials[colorIndex];
		}
	}

	/// <summary>
	/// All four button references must be assigned, since each one is used directly.
	/// </summary>
	public void SetButtonDelegates(System.Action storeCallback, System.Action continueCallback, System.Action replayCallback, System.Action bonusCallback)
	{
		m_storeButton.SetCallbackDelegate(storeCallback);
		m_continueButton.SetCallbackDelegate(continueCallback);
		m_replayButton.SetCallbackDelegate(replayCallback);
		m_bonusButton.SetCallbackDelegate(bonusCallback);
	}

	public void Activate(LevelResultsData resultsData)
	{
		if(m_coinsLabel != null)
		{
			m_coinsLabel.text = resultsData.earnedCoins.ToString();
		}
		if(m_timeLabel != null)
		{
			m_timeLabel.text = Util.FormatTime(resultsData.time);
		}
		if(m_bestTimeLabel != null)
		{
			m_bestTimeLabel.text = Util.FormatTime(resultsData.bestTime);
		}
		if(m_numEnemiesKilledLabel != null)
		{
			if(!resultsData.showEnemiesKilled)
			{
				if(m_numEnemiesKilledLabelLabelGameObject != null)
					m_numEnemiesKilledLabelLabelGameObject.SetActive(false);
				m_numEnemiesKilledLabel.gameObject.SetActive(false);
			}
			else
			{
				if(m_numEnemiesKilledLabelLabelGameObject != null)
					m_numEnemiesKilledLabelLabelGameObject.SetActive(true);
				m_numEnemiesKilledLabel.gameObject.SetActive(true);
				m_numEnemiesKilledLabel.text = resultsData.numEnemiesKilled.ToString();
			}
		}
		if(m_rankNameLabel != null)
		{
			int clampedRank;
			// Ranks past the end of the name table show the last name.
			if(resultsData.newRank >= LevelCompletionManager.m_ranks.Length)
			{
				clampedRank = LevelCompletionManager.m_ranks.Length - 1;
			}
			else
			{
				clampedRank = resultsData.newRank;
			}

			m_rankNameLabel.text = LevelCompletionManager.m_ranks[clampedRank];
		}
		if(resultsData.bonusStage){
			if(m_bonusButton != null)
				m_bonusButton.gameObject.SetActive(true);
		}

		int rankIndex = resultsData.newRank/3;
		int colorIndex = resultsData.newRank%3;

		if(m_rankAnimation != null)
		{
			// An unchanged rank plays "Idle" with the music; a change plays a rank-up sound, then
			// "RankUp" when the colour index wraps to 0 and otherwise "ChangeColor". For a changed
			// newRank of 7 this gives "Rank3_ChangeColor".
			string colorString = string.Empty;

			// don't play particles
			if(resultsData.oldRank == resultsData.newRank)
			{
				colorString = "Idle";
				if(m_musicAudioSource != null) m_musicAudioSource.Play();
			}
			else
			{
				
				// play sound effect
				if(resultsData.upgradeCharacterLooks)
				{
					if(m_rankUpNewCharacterAudioSource != null) m_rankUpNewCharacterAudioSource.Play();
				}
				else
				{
					if(m_rankUpAudioSource != null) m_rankUpAudioSource.Play();
				}
				
				if(colorIndex == 0)
				{
					// resets the color back to red
					colorString = "RankUp";
				}
				else
				{
					colorString = "ChangeColor";
				}
			}

			string animationToPlay = "Rank" + (rankIndex+1) + "_" + colorString;
			m_rankAnimation.Play(animationToPlay);
		}

		

		// show the new rank icon
		if(m_rankIconModels.Length > rankIndex && m_rankMaterials.Length > colorIndex)
		{
			// ChangeMat waits 1.2 seconds before putting the new colour material on the icon for
			// the new rank.
			StartCoroutine(ChangeMat(m_rankIconModels[rankIndex], m_rankMaterials[colorIndex]));
		}

		// The improved-result badge is shown only for a repeat completion that improved; a first
		// completion never shows it.
		bool isBetterResult = resultsData.improvedResult && !resultsData.isFirstTimeCompletingLevel;
	
		StartCoroutine(ShowResults(resultsData.starsEarned, resultsData.healthPercentage, isBetterResult, resultsData.isMultiplayerLevel));
	}

	private IEnumerator ChangeMat(GameObject rankObj, Material mat)
	{
		yield return new WaitForSeconds(1.2f);
		rankObj.transform.renderer.material = mat;
	}

	
	/// <summary>
	/// Single player waits 2 s, shows the star panel and hides the results text, waits 1.75 s,
	/// fills stars 0.3 s apart, waits 1.75 s and hides the panel. Multiplayer skips the stars and
	/// waits 1.5 s. Both end by showing the results text.
	/// </summary>
	private IEnumerator ShowResults(int numStars, float healthPercentage, bool improvedResult, bool isMultiplayer)
	{
		if(!isMultiplayer)
		{
			yield return new WaitForSeconds(2f);
			
			// show the stars
			if(m_starResultsParentObj != null)
			{
				NGUITools.SetActive(m_starResultsParentObj, true);
			}
			if(m_resultsTextParentObj != null)
			{
				NGUITools.SetActive(m_resultsTextParentObj, false);
			}
			
			// animate the health
			if(m_starResultsHealthLabel != null)
			{
				// A health fraction of 0.456 is rounded to 46 and shown as "46% Life =".
				m_starResultsHealthLabel.text = Mathf.RoundToInt(healthPercentage * 100) + "% Life =" ;
			}
			
			yield return new WaitForSeconds(1.75f);
			
			// show stars
			if(m_starIcons != null && m_starIcons.Length >= numStars)
			{
				for(int i=0; i<numStars; i++)
				{
					// Each star is punched to twice its scale over 1.75 seconds while its sprite
					// switches to the full star.
					iTween.PunchScale(m_starIcons[i].gameObject, m_starIcons[i].transform.localScale * 2f, 1.75f);
					
					m_starIcons[i].spriteName = kStarFullSpriteName;
					
					if(m_starFillAudioClip != null)
					{
						// The fill sound plays at the world origin, once per star.
						AudioSource.PlayClipAtPoint(m_starFillAudioClip, Vector3.zero);
					}
					
					yield return new WaitForSeconds(0.3f);
				}
			}
	
			if(m_improvedResultObj != null && improvedResult)
			{
				NGUITools.SetActive(m_improvedResultObj, true);
			}
			yield return new WaitForSeconds(1.75f);
			
			// hide the stars
			
			if(m_starResultsParentObj != null)
			{
				NGUITools.SetActive(m_starResultsParentObj, false);
			}
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}
		
		// show results text here
		
		if(m_resultsTextParentObj != null)
		{
			NGUITools.SetActive(m_resultsTextParentObj, true);
		}
		
	}
}
