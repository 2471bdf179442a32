/*
 * Small class that contains paired Information about a building
 * Including a building's id and its x and y Coordinate
 * This class should only be used for checks within the Terrain and has no meaning otherwise.
 *
 */
public class BuildingBaseMapCheck
{
	public int id;
	public int xPos;
	public int yPos;

	/// <summary>
	/// Coordinates are stored exactly as given, with no bounds check against the map.
	/// </summary>
	public BuildingBaseMapCheck(int buildingId, int x, int y)
	{
		id = buildingId;
		xPos = x;
		yPos = y;
	}
}
