/*
 * Starts ad setup when a scene starts and keeps audio paused if an AdColony video is still
 * playing.
 */
using UnityEngine;

public class AdInitialize : MonoBehaviour
{
	void Start ()
	{
		AdManager.InitializeAds();
		if (AdManager.isAdColonyInProgress)
		{
			AudioListener.pause = true;
		}
	}
}
