/*
 * Animates a result label. Enabling it collapses the label to zero scale, and each count coroutine
 * scales it back to its original size over 0.5 s, then ticks the text up one step every 0.05 s.
 * CountTime shows minutes and seconds, and CountCoins counts from 0 up to the total.
 */
using System.Collections;
using UnityEngine;

public class JungleResultPopIn : MonoBehaviour
{
    private Vector3 originalSize;
    private UILabel label;

    private void Awake()
    {
        // Awake runs before OnEnable, so the original scale is captured before it is zeroed.
        originalSize = gameObject.transform.localScale;
        label = gameObject.GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        gameObject.transform.localScale = Vector3.zero;
    }

    public IEnumerator CountTime(float time)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", originalSize, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.5f);
        // Counts up through every second: each full minute runs to 59, the last one to the
        // leftover seconds, so 125 s shows 00:00..00:59, 01:00..01:59, 02:00..02:05.
        for (int minutes = 0; minutes <= (int)time / 60; minutes++)
        {
            for (int seconds = 0; seconds <= (minutes < (int)time / 60 ? 59 : (int)time % 60); seconds++)
            {
                label.text = string.Format("Time : {0:00}:{1:00}", minutes, seconds);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    public IEnumerator CountCoins(int coins)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", originalSize, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.5f);
        // Shows coins+1 values, so 20 coins takes 21 steps, about 1.05 s after the pop-in.
        for (int i = 0; i <= coins; i++)
        {
            label.text = "Coins : " + i.ToString();
            yield return new WaitForSeconds(0.05f);
        }
    }
}
