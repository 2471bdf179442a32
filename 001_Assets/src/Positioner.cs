using UnityEngine;
using Vector2i = BasicTypes.Vector2i;

public static class Positioner
{
	/// <summary>
	/// Snaps to the centre of the nearest cell. Mathf.Round sends .5 to the even integer, so (2.5,
	/// y, 3.2) becomes (2.5, y, 3.5).
	/// </summary>
	public static Vector3 GetZeroPointFivePosition (Vector3 inputPosition)
	{
		return new Vector3 (Mathf.Round (inputPosition.x) + 0.5f, inputPosition.y, Mathf.Round (inputPosition.z) + 0.5f);
	} // function end

	public static Vector3 GetZeroPosition (Vector3 inputPosition, Vector2i correction, int size)
	{
		// Getting correct map coordinates
		Vector2i mapPosition = GetMapPositionFromWorldCoordinate (inputPosition);
		// correcting by a half grid step, so we place the building to the correct subgrid point
		Vector2i correctedPosition = new Vector2i (mapPosition.x + correction.x, mapPosition.y + correction.y);
		// Clamping to bounds of area
		correctedPosition.x = Mathf.Clamp (correctedPosition.x, 0, Globals.areaWidth-1 - (size - 1));
		correctedPosition.y = Mathf.Clamp (correctedPosition.y, 0, Globals.areaHeight-1 - (size - 1));
		// Converting to world
		return GetWorldCoordinateFromMapPosition (correctedPosition);
	} // function end
	
	// Maximum Range of universe +-48
	public static Vector2i GetMapPositionFromWorldCoordinate (Vector3 worldCoordinate)
	{
		Vector2i mapPosition;

		// We round DOWN to int. In order to be consistant with unity, all casts from float to int are considered to be floor casts
		// The reason is that iff we did a round cast, we would map values larger than 95 to our map - which is incorrect
		// Origin value = Border value
		//     0.0f        48/-48
		//     1.0f        49/-47
		//    -0.5f        47/-49
		mapPosition.x = Mathf.Clamp(Mathf.FloorToInt (worldCoordinate.x) + Globals.halfAreaWidth, 0, Globals.areaWidth-1);
		mapPosition.y = Mathf.Clamp(Mathf.FloorToInt (worldCoordinate.z) + Globals.halfAreaHeight, 0, Globals.areaHeight-1);

		return mapPosition;
	} // function end

	public static Vector2i GetPathFindPosFromMapPosition (Vector2i mapPos)
	{
		// Returns the first path cell of the block that this map cell covers on the finer
		// pathfinding grid.
		Vector2i result = new Vector2i (mapPos.x * Globals.pathFindScale, mapPos.y * Globals.pathFindScale);

		return result;
	} // function end

	public static Vector2i GetPathPosFromWorldCoordinate (Vector3 worldCoordinate)
	{
		// We round DOWN to int. In order to be consistant with unity, all casts from float to int are considered to be floor casts
		// The reason is that iff we did a round cast, we would map values larger than 95 to our map - which is incorrect
		// Origin value = Border value
		//     0.0f        48/-48
		//     1.0f        49/-47
		//    -0.5f        47/-49

		Vector2i mapPosition;
		// Scaling happens before flooring, so positions are resolved at path-grid precision before
		// the offset and clamp.
		mapPosition.x = Mathf.Clamp(Mathf.FloorToInt (worldCoordinate.x * Globals.pathFindScale) + Globals.pathHalfX, 0, Globals.pathFindSize-1);
		mapPosition.y = Mathf.Clamp(Mathf.FloorToInt (worldCoordinate.z * Globals.pathFindScale) + Globals.pathHalfY, 0, Globals.pathFindSize-1);
		
		return mapPosition;
	} // function end

	public static Vector2i GetMapPositionFromPath (Vector2i mapPos)
	{
		Vector2i result = new Vector2i (mapPos.x / Globals.pathFindScale, mapPos.y / Globals.pathFindScale);
		
		return result;
	} // function end

	public static Vector3 GetWorldCoordinateFromPathPosition (Vector2i mapPosition)
	{
		return new Vector3 (mapPosition.x / Globals.pathFindScale - Globals.halfAreaWidth, 0, mapPosition.y / Globals.pathFindScale - Globals.halfAreaHeight);
	} // function end

	/// <summary>
	/// For in-range cells this inverts GetMapPositionFromWorldCoordinate and returns the cell's
	/// lower corner at y = 0. Cell halfAreaWidth maps to world x = 0.
	/// </summary>
	public static Vector3 GetWorldCoordinateFromMapPosition (Vector2i mapPosition)
	{
		return new Vector3 (mapPosition.x - Globals.halfAreaWidth, 0, mapPosition.y - Globals.halfAreaHeight);
	} // function end

	public static Vector3 GetBuildingPlanePosition (Vector2i mapPos, Base.BuildingType buildingType)
	{
		return new Vector3 (mapPos.x - (Globals.halfAreaWidth), 0, mapPos.y - (Globals.halfAreaHeight));
	} // function end

	public static Vector3 GetBuildingTargetPositionFromPivot (Transform building, Base.BuildingType buildingType)
	{
		Vector3 resultPosition = building.position;
		return resultPosition;
	} // function end

} // class end
