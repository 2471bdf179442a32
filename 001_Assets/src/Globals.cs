// The sizes of the base area (the map of HqMap, 96 x 96 blocks around the world origin) and of its path-finding grid.
public static class Globals
{
	public const int areaWidth = 96;
	public const int areaHeight = 96;
	public const int halfAreaWidth = areaWidth / 2;
	public const int halfAreaHeight = areaHeight / 2;

	// HqMap keeps one path-finding cell a block (pathfindSize = worldSize * 1).
	public const int pathFindScale = 1;
	public const int pathFindSize = areaWidth * pathFindScale;
	public const int pathHalfX = pathFindSize / 2;
	public const int pathHalfY = pathFindSize / 2;
}
