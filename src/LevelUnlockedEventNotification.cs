/*
 * Deferred notification that passes the stored unlocked level to any OnLevelUnlocked subscribers
 * once play returns to the menu.
 */
using System;

public class LevelUnlockedEventNotification : EventNotification
{
    public static Action<LevelData> OnLevelUnlocked;
    public LevelData m_levelUnlocked;

    protected override void Notify()
    {
        if (OnLevelUnlocked != null)
        {
            OnLevelUnlocked(m_levelUnlocked);
        }
    }
}
