/*
 * Builds a jungle level by instantiating each chunk prefab in order and laying them end to end
 * along x, starting at x=2. Each chunk's BuildChunk returns the x where the next chunk begins.
 * Every even-indexed chunk becomes a checkpoint and its start x is recorded, and the final chunk
 * is flagged as last. RightMostX holds the end x once building is done.
 */
using System.Collections.Generic;
using UnityEngine;

public class JungleLevel : MonoBehaviour
{
    public GameObject[] jungleChunks;
    private float xPosition;
    private List<Vector3> m_checkpointPositions;

    public float RightMostX
    {
        get { return xPosition; }
    }

    public List<Vector3> CheckpointPositions
    {
        get { return m_checkpointPositions; }
    }

    private void Awake()
    {
        m_checkpointPositions = new List<Vector3>();
    }

    public void BuildLevel()
    {
        xPosition = 2f;
        GameObject chunk;
        int chunkIndex = 0;
        foreach (GameObject chunkPrefab in jungleChunks)
        {
            chunk = Instantiate(chunkPrefab) as GameObject;
            // Chunks 0, 2, 4 and so on are checkpoints, so five chunks record three checkpoint
            // positions.
            if (chunkIndex % 2 == 0)
            {
                chunk.GetComponent<JungleChunk>().isCheckpoint = true;
                m_checkpointPositions.Add(new Vector3(xPosition, 0f, 0f));
            }
            chunkIndex++;
            // chunkIndex is already incremented here, so the match comes on the final prefab of
            // the array.
            if (chunkIndex == jungleChunks.Length)
            {
                chunk.GetComponent<JungleChunk>().isLastChunk = true;
            }
            xPosition = chunk.GetComponent<JungleChunk>().BuildChunk(xPosition);
        }
    }
}
