using UnityEngine;

/// <summary>
/// Builds one run of vines, enemies, coin sets and checkpoint flags from designer segments, left to
/// right along x.
/// </summary>
public class JungleChunk : MonoBehaviour
{
	// The possible sizes of a vine
	public enum VineLength
	{
		Short,
		Medium,
		Long,
	}
	
	// The possible speeds of a vine
	public enum VineSpeed
	{
		VerySlow,
		Slow,
		Medium,
		Fast,
		VeryFast,
	}
	
	// The possible types of coins that can appear stretched along a vine
	// Long vines can have up to a Long coinset attached to it
	// Medium vines can have up to a Medium coinset attached to it
	// Short vines can have up to a Short coinset attached to it
	public enum CoinSet
	{
		None,
		LongClimb,
		LongJumpHigh,
		LongJumpLow,
		LongSwing,
		MediumClimb,
		MediumJumpHigh,
		MediumJumpLow,
		MediumSwing,
		ShortClimb,
		ShortJumpHigh,
		ShortSwing,
	}
	
	// The possible types of enemies that can appear along a vine
	public enum EnemyType
	{
		Spider,
		Gorilla,
		Ant,
		Mosquito,
		Piranha,
		Hippo,
	}

	// Defines a vine for the level.  Each vine needs to be attached to a particular segment
	[System.Serializable]
	public class SegmentVine
	{
		// Whether or not this chunk is the checkpoint chunk
		public bool isCheckpoint;
		
		// The length of the vine
		public VineLength vineLength;
		// The speed of the vine
		public VineSpeed vineSpeed;
		
		// The offset of the vine from the previous vine
		public float xOffset;
	}
	
	// Defines an enemy that is placed along the vine.  Each enemy needs to be attached to a particular segment
	[System.Serializable]
	public class Enemy
	{
		// The type of enemy
		public EnemyType enemyType;
		// The vine link that the enemy is attached to (only on Ants)
		public int attachedLink;
		public float xOffset;
		public float yOffset;
	}
	
	// Defines a segment of the vine.  Each segment defines what the character sees before going to the next segment.
	// A segment can only have one vine, but may have multiple enemies and coinsets.
	[System.Serializable]
	public class Segment
	{
		// The vine that the segment holds
		public SegmentVine segmentVine;
		// The set of enemies that appear along the vine
		public Enemy[] enemies;
		// The coin set that appears along the vine
		public CoinSet coinSet;
	}
	
	// Whether or not this chunk is the checkpoint chunk
	public bool isCheckpoint;
	// Whether or not this is the last chunk in the level
	public bool isLastChunk;
	
	// The flag that appears when this chunk is the checkpoint chunk and the segment contains vine (should not be on a rope);
	// it is placed where the first vine(link) is before jumping off
	GameObject checkPointFlagPrefab;
	
	// Prefab of the basic vine style
	GameObject vinePrefab;
	// Prefab of the short vines
	GameObject vineShortPrefab;
	// Prefab of the long vines
	GameObject vineLongPrefab;
	
	// Prefab of the ant enemy
	GameObject antPrefab;
	// Prefab of the spider enemy (also known as Green Banana)
	GameObject spiderPrefab;
	// Prefab of the gorilla enemy
	GameObject gorillaPrefab;
	// Prefab of the mosquito enemy
	GameObject mosquitoPrefab;
	// Prefab of the piranh enemy
	GameObject piranhaPrefab;
	// Prefab of the hippo enemy
	GameObject hippoPrefab;
	
	// Prefab of the long climb coinset
	GameObject longClimbPrefab;
	// Prefab of the long jump high coinset
	GameObject longJumpHighPrefab;
	// Prefab of the long jump low coinset
	GameObject longJumpLowPrefab;
	// Prefab of the long swing coinset
	GameObject longSwingPrefab;
	
	// Prefab of the medium climb coinset
	GameObject mediumClimbPrefab;
	// Prefab of the medium jump high coinset
	GameObject mediumJumpHighPrefab;
	// Prefab of the medium jump low coinset
	GameObject mediumJumpLowPrefab;
	// Prefab of the medium swing coinset
	GameObject mediumSwingPrefab;
	
	// Prefab of the short climb coinset
	GameObject shortClimbPrefab;
	// Prefab of the short jump high coinset
	GameObject shortJumpHighPrefab;
	// Prefab of the short swing coinset
	GameObject shortSwingPrefab;
	
	// The segments that make up this entire chunk
	public Segment[] segments;
	
