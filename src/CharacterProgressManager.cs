/*
 * Keeps the character level in PlayerPrefs and raises it only when rank 4 or rank 13 is unlocked.
 * Any other rank returns false without writing anything.
 */
using UnityEngine;

public static class CharacterProgressManager {

    const string kCharLevelKey  = "CharacterLevel";

    public static bool SetCharacterLevelOnRankUp(int newRankUnlocked)
    {
      int newCharLevel = 0;

      switch(newRankUnlocked)
      {
        case 4:  newCharLevel = 1; break;
        case 13: newCharLevel = 2; break;
        default:
            return false;
      }
      
      int oldCharLevel = PlayerPrefs.GetInt(kCharLevelKey, 0);
      // The stored level never goes down. For example, unlocking rank 4 when the stored level is
      // already 2 returns false.
      if ( oldCharLevel < newCharLevel )
      {
        PlayerPrefs.SetInt(kCharLevelKey, newCharLevel);
        return true;
      }
      else
      {
        return false;
      }
    }

    public static int GetCharacterLevel()
    {
        return PlayerPrefs.GetInt(kCharLevelKey, 0);
    }
}
