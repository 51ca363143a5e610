/*
 * Deferred notification that passes m_rankUnlocked to any OnRankUnlocked subscribers once play
 * returns to the menu.
 */
using System;

public class RankUpEventNotification : EventNotification
{
    public static Action<int> OnRankUnlocked;
    public int m_rankUnlocked;

    protected override void Notify()
    {
        if (OnRankUnlocked != null)
        {
            OnRankUnlocked(m_rankUnlocked);
        }
    }
}
