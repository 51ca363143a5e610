using UnityEngine;

/// <summary>
/// Counts level time, leaving out paused spans, and shows it as minutes and seconds on the timer
/// label.
/// </summary>
public class Timer : MonoBehaviour 
{
    #region Fields
	public float levelTime;

    private float startTime;
    private float pauseTime;
    private float timeSpentPaused;
    private UILabel labelTimer;
    private bool isTimerPaused;

    #endregion Fields

    #region Unity Hooks

	void Awake() 
    {
        labelTimer = GameObject.Find("TimerLabel").GetComponent<UILabel>();
	}

    void OnEnable()
    {
        BaseGameManager.onPause += OnPause;
    }

    void OnDisable()
    {
        BaseGameManager.onPause -= OnPause;
    }

	void Start()
	{
		startTime = Time.time;
	}
	
	void Update()
	{
        if (!isTimerPaused)
        {
            // Elapsed time is rebuilt from Time.time each frame rather than summed, so pauses are
            // removed by subtracting their total.
            levelTime = Time.time - startTime - timeSpentPaused;
            labelTimer.text = Util.FormatTime(levelTime);
        }
	}

    #endregion Unity Hooks

    #region Methods

    private void OnPause(bool isPaused)
    {
        if (isPaused)
        {
            isTimerPaused = true;
            pauseTime = Time.time;
        }
        else
        {
            // Adds the length of this pause. A resume with no pause before it would count from
            // zero.
            timeSpentPaused += Time.time - pauseTime;
            isTimerPaused = false;
        }

    }

    /// <summary>
    /// Reduces the time from timer (Power) by adding the time to
    /// the timer's base start time.
    /// </summary>
    public void PowerReduceTime(float time)
    {
        // A later start time means less elapsed time. Example: 30 elapsed seconds less 10 shows
        // 00:20.
        startTime += time;
    }

    public void SetActive(bool isActive)
    {
        // Stopping records pauseTime as a pause does, so the resume after a continue leaves out
        // only the time spent stopped.
        if (!isActive)
            pauseTime = Time.time;
        isTimerPaused = !isActive;
    }

    #endregion Methods
}
