using UnityEngine;

/// <summary>
/// Stand-alone implementation with no network and no opponent. Starting a match asks for a level
/// and begins the local player's turn at once; a submitted turn is only logged and recorded.
/// </summary>
public class MultiplayerDebugManager : MultiplayerManager
{
    private const string kDebugMatchId = "debug_match";

    public override void ShowStartMatchInterface()
    {
        Debug.Log("Show Start Match Interface");

        // Nothing starts unless someone (the level select menu) is there to pick the level.
        if (OnMatchNeedLevelSelect != null)
        {
            OnMatchNeedLevelSelect(StartMatch);
        }
    }

    public override void SubmitTurn(float time, LevelData levelData)
    {
        Debug.Log("Submitting Turn " + time + " on " + GetMessageLevelName(levelData.levelArea, levelData.rankNumber));

        if (m_turnData != null)
        {
            m_turnData.myTime = time;
            m_turnData.myTimeSubmitted = true;
        }
    }

    private void StartMatch(LevelArea levelArea, int levelNum)
    {
        m_turnData = new MultiplayerTurnData();
        m_turnData.levelArea = levelArea;
        m_turnData.levelNum = levelNum;

        Debug.Log("Starting debug match " + m_turnData);

        if (OnTurnBegin != null)
        {
            OnTurnBegin(kDebugMatchId, m_turnData);
        }
    }
}
