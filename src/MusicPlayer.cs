/*
 * Starts the intro source if one is assigned, and a coroutine waits for it to finish before
 * starting the body; with no intro, the body plays at once. Pause and Play act on whichever source
 * the intro flag currently selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays an optional intro clip, then the main song body.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    [SerializeField]
    private AudioSource m_songStart;
    [SerializeField]
    private AudioSource m_songBody;
    
    private bool m_isPlayingIntro;
    private bool m_isPaused;

    private void Start()
    {
        if (m_songStart != null)
        {
            m_isPlayingIntro = true;
            m_songStart.Play();
            if (m_songBody != null)
            {
                StartCoroutine(WaitForEndOfSong());
            }
        }
        else
        {
            m_isPlayingIntro = false;
            PlayBody();
        }
    }

    public void Pause()
    {
        m_isPaused = true;
        if (m_isPlayingIntro)
        {
            m_songStart.Pause();
        }
        else
        {
            m_songBody.Pause();
        }
    }

    public void Play()
    {
        m_isPaused = false;
        if (m_isPlayingIntro)
        {
            m_songStart.Play();
        }
        else
        {
            m_songBody.Play();
        }
    }

    private IEnumerator WaitForEndOfSong()
    {
        // The pause check matters because a paused AudioSource reports isPlaying as false, so
        // without it pausing the intro would start the body early.
        while (m_songStart.isPlaying || m_isPaused)
        {
            yield return null;
        }

        m_isPlayingIntro = false;

        PlayBody();
    }

    private void PlayBody()
    {
        if (m_songBody != null)
        {
            m_songBody.Play();
        }
    }
}
