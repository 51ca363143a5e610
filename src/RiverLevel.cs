/*
 * Builds the river level's scenery before running the base level start. Using a random generator
 * seeded with the level's rank, it lays a row of background prefabs across the level's width and
 * places one river ad at a random point along it. The same rank always gives the same layout. It
 * also places each new chunk so that its left edge meets the right edge of the previous chunk, and
 * spawns checkpoints from the prefab holder.
 */
using UnityEngine;

public class RiverLevel : BaseLevel
{
    private Vector3 m_adSpawnPosition = new Vector3(0, 4, 584);

    private const float kChunkOffset = 0.0f;
    private const float kBackgroundLength = 30f;
    private const float kAdSpawnChance = 100f; //percent

    protected override void Start()
    {
        if (RiverPrefabHolder.Instance != null)
        {
            // notes: setting the background prefabs
            int levelNumber;
            if (LevelChanger.Instance.LevelData != null)
                levelNumber = LevelChanger.Instance.LevelData.rankNumber;
            else
                levelNumber = 1;
            // Seeding with the rank makes the background choice and ad position repeat for the
            // same level. Without level data, rank 1 is used.
            System.Random rand = new System.Random(levelNumber);

            GameObject[] backgroundPrefabs = RiverPrefabHolder.Instance.m_backgroundPrefabs;

            if (backgroundPrefabs != null && backgroundPrefabs.Length > 0)
            {

                // Figure out how many background to create.

                float levelWidth = m_rightMostPoint.x - m_leftMostPoint.x;
                // Two extra tiles are added to cover the edges. For example, a width of 300 gives
                // 300 / 30 + 2 = 12 tiles, placed at x = -30, 0, and so on up to 300.
                int numBackgrounds = Mathf.RoundToInt(levelWidth / kBackgroundLength) + 2;

                Vector3 spawnPos = new Vector3(-1 * kBackgroundLength, -0.25f, -5);

                // Create background objects randomly.
                for (int i = 0; i < numBackgrounds; ++i)
                {
                    int prefabIndex = rand.Next(0, backgroundPrefabs.Length);

                    Instantiate(backgroundPrefabs[prefabIndex], spawnPos, Quaternion.identity);

                    spawnPos.x += kBackgroundLength;
                }
            }

            // notes: spawning an ad
            if (RiverPrefabHolder.Instance.m_riverAd != null &&
                rand.Next(1, 100) <= kAdSpawnChance)
            {
                // The result ranges from 0.01 to 0.99 of the level width, measured from its left
                // end. For example, 0.5 on a level running from 0 to 300 gives x 150.
                float percentProgression = rand.Next(1, 100) / 100f;

                float spawnX = ((m_rightMostPoint.x - m_leftMostPoint.x) * percentProgression) + m_leftMostPoint.x;

                GameObject riverAd = Instantiate(RiverPrefabHolder.Instance.m_riverAd) as GameObject;

                m_adSpawnPosition.x = spawnX;

                riverAd.transform.position = m_adSpawnPosition;
            }
        }
        base.Start();
    }

    protected override BaseLevelChunk SpawnChunk(LevelChunkData lcd, BaseLevelChunk lastSpawnedChunk)
    {
        if (lcd == null || lcd.levelChunk == null)
            return null;

        // Create new level chunk.
        BaseLevelChunk newChunk = Instantiate(lcd.levelChunk) as BaseLevelChunk;

		// The first chunk keeps the position from its prefab. Each later chunk is shifted right by
		// the previous chunk's right-to-center distance plus its own left-to-center distance. For
		// example, 10 + 12 moves it 22 units.
		if( lastSpawnedChunk != null )
		{
			Vector3 chunkPos = lastSpawnedChunk.transform.position;
			float currToCenter = lastSpawnedChunk.GetRightToCenter();
			float prefabToCenter = newChunk.GetLeftToCenter();

			float offsetX = currToCenter + prefabToCenter;

			chunkPos.x += offsetX;

			newChunk.transform.position = chunkPos;
		}

        return newChunk;
    }

    protected override Checkpoint SpawnCheckPoint(Vector3 pos)
    {
        return Instantiate(RiverPrefabHolder.Instance.m_checkpointPrefab, pos, Quaternion.identity) as Checkpoint;
    }
}