	/// <summary>
	/// Resources.Load returns null for a missing path, and "as GameObject" keeps it null.
	/// Instantiating it later in BuildChunk would then fail.
	/// </summary>
	void Awake()
	{
		// These prefabs are stored in the Resources folder (not default, add manually)
		// =================
		// Load prefabs for the Vine
		vinePrefab = Resources.Load("JungleObjects/Vine") as GameObject;
		vineShortPrefab = Resources.Load("JungleObjects/VineShort") as GameObject;
		vineLongPrefab = Resources.Load("JungleObjects/VineLong") as GameObject;
		// Load prefabs for the Enemies
		antPrefab = Resources.Load("Enemies/Ant") as GameObject;
		mosquitoPrefab = Resources.Load("Enemies/Mosquito") as GameObject;
		spiderPrefab = Resources.Load("Enemies/Spider") as GameObject;
		gorillaPrefab = Resources.Load("Enemies/Gorilla") as GameObject;
		hippoPrefab = Resources.Load("Enemies/Hippo") as GameObject;
		piranhaPrefab = Resources.Load("Enemies/Piranha") as GameObject;
		// Load prefabs for the Coins
		longClimbPrefab = Resources.Load("CoinSets/CoinSetLongClimb01") as GameObject;
		longJumpHighPrefab = Resources.Load("CoinSets/CoinSetLongJumpHigh01") as GameObject;
		longJumpLowPrefab = Resources.Load("CoinSets/CoinSetLongJumpLow01") as GameObject;
		longSwingPrefab = Resources.Load("CoinSets/CoinSetLongSwing01") as GameObject;
		mediumClimbPrefab = Resources.Load("CoinSets/CoinSetMediumClimb01") as GameObject;
		mediumJumpHighPrefab = Resources.Load("CoinSets/CoinSetMediumJumpHigh01") as GameObject;
		mediumJumpLowPrefab = Resources.Load("CoinSets/CoinSetMediumJumpLow01") as GameObject;
		mediumSwingPrefab = Resources.Load("CoinSets/CoinSetMediumSwing01") as GameObject;
		shortClimbPrefab = Resources.Load("CoinSets/CoinSetShortClimb01") as GameObject;
		shortJumpHighPrefab = Resources.Load("CoinSets/CoinSetShortJumpHigh01") as GameObject;
		shortSwingPrefab = Resources.Load("CoinSets/CoinSetShortSwing01") as GameObject;
		
		// Load in checkpoint flag prefab
		checkPointFlagPrefab = Resources.Load("Flag") as GameObject;
	}
	
	
	/*
	 * This method retrieves the prefab of a particular coin set.
	 */
	GameObject GetCoinSet(CoinSet cSet)
	{
		switch(cSet)
		{
		case CoinSet.LongClimb:
			return longClimbPrefab;
		case CoinSet.LongJumpHigh:
			return longJumpHighPrefab;
		case CoinSet.LongJumpLow:
			return longJumpLowPrefab;
		case CoinSet.LongSwing:
			return longSwingPrefab;
		case CoinSet.MediumClimb:
			return mediumClimbPrefab;
		case CoinSet.MediumJumpHigh:
			return mediumJumpHighPrefab;
		case CoinSet.MediumJumpLow:
			return mediumJumpLowPrefab;
		case CoinSet.MediumSwing:
			return mediumSwingPrefab;
		case CoinSet.ShortClimb:
			return shortClimbPrefab;
		case CoinSet.ShortJumpHigh:
			return shortJumpHighPrefab;
		case CoinSet.ShortSwing:
			return shortSwingPrefab;
		// None maps to null, which is why BuildChunk checks for None before calling this.
		default:
			return null;
		}
	}
	
	/*
	 * This method maps a vine speed setting to the vine's actual speed.
	 */
	float GetVineSpeed(VineSpeed speed)
	{
		// Speeds step by 15, from 110 to 170.
		switch(speed)
		{
		case VineSpeed.VerySlow:
			return 110f;
		case VineSpeed.Slow:
			return 125f;
		case VineSpeed.Medium:
			return 140f;
		case VineSpeed.Fast:
			return 155f;
		case VineSpeed.VeryFast:
			return 170f;
		default:
			return 0f;
		}
	}
	
