/// <summary>
/// The three kinds of level. Each name plus "Scene" is the scene of that area, and the last value
/// ends a rank: after it, play goes on at Mountain of the next rank.
/// </summary>
public enum LevelArea
{
	Mountain = 0,
	River = 1,
	Jungle = 2,
}
