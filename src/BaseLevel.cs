using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parent class that spawns the components in the level. The derived classes must be on the root of the level
/// prefab that includes the triggers at the end of each chunk and the game managers that spawns and initializes
/// the level.
/// </summary>
public abstract class BaseLevel : MonoBehaviour
{
    /// <summary>
    /// Data that defines what a level chunck to spawn is.
    /// </summary>
    [System.Serializable]
    protected class LevelChunkData
    {
        public BaseLevelChunk levelChunk;                                 // the level chunk to spawn
        public bool hasCheckpoint;                                 // does this chunk have a checkpoint?
    }
    
    // User assigned
    [SerializeField]
    protected LevelChunkData[] m_chunkData;                                // array of chunk data that defines the level

    protected int m_numChunks;                                       // number of chunks to spawn
    
    protected Vector3 m_leftMostPoint;                               // the starting point of the level
    protected Vector3 m_rightMostPoint;                              // the finish point of the level

    // Cached values, by-product of spawning
    List<Vector3> m_checkpointPositions;                      		// the pointions of the checkpoints

    // State members
    private BaseLevelChunk[] m_spawnedChunks;						// the instantiated spawned chunks array
    
    private int m_chunkIndexPlayerIsIn;								// the chunk index that the player is currently on

    /// <summary>
    /// Gives the derived class a change to spawn a particular prefab, initialize it, and assign it a
    /// checkpoint if present
    /// </summary>
    protected abstract Checkpoint SpawnCheckPoint(Vector3 pos);
    
    /// <summary>
    /// Defines how different derived classes spawn the chunks
    /// </summary>
    protected abstract BaseLevelChunk SpawnChunk(LevelChunkData lcd, BaseLevelChunk lastSpawnedChunk);
    
    public int NumChunks { get{ return m_numChunks; } }
    
    public Vector3 LeftMostPoint { get { return m_leftMostPoint; } }

    public Vector3 RightMostPoint { get { return m_rightMostPoint; } }
    
    public List<Vector3> CheckpointPositions { get { return m_checkpointPositions; } } 
    
    /// <summary>
    /// Spawns all chunks of the level and records the checkpoint positions.
    /// </summary>
    protected virtual void Awake()
    {	
        // An empty chunk array leaves m_spawnedChunks null, and InitializeChunk in Start would
        // then throw on its Length.
        if( m_chunkData.Length > 0 )
        {
            m_spawnedChunks = new BaseLevelChunk[ m_chunkData.Length ];
            m_checkpointPositions = new List<Vector3>();

            int chunkIndex = 0;
			// The first chunk never gets a checkpoint, even if hasCheckpoint is set.
			BaseLevelChunk spawnedChunk = SpawnChunk(m_chunkData[chunkIndex], null);

            if(spawnedChunk != null)
            {
                m_leftMostPoint = spawnedChunk.LeftMost.position;

                // We need to register the callback to spawnChunk method only once
                spawnedChunk.SetEndTriggerHitCallback( () => PlayerHitEndOfChunk(0) );
                m_spawnedChunks[chunkIndex] = spawnedChunk;
            }

			chunkIndex++;

            for ( ; chunkIndex < m_chunkData.Length ; chunkIndex++ )
            {
                LevelChunkData levelChunk = m_chunkData[ chunkIndex ];

				// If a spawn fails, spawnedChunk is null, which is passed to the next SpawnChunk
				// call; the null slot stays in the array.
				spawnedChunk = SpawnChunk(levelChunk, spawnedChunk);

                if(spawnedChunk != null)
                {
                    int endedChunkIndex = chunkIndex;
                    spawnedChunk.SetEndTriggerHitCallback( () => PlayerHitEndOfChunk(endedChunkIndex) );

                    if(levelChunk.hasCheckpoint) // has a checkpoint?
                    {
                        // A checkpoint sits at the left edge of its chunk, and its index lets a
                        // respawn restart from that chunk.
                        Vector3 checkpointPos = spawnedChunk.LeftMost.position;

                        Checkpoint checkpoint = SpawnCheckPoint(checkpointPos);

						if(checkpoint != null)
						{
							checkpoint.ChunkIndex = chunkIndex;
						}

                        m_checkpointPositions.Add(checkpointPos);
                    }
					
                    m_spawnedChunks[chunkIndex] = spawnedChunk;
                }
            }

            if(spawnedChunk != null)
            {
                // Taken from the last spawned chunk; if that one failed, the right-most point
                // keeps its default of zero.
                m_rightMostPoint = spawnedChunk.RightMost.position;
            }
        }
    }

    /// <summary>
    /// Enables the first chunk of the level
    /// </summary>
    protected virtual void Start()
    {
        InitializeChunk(0);
    }

    /// <summary>
    /// Spawn next chunk
    /// Delegate called by each chunk when the player hits the end trigger of the chunk.
    /// </summary>
    virtual protected void PlayerHitEndOfChunk(int chunkIndex)
    {
        // Only the end of the chunk the player is in counts: the trigger fires on every entry, so
        // walking back into a chunk's end again advances nothing.
        if(chunkIndex != m_chunkIndexPlayerIsIn)
        {
            return;
        }

        // Get next chunk after the one that calls this function
        // If chunk requested is last one in array, do nothing.
        m_chunkIndexPlayerIsIn++;
        InitializeChunk(m_chunkIndexPlayerIsIn);

        // The chunk just left stays active; only chunks two or more behind the player are
        // disabled.
        if(m_chunkIndexPlayerIsIn > 1) // deactivate the previous chunk
        {
            for(int chunkIdx = m_chunkIndexPlayerIsIn - 2; chunkIdx >= 0 ; chunkIdx--)
            {
                // This loop goes back to index 0 each time, so chunks disabled earlier are
                // disabled again.
                m_spawnedChunks[chunkIdx].Disable();
            }
        }
    }

    /// <summary>
    /// Take the SpawnedChunks array of chunks and initialize a passed chunk
    /// </summary>
    private void InitializeChunk(int chunkIndex)
    {
        if(chunkIndex >= m_spawnedChunks.Length || chunkIndex < 0)
        {
            return;
        }

        m_spawnedChunks[chunkIndex].Initialize();
    }

    /// <summary>
    /// Tells the level what chunk index to start from after the checkpoint has been hit.
    /// Virtual since we need to account for 3d where the spawned levels are really off
    /// </summary>
    protected virtual int GetRespawnIndex(Checkpoint checkpoint)
    {
        return checkpoint.ChunkIndex;
    }

    /// <summary>
    /// Restarts the level from the chunk of the given checkpoint, or from the beginning if there is none.
    /// </summary>
    public void RespawnOnCheckpoint(Checkpoint checkpoint)
    {
        if(checkpoint == null) // Missing checkpoint, assume full respawn
        {
            m_chunkIndexPlayerIsIn = 0;
            InitializeChunk(0);
        }
        else // Specific checkpoint was given.
        {
            m_chunkIndexPlayerIsIn = GetRespawnIndex(checkpoint);
            
            // reset the chunks from the respawn chunk index and beyond
            for(int chunkIndex = m_chunkIndexPlayerIsIn; chunkIndex < m_spawnedChunks.Length; chunkIndex++)
            {
                m_spawnedChunks[chunkIndex].Reset();
            }
            
            InitializeChunk(m_chunkIndexPlayerIsIn);
        }
    }
	
	public void RespawnAtBeginning()
	{
		m_chunkIndexPlayerIsIn = 0;
        InitializeChunk(0);
	}
}