	/*
	 * This method builds the chunk starting at the given x position.  For each segment it places the enemies,
	 * the checkpoint flag, the coin set and a vine sized by the vine length, then advances the position by 10
	 * plus the vine's offset.  If the chunk is the checkpoint chunk, its first vine is a checkpoint.  Returns
	 * the x position after the chunk.
	 */
	public float BuildChunk(float xPosition)
	{
		if(isCheckpoint)
		{
			// This changes the serialized segment data, as do the xOffset changes below. Building
			// the same chunk again starts from the adjusted values.
			segments[0].segmentVine.isCheckpoint = true;
		}
		
		GameObject vineGO;
		int segmentCounter = 0;
		foreach(Segment segment in segments)
		{
			foreach(Enemy enemy in segment.enemies)
			{
				switch(enemy.enemyType)
				{
				// A mosquito widens the gap after this segment by 2, and a spider by 1. Several of
				// them add up.
				case EnemyType.Mosquito:
					segment.segmentVine.xOffset += 1f;
					// Flying enemies sit 5 left of the segment start, or 4 for gorillas. They
					// ignore the vine's own offset.
					Instantiate(mosquitoPrefab, new Vector3(xPosition + enemy.xOffset - 5, 12f + enemy.yOffset, -1.5f), Quaternion.identity);
					segment.segmentVine.xOffset += 1f;
					break;
				case EnemyType.Spider:
					Instantiate(spiderPrefab, new Vector3(xPosition + enemy.xOffset - 5, 12f + enemy.yOffset, -1.5f), Quaternion.identity);
					segment.segmentVine.xOffset += 1f;
					break;
				case EnemyType.Gorilla:
					Instantiate(gorillaPrefab, new Vector3(xPosition + enemy.xOffset - 4, 10f + enemy.yOffset, -1.5f), Quaternion.identity);
					break;
				case EnemyType.Hippo:
					// A hippo's height comes only from yOffset, while piranhas always sit at -1.
					Instantiate(hippoPrefab, new Vector3(xPosition + enemy.xOffset, enemy.yOffset, -1.5f), Quaternion.identity);
					break;
				case EnemyType.Piranha:
					Instantiate(piranhaPrefab, new Vector3(xPosition + enemy.xOffset, -1f, -1.5f), Quaternion.identity);
					break;
				default:
					break;
				}
			}
			
			switch(segment.segmentVine.vineLength)
			{
			case VineLength.Short:
				// A short vine is placed 1 left and the gap is cut by 1 again after it. For
				// example, from x 0 with offset 0, the vine is at -1 and the next segment starts
				// at 8.
				segment.segmentVine.xOffset--;
				
				// Place flag where the first link on this vine is
				if(segment.segmentVine.isCheckpoint)
				{
					// The flag goes at the segment start, not at the vine's offset.
					Instantiate(checkPointFlagPrefab, new Vector3(xPosition, -1, -1.5f), Quaternion.Euler(new Vector3(-90, -180, 0)));
				}
				if(segment.coinSet != CoinSet.None)
				{
					Instantiate(GetCoinSet(segment.coinSet), new Vector3(xPosition+segment.segmentVine.xOffset, 0, -1.5f), Quaternion.identity);
				}
				
				vineGO = Instantiate(vineShortPrefab, new Vector3(xPosition + segment.segmentVine.xOffset, 12.5f, -1.5f), Quaternion.identity) as GameObject;
				
				
				segment.segmentVine.xOffset--;
				break;
			case VineLength.Medium:
				// Place flag where the first link on this vine is
				if(segment.segmentVine.isCheckpoint)
				{
					Instantiate(checkPointFlagPrefab, new Vector3(xPosition, -1, -1.5f), Quaternion.Euler(new Vector3(-90, -180, 0)));
				}
				if(segment.coinSet != CoinSet.None)
				{
					Instantiate(GetCoinSet(segment.coinSet), new Vector3(xPosition+segment.segmentVine.xOffset, 0, -1.5f), Quaternion.identity);
				}
				vineGO = Instantiate(vinePrefab, new Vector3(xPosition + segment.segmentVine.xOffset, 12.5f, -1.5f), Quaternion.identity) as GameObject;
				break;
			case VineLength.Long:
				// A long vine is placed 1 right and the gap grows by 1 again after it. For
				// example, from x 0 the vine is at 1 and the next segment starts at 12.
				segment.segmentVine.xOffset++;
				
				// Place flag where the first link on this vine is
				if(segment.segmentVine.isCheckpoint)
				{
					Instantiate(checkPointFlagPrefab, new Vector3(xPosition, -1, -1.5f), Quaternion.Euler(new Vector3(-90, -180, 0)));
				}
				if(segment.coinSet != CoinSet.None)
				{
					Instantiate(GetCoinSet(segment.coinSet), new Vector3(xPosition+segment.segmentVine.xOffset, 0, -1.5f), Quaternion.identity);
				}
				vineGO = Instantiate(vineLongPrefab, new Vector3(xPosition + segment.segmentVine.xOffset, 12.5f, -1.5f), Quaternion.identity) as GameObject;
				
				segment.segmentVine.xOffset += 1f;
				break;
			// Only reachable for values outside the enum. It keeps vineGO assigned for the code
			// below.
			default:
				vineGO = Instantiate(vinePrefab, new Vector3(xPosition + segment.segmentVine.xOffset, 12.5f, -1.5f), Quaternion.identity) as GameObject;
				break;
			}
			
			// Every vine prefab must carry a Vine component.
			vineGO.GetComponent<Vine>().speed = GetVineSpeed(segment.segmentVine.vineSpeed);
			vineGO.GetComponent<Vine>().isCheckpoint = segment.segmentVine.isCheckpoint;
			
			foreach(Enemy enemy in segment.enemies)
			{
				switch(enemy.enemyType)
				{
				case EnemyType.Ant:
					// Ants attach to a vine link, so they can only be placed once the vine exists.
					vineGO.GetComponent<Vine>().PlaceCritter(Instantiate(antPrefab) as GameObject, enemy.attachedLink);
					break;
				default:
					break;
				}
			}
			
			// With offset 0, a medium vine advances x by 10.
			xPosition += 10f + segment.segmentVine.xOffset;
			
			++segmentCounter;
			// Only the final segment of the last chunk is marked, which makes GrabOn hold the
			// character there for the helicopter.
			if(segmentCounter == segments.Length && isLastChunk)
			{
				vineGO.GetComponent<Vine>().isLastVine = true;
			}
		}
		
		// The returned x is where the next chunk starts.
		return xPosition;
	}
}
