/*
 * Small class that contains paired Information about a destroyable
 * Including a destroyable's id and its x and y Coordinate
 * This class should only be used for checks within the Terrain and has no meaning otherwise.
 *
 */
public class DestroyableBaseMapCheck
{
	public int id;
	public int xPos;
	public int yPos;

	public DestroyableBaseMapCheck(int destroyableId, int x, int y)
	{
		id = destroyableId;
		xPos = x;
		yPos = y;
	}
}
