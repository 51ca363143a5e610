/*
 * Formats seconds as zero-padded minutes:seconds and drops the fraction, so 125.7 becomes 02:05.
 */
using UnityEngine;

public static class Util
{
    #region Constants

    private const string kTimeFormatString = "{0:00}:{1:00}";

    #endregion Constants

    #region Methods

    public static string FormatTime(float time)
    {
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;

        return string.Format(kTimeFormatString, minutes, seconds);
    }

    #endregion Methods
}
