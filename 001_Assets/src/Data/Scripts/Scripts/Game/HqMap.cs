/*
 * Keeps a square grid of placement blocks for a headquarters map, plus a byte grid of the same
 * size that feeds an A* World used for pathfinding. SetBuilding, SetBlockage, SetCanyon,
 * SetBridge, RemoveBuilding and RemoveAllBlockages write both grids and then call UpdateWorld on
 * the square they touched, so the World learns of a change only through that call. The Replace
 * methods and GenerateJumpBridges change the grids directly and leave the World as it was. Other
 * methods test footprints, search for free spots, collect border cells and render either grid to a
 * Unity texture. The World and worldSideSize are static, so every HqMap instance shares them.
 */
using System;
using System.Collections.Generic;
using AStar;
using BasicTypes;
using UnityEngine;

public class HqMap
{
    /// <summary>
    /// One grid cell, holding its kind and the id of the building or blockage that owns it. Canyon
    /// and bridge cells store -1, and cleared cells store 0.
    /// </summary>
    public struct Block
    {
        public int buildingId;
        public HqMap.BlockType bType;
    }

    public enum BlockType
    {
        Empty,
        Building,
        Blockage,
        DefenceActive,
        DefencePassive,
        Canyon,
        Bridge
    }

    /// <summary>
    /// GetBuildingIdAt returns this value for coordinates off the grid.
    /// </summary>
    public const int mapError = -13;

    /// <summary>
    /// These overlay colours have half alpha. GenerateBlockMap uses okGreen and noRed, and
    /// GenerateFreeAreaMap uses okGreen, noRed, cornerBlue and hoverBridge for pathfind codes 0 to
    /// 3.
    /// </summary>
    private readonly Color okGreen = new Color(0f, 0.7f, 0f, 0.5f);

    private readonly Color noRed = new Color(0.8f, 0.2f, 0.3f, 0.5f);

    private readonly Color cornerBlue = new Color(0f, 0.86f, 0f, 0.5f);

    private readonly Color hoverBridge = new Color(0f, 0f, 1f, 0.5f);

    private readonly Color routeColor = new Color(1f, 0.86f, 0f, 0.5f);

    /// <summary>
    /// Indexed as [x, y], so dimension 0 is x.
    /// </summary>
    private HqMap.Block[,] hqBlocks;

    /// <summary>
    /// Preview footprint written by SetBuildingToTemp; the placement checks and pathfinding in this
    /// class never read it.
    /// </summary>
    private bool[,] tempBuildingPosition;

    /// <summary>
    /// Per-cell pathfinding codes: 0 is passable, 1 is blocked (canyons and footprint interiors), 2
    /// is a footprint border cell, and 3 is a canyon cell marked by GenerateJumpBridges.
    /// UpdateWorld blocks only code 1.
    /// </summary>
    private byte[,] pathfindTable;

    /// <summary>
    /// Static, so one World is shared by all HqMap instances; UpdateWorld creates it on first use
    /// if CreateWorld has not been called.
    /// </summary>
    public static World world = null;
    /// <summary>
    /// Equals the map side with a scale factor of 1, so pathfind cell (x, y) is the same cell as
    /// hqBlocks[x, y]. The one-pass k, l and num loops in the setters depend on this.
    /// </summary>
    private int pathfindSize;

    /// <summary>
    /// Each constructor call overwrites this, so it holds the side of the most recently created
    /// map.
    /// </summary>
    public static int worldSideSize;

    private BasicTypes.Vector3 tempSortBuildingBorderAreaVector;

    /// <summary>
    /// New Block structs default to Empty with id 0, and the pathfind table starts at all zeros, so
    /// a new map is entirely free and passable.
    /// </summary>
    public HqMap(int worldSize)
    {
        this.hqBlocks = new HqMap.Block[worldSize, worldSize];
        this.tempBuildingPosition = new bool[worldSize, worldSize];
        HqMap.worldSideSize = worldSize;
        this.pathfindSize = worldSize * 1;
        this.pathfindTable = new byte[this.pathfindSize, this.pathfindSize];
    }

    public HqMap.BlockType GetBlockTypeAt(Vector2i xy)
    {
        return this.GetBlockTypeAt(xy.x, xy.y);
    }

    public HqMap.BlockType GetBlockTypeAt(int x, int y)
    {
        // Has no bounds check, unlike IsEmptyAt, so callers must pass coordinates inside the grid.
        return this.hqBlocks[x, y].bType;
    }

    public bool IsEmptyAt(int x, int y)
    {
        // Coordinates off the grid return false, so footprint checks treat anything past the map
        // edge as occupied.
        return -1 < x && x < this.hqBlocks.GetLength(0) && -1 < y && y < this.hqBlocks.GetLength(1) && this.hqBlocks[x, y].bType == HqMap.BlockType.Empty;
    }

    public bool IsCanyonAt(int x, int y)
    {
        return -1 < x && x < this.hqBlocks.GetLength(0) && -1 < y && y < this.hqBlocks.GetLength(1) && this.hqBlocks[x, y].bType == HqMap.BlockType.Canyon;
    }

    public bool IsCanyonJumpBridgeAt(Vector2i mapPosition)
    {
        return this.IsCanyonJumpBridgeAt(mapPosition.x, mapPosition.y);
    }

    public bool IsCanyonJumpBridgeAt(int x, int y)
    {
        // Tests the pathfind code, not the block type: only GenerateJumpBridges writes code 3.
        // Bounds are checked against hqBlocks, which is the same size as the pathfind table.
        return -1 < x && x < this.hqBlocks.GetLength(0) && -1 < y && y < this.hqBlocks.GetLength(1) && this.pathfindTable[x, y] == 3;
    }

    public bool IsCanyonAtSize(int x, int y, int size)
    {
        // Returns true if any cell of the size-by-size square starting at (x, y) is canyon; cells
        // off the grid count as non-canyon. The break leaves only the inner loop, but result stays
        // true once it is set.
        bool result = false;
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (this.IsCanyonAt(x + i, y + j))
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    public bool IsEmptyAtSize(Vector2i xy, int size)
    {
        return this.IsEmptyAtSize(xy.x, xy.y, size);
    }

    public bool IsEmptyAtSize(Vector2i xy, int size, int id)
    {
        return this.IsEmptyAtSize(xy.x, xy.y, size, id);
    }

    public bool IsEmptyAtSize(int x, int y, int size)
    {
        // Every one of the size * size cells must be empty, and cells off the grid fail through
        // IsEmptyAt. When size is 0 or less the loops never run, so the result is true.
        bool result = true;
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (!this.IsEmptyAt(x + i, y + j))
                {
                    result = false;
                }
            }
        }
        return result;
    }

    public bool IsEmptyAtSize(int x, int y, int size, int id)
    {
        bool result = true;
        // Cells owned by id count as free, so a building can be tested against a spot that
        // overlaps its own current footprint. A footprint that runs past the upper edges is
        // rejected up front. A negative x or y reaches GetBuildingIdAt, which logs and returns
        // -13, so that cell fails the check.
        if (x + (size - 1) >= this.hqBlocks.GetLength(0) || y + (size - 1) >= this.hqBlocks.GetLength(1))
        {
            result = false;
        }
        else
        {
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    if (!this.IsEmptyAt(x + i, y + j) && this.GetBuildingIdAt(x + i, y + j) != id)
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }

    public bool IsTempBuildingAt(Vector2i xy)
    {
        // Coordinates off the grid report false.
        return -1 < xy.x && xy.x < this.tempBuildingPosition.GetLength(0) && -1 < xy.y && xy.y < this.tempBuildingPosition.GetLength(1) && this.tempBuildingPosition[xy.x, xy.y];
    }

    public void SetBlockage(Vector2i xy, int size, int id)
    {
        this.SetBlockage(xy.x, xy.y, size, id);
    }

    public bool SetBlockage(int x, int y, int size, int id)
    {
        if (size < 1)
        {
            GVar.Instance.DebugText("Please use reasonable destroyable size!", new object[0]);
            return false;
        }
        if (id < 0)
        {
            GVar.Instance.DebugText("Incorrect destroyable ID!", new object[0]);
            return false;
        }
        // Each cell is bounds-checked and must be Empty before this method claims it.
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (this.hqBlocks.GetLength(0) <= x + i || this.hqBlocks.GetLength(1) <= y + j || x + i < 0 || y + j < 0)
                {
                    GVar.Instance.DebugText("Trying to set destroyable out of bounds!", new object[0]);
                    return false;
                }
                if (this.hqBlocks[x + i, y + j].bType != HqMap.BlockType.Empty)
                {
                    return false;
                }
                this.hqBlocks[x + i, y + j].bType = HqMap.BlockType.Blockage;
                this.hqBlocks[x + i, y + j].buildingId = id;
                // Cells on the footprint ring get code 2 and interior cells get code 1;
                // UpdateWorld blocks only code 1, so the ring stays walkable. Example: size 3 at
                // (10, 10) marks the eight ring cells 2 and (11, 11) 1. With size 1 or 2 every
                // cell lies on the ring, so no cell is blocked.
                if (i == 0 || i == size - 1 || j == 0 || j == size - 1)
                {
                    // The num and k loops each run once and write the single pathfind cell at (x +
                    // i, y + j).
                    int num = 0;
                    while (num < 1)
                    {
                        for (int k = 0; k < 1; k++)
                        {
                            this.pathfindTable[(x + i) * 1 + k, (y + j) * 1 + num] = 2;
                        }
                        num++;
                    }
                }
                else
                {
                    int num2 = 0;
                    while (num2 < 1)
                    {
                        for (int l = 0; l < 1; l++)
                        {
                            this.pathfindTable[(x + i) * 1 + l, (y + j) * 1 + num2] = 1;
                        }
                        num2++;
                    }
                }
            }
        }
        // Refreshes the World over the claimed square so the new blocked cells take effect.
        this.UpdateWorld(x, y, size);
        return true;
    }

    public void SetCanyon(Vector2i xy, int size)
    {
        this.SetCanyon(xy.x, xy.y, size);
    }

    public void SetCanyon(int x, int y, int size)
    {
        if (size < 1)
        {
            GVar.Instance.DebugText("Please use reasonable canyon size!", new object[0]);
            return;
        }
        // Has no bounds or occupancy check: every cell in the square is overwritten as canyon with
        // code 1, so canyons block pathing completely.
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                this.hqBlocks[x + i, y + j].bType = HqMap.BlockType.Canyon;
                this.hqBlocks[x + i, y + j].buildingId = -1;
                int num = 0;
                while (num < 1)
                {
                    for (int k = 0; k < 1; k++)
                    {
                        this.pathfindTable[(x + i) * 1 + k, (y + j) * 1 + num] = 1;
                    }
                    num++;
                }
            }
        }
        this.UpdateWorld(x, y, size);
    }

    public void SetBridge(Vector2i xy, int size)
    {
        this.SetBridge(xy.x, xy.y, size);
    }

    public void SetBridge(int x, int y, int size)
    {
        if (size < 1)
        {
            GVar.Instance.DebugText("Please use reasonable bridge size!", new object[0]);
            return;
        }
        // Overwrites whatever the cells held before. Bridge cells get code 0, so UpdateWorld marks
        // them passable.
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                this.hqBlocks[x + i, y + j].bType = HqMap.BlockType.Bridge;
                this.hqBlocks[x + i, y + j].buildingId = -1;
                int num = 0;
                while (num < 1)
                {
                    for (int k = 0; k < 1; k++)
                    {
                        this.pathfindTable[(x + i) * 1 + k, (y + j) * 1 + num] = 0;
                    }
                    num++;
                }
            }
        }
        this.UpdateWorld(x, y, size);
    }

    public void RemoveAllBlockages()
    {
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                // Clears only Blockage cells; buildings, canyons and bridges keep their types and
                // codes.
                if (this.hqBlocks[i, j].bType == HqMap.BlockType.Blockage)
                {
                    this.hqBlocks[i, j].bType = HqMap.BlockType.Empty;
                    this.hqBlocks[i, j].buildingId = 0;
                    this.pathfindTable[i, j] = 0;
                }
            }
        }
        // Refreshes the whole map, because cleared cells can be anywhere on it.
        this.UpdateWorld(0, 0, this.pathfindSize);
    }

    /// <summary>
    /// Works on the array passed in, not on this map. Every cell whose id matches is cleared,
    /// whatever its type, and the same array is returned. The pathfind table and the World are not
    /// touched.
    /// </summary>
    public static HqMap.Block[,] RemoveBlockageFromEditorMap(int destroyableId, HqMap.Block[,] blocks)
    {
        for (int i = 0; i < blocks.GetLength(0); i++)
        {
            for (int j = 0; j < blocks.GetLength(1); j++)
            {
                if (blocks[i, j].buildingId == destroyableId)
                {
                    blocks[i, j].bType = HqMap.BlockType.Empty;
                    blocks[i, j].buildingId = 0;
                }
            }
        }
        return blocks;
    }

    public Vector2i FindFirstSuitablePositionForBuilding(int size)
    {
        Vector2i result = new Vector2i(-1, -1);
        // Scans with x in the outer loop and y in the inner loop, keeping the origin at least 8
        // cells from the low edges and below length - 8 on the high ones. Returns the first origin
        // whose footprint is empty, or (-1, -1) if none is.
        for (int i = 8; i < this.hqBlocks.GetLength(0) - 8; i++)
        {
            for (int j = 8; j < this.hqBlocks.GetLength(1) - 8; j++)
            {
                if (this.IsEmptyAtSize(i, j, size))
                {
                    result.x = i;
                    result.y = j;
                    return result;
                }
            }
        }
        return result;
    }

    public Vector2i FindNearestSuitablePositionOfLocation(Vector2i pos, int size)
    {
        Vector2i result = new Vector2i(-1, -1);
        int num = 8;
        int num2 = 8;
        int num3 = this.hqBlocks.GetLength(0) - 8;
        int num4 = this.hqBlocks.GetLength(1) - 8;
        // Grows a square of radius i around pos, clamped to [8, length - 8] on each axis, and
        // scans the whole square each time. At the first radius that finds any free origin, it
        // returns the one nearest pos by squared distance; among equal distances the cell scanned
        // first wins. Example: for pos (20, 20) and i = 1, x and y both run from 19 to 21; if (21,
        // 19) and (19, 20) both fit, their squared distances are 2 and 1, so (19, 20) is returned.
        for (int i = 1; i < this.hqBlocks.GetLength(0); i++)
        {
            int num5 = Math.Max(pos.x - i, num);
            int num6 = Math.Max(pos.y - i, num2);
            int num7 = Math.Min(pos.x + i, num3);
            int num8 = Math.Min(pos.y + i, num4);
            bool flag = false;
            // The 10000 sentinel is never returned: flag is set only when a fit was found, and
            // that fit replaces both sentinels.
            int num9 = 2147483647;
            Vector2i vector2i = new Vector2i(10000, 10000);
            for (int j = num5; j <= num7; j++)
            {
                for (int k = num6; k <= num8; k++)
                {
                    if (this.IsEmptyAtSize(j, k, size))
                    {
                        flag = true;
                        int num10 = (pos.x - j) * (pos.x - j) + (pos.y - k) * (pos.y - k);
                        if (num10 < num9)
                        {
                            num9 = num10;
                            vector2i = new Vector2i(j, k);
                        }
                    }
                }
            }
            if (flag)
            {
                return vector2i;
            }
        }
        // Returns (-1, -1) when no radius finds a fit.
        return result;
    }

    public void SetBuilding(Vector2i xy, int size, int id)
    {
        this.SetBuilding(xy.x, xy.y, size, id);
    }

    public void ResetTempBuildings()
    {
        for (int i = 0; i < this.tempBuildingPosition.GetLength(0); i++)
        {
            for (int j = 0; j < this.tempBuildingPosition.GetLength(1); j++)
            {
                this.tempBuildingPosition[i, j] = false;
            }
        }
    }

    public void SetBuildingToTemp(Vector2i xy, int size)
    {
        this.SetBuildingToTemp(xy.x, xy.y, size);
    }

    public bool SetBuilding(int x, int y, int size, int id)
    {
        if (size < 1)
        {
            GVar.Instance.DebugText("Please use reasonable building size!", new object[0]);
            return false;
        }
        if (id < 0)
        {
            GVar.Instance.DebugText("Incorrect building ID!", new object[0]);
            return false;
        }
        // Unlike SetBlockage, this has no bounds check, so callers must keep the footprint inside
        // the map.
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (this.hqBlocks[x + i, y + j].bType != HqMap.BlockType.Empty)
                {
                    GVar.Instance.DebugText(string.Concat(new object[]
                    {
                        "Error with x,y= ",
                        x,
                        ",",
                        y,
                        ".  i,j = ",
                        i,
                        ",",
                        j,
                        " block type = ",
                        this.hqBlocks[x + i, y + j].bType
                    }), new object[0]);
                    // Rolls back the cells this call has already claimed: every full row a < i,
                    // and the cells before j in row i. Example: size 3 failing at i = 1, j = 2
                    // clears (x, y) to (x, y + 2) and (x + 1, y) to (x + 1, y + 1). Each cleared
                    // cell is set to Empty, id 0 and code 0.
                    for (int a = 0; a <= i; a++)
                    {
                        for (int b = 0; b < ((a < i) ? size : j); b++)
                        {
                            this.hqBlocks[x + a, y + b].bType = HqMap.BlockType.Empty;
                            this.hqBlocks[x + a, y + b].buildingId = 0;
                            this.pathfindTable[x + a, y + b] = 0;
                        }
                    }
                    // Refreshes the whole footprint so the World matches the rolled-back codes.
                    this.UpdateWorld(x, y, size);
                    return false;
                }
                this.hqBlocks[x + i, y + j].bType = HqMap.BlockType.Building;
                this.hqBlocks[x + i, y + j].buildingId = id;
                // Uses the same coding as SetBlockage: ring cells get 2 and interior cells get 1.
                if (i == 0 || i == size - 1 || j == 0 || j == size - 1)
                {
                    int num = 0;
                    while (num < 1)
                    {
                        for (int k = 0; k < 1; k++)
                        {
                            this.pathfindTable[(x + i) * 1 + k, (y + j) * 1 + num] = 2;
                        }
                        num++;
                    }
                }
                else
                {
                    int num2 = 0;
                    while (num2 < 1)
                    {
                        for (int l = 0; l < 1; l++)
                        {
                            this.pathfindTable[(x + i) * 1 + l, (y + j) * 1 + num2] = 1;
                        }
                        num2++;
                    }
                }
            }
        }
        this.UpdateWorld(x, y, size);
        return true;
    }

    public void SetBuildingToTemp(int x, int y, int size)
    {
        if (size < 1)
        {
            return;
        }
        // Wipes the previous preview first, so only one preview footprint exists at a time. Cells
        // past the upper edges are skipped.
        this.ResetTempBuildings();
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (this.tempBuildingPosition.GetLength(0) > x + i && this.tempBuildingPosition.GetLength(1) > y + j)
                {
                    this.tempBuildingPosition[x + i, y + j] = true;
                }
            }
        }
    }

    public void RemoveBuilding(int idToBeRemoved)
    {
        int num = -1;
        int num2 = -1;
        int num3 = 0;
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                // Clears every cell that carries the id, whatever its type, and sets its pathfind
                // code back to 0.
                if (this.hqBlocks[i, j].buildingId == idToBeRemoved)
                {
                    this.hqBlocks[i, j].bType = HqMap.BlockType.Empty;
                    this.hqBlocks[i, j].buildingId = 0;
                    // num and num2 take the first match in x-major order, which for a square
                    // footprint is its bottom-left corner.
                    if (num < 0)
                    {
                        num = i;
                    }
                    if (num2 < 0)
                    {
                        num2 = j;
                    }
                    num3++;
                    int num4 = 0;
                    while (num4 < 1)
                    {
                        for (int k = 0; k < 1; k++)
                        {
                            this.pathfindTable[i * 1 + k, j * 1 + num4] = 0;
                        }
                        num4++;
                    }
                }
            }
        }
        // Recovers the side length as the square root of the number of cleared cells, which
        // assumes a square footprint. Example: a 3x3 building at (10, 12) clears 9 cells, giving
        // UpdateWorld(10, 12, 3). If nothing matched, num3 is 0 and UpdateWorld does nothing.
        num3 = (int)Math.Sqrt((double)num3);
        this.UpdateWorld(num, num2, num3);
    }

    public int GetBuildingIdAt(Vector2i xy)
    {
        return this.GetBuildingIdAt(xy.x, xy.y);
    }

    public void MoveBuilding(Vector2i xy, int id, bool isEditorMode)
    {
        this.MoveBuilding(xy.x, xy.y, id, isEditorMode);
    }

    public bool MoveBuilding(int x, int y, int id, bool isEditorMode)
    {
        // Takes the size from GVar, because the grid stores only ids. Removal runs before
        // placement so the building's old cells don't block its new spot. The move command is sent
        // whenever data loads from the network outside editor mode, whatever SetBuilding returned.
        int buildingSize = GVar.Instance.GetBuildingSize(id);
        this.RemoveBuilding(id);
        bool result = this.SetBuilding(x, y, buildingSize, id);
        if (GVar.Instance.loadFromNet && !isEditorMode)
        {
            NetClient.SendMoveCommand("building", id, x, y);
        }
        return result;
    }

    public int GetBuildingIdAt(int x, int y)
    {
        // Logs and returns mapError (-13) for coordinates off the grid.
        if (-1 < x && x < this.hqBlocks.GetLength(0) && -1 < y && y < this.hqBlocks.GetLength(1))
        {
            return this.hqBlocks[x, y].buildingId;
        }
        GVar.Instance.DebugText("Wrong X or Y position!", new object[0]);
        return -13;
    }

    public Vector2i GetBotLeftCornerPosition(int id)
    {
        // Returns the first cell with the id in x-major order, which is the lowest x and then the
        // lowest y in that column. Also returns (0, 0) when the id is absent.
        Vector2i result = new Vector2i(0, 0);
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                if (this.hqBlocks[i, j].buildingId == id)
                {
                    result = new Vector2i(i, j);
                    return result;
                }
            }
        }
        return result;
    }

    private static int SortByZ(BasicTypes.Vector3 v1, BasicTypes.Vector3 v2)
    {
        return v1.z.CompareTo(v2.z);
    }

    public BasicTypes.Vector3[] GetBuildingBorderArea(int id, Vector2i point)
    {
        List<BasicTypes.Vector3> list = new List<BasicTypes.Vector3>();
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                // Takes only cells with code 2, which is the footprint ring. z holds the Euclidean
                // distance from point, and the list is sorted ascending so the nearest ring cell
                // comes first. Example: point (0, 0) and ring cell (3, 4) give z = 5.
                if (this.hqBlocks[i, j].buildingId == id && this.pathfindTable[i * 1, j * 1] == 2)
                {
                    for (int k = 0; k < 1; k++)
                    {
                        for (int l = 0; l < 1; l++)
                        {
                            float num = BasicTypes.Vector2.Distance(new BasicTypes.Vector2((float)point.x, (float)point.y), new BasicTypes.Vector2((float)(i * 1 + l), (float)(j * 1 + k)));
                            list.Add(new BasicTypes.Vector3((float)(i * 1 + l), (float)(j * 1 + k), num));
                        }
                    }
                }
            }
        }
        // List.Sort is not stable, so ring cells at equal distance may come back in any order.
        list.Sort(new Comparison<BasicTypes.Vector3>(HqMap.SortByZ));
        return list.ToArray();
    }

    /// <summary>
    /// Returns the same ring cells as GetBuildingBorderArea, but in scan order with z = 0;
    /// SortBuildingBorderArea can order them later for a given point.
    /// </summary>
    public BasicTypes.Vector3[] GetBuildingBorderAreaForCache(int id)
    {
        List<BasicTypes.Vector3> list = new List<BasicTypes.Vector3>();
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                if (this.hqBlocks[i, j].buildingId == id && this.pathfindTable[i * 1, j * 1] == 2)
                {
                    for (int k = 0; k < 1; k++)
                    {
                        for (int l = 0; l < 1; l++)
                        {
                            list.Add(new BasicTypes.Vector3((float)(i * 1 + l), (float)(j * 1 + k), 0f));
                        }
                    }
                }
            }
        }
        return list.ToArray();
    }

    public void SortBuildingBorderArea(BasicTypes.Vector3[] blocks, Vector2i point)
    {
        for (int i = 0; i < blocks.Length; i++)
        {
            // Rewrites z in place with the distance to point; x and y keep their values.
            float z = BasicTypes.Vector2.Distance(new BasicTypes.Vector2((float)point.x, (float)point.y), new BasicTypes.Vector2(blocks[i].x, blocks[i].y));
            blocks[i].x = blocks[i].x;
            blocks[i].y = blocks[i].y;
            blocks[i].z = z;
        }
        // Sorts in place by ascending z with an exchange sort that makes O(n²) comparisons, using
        // the tempSortBuildingBorderAreaVector field as swap space.
        for (int j = 0; j < blocks.Length; j++)
        {
            for (int k = j + 1; k < blocks.Length; k++)
            {
                if (blocks[j].z > blocks[k].z)
                {
                    this.tempSortBuildingBorderAreaVector = blocks[j];
                    blocks[j] = blocks[k];
                    blocks[k] = this.tempSortBuildingBorderAreaVector;
                }
            }
        }
    }

    public Texture2D GenerateBlockMap()
    {
        // Creates one pixel per block, green for Empty and red for any other type. Apply uploads
        // the set pixels to the texture.
        Texture2D texture2D = new Texture2D(this.hqBlocks.GetLength(0), this.hqBlocks.GetLength(1), TextureFormat.ARGB32, false);
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                if (this.IsEmptyAt(i, j))
                {
                    texture2D.SetPixel(i, j, this.okGreen);
                }
                else
                {
                    texture2D.SetPixel(i, j, this.noRed);
                }
            }
        }
        texture2D.Apply();
        return texture2D;
    }

    public Texture2D GenerateFreeAreaMap()
    {
        Texture2D texture2D = new Texture2D(this.pathfindSize, this.pathfindSize, TextureFormat.ARGB32, false);
        for (int i = 0; i < this.pathfindSize; i++)
        {
            for (int j = 0; j < this.pathfindSize; j++)
            {
                // Codes outside 0 to 3 get no SetPixel call and keep the texture's initial
                // contents.
                switch (this.pathfindTable[i, j])
                {
                    case 0:
                        texture2D.SetPixel(i, j, this.okGreen);
                        break;
                    case 1:
                        texture2D.SetPixel(i, j, this.noRed);
                        break;
                    case 2:
                        texture2D.SetPixel(i, j, this.cornerBlue);
                        break;
                    case 3:
                        texture2D.SetPixel(i, j, this.hoverBridge);
                        break;
                }
            }
        }
        texture2D.Apply();
        return texture2D;
    }

    public void CreateWorld()
    {
        // Replaces the shared World with a new one, discarding the marks any HqMap made in the old
        // one.
        HqMap.world = new World(this.pathfindSize, this.pathfindSize);
    }

    public void UpdateWorld(int x, int y, int size)
    {
        if (HqMap.world == null)
        {
            HqMap.world = new World(this.pathfindSize, this.pathfindSize);
        }
        // The loops are clipped to pathfindSize on the high side only. Only code 1 marks a cell
        // blocked; codes 0, 2 and 3 are all passable, so footprint rings and jump-bridge cells
        // stay walkable.
        for (int i = x; i < x + size && i < this.pathfindSize; i++)
        {
            for (int j = y; j < y + size && j < this.pathfindSize; j++)
            {
                byte b = this.pathfindTable[i, j];
                if (b == 1)
                {
                    HqMap.world.MarkPosition(new Point3D(i, j, 0), true);
                }
                else
                {
                    HqMap.world.MarkPosition(new Point3D(i, j, 0), false);
                }
            }
        }
    }

    public HqMap.Block[,] GetCopyOfHqBlocks()
    {
        // Copies element by element; Block is a struct, so editing the copy leaves this map
        // unchanged.
        HqMap.Block[,] array = new HqMap.Block[this.hqBlocks.GetLength(0), this.hqBlocks.GetLength(1)];
        for (int i = 0; i < this.hqBlocks.GetLength(0); i++)
        {
            for (int j = 0; j < this.hqBlocks.GetLength(1); j++)
            {
                array[i, j] = this.hqBlocks[i, j];
            }
        }
        return array;
    }

    public void ReplaceCurrentHqBlocksWithNewOnes(HqMap.Block[,] newBlocks)
    {
        // Stores the given array itself, not a copy, and refreshes neither the pathfind table nor
        // the World.
        this.hqBlocks = newBlocks;
    }

    public byte[,] GetCopyOfPathfindTable()
    {
        byte[,] array = new byte[this.pathfindTable.GetLength(0), this.pathfindTable.GetLength(1)];
        for (int i = 0; i < this.pathfindTable.GetLength(0); i++)
        {
            for (int j = 0; j < this.pathfindTable.GetLength(1); j++)
            {
                array[i, j] = this.pathfindTable[i, j];
            }
        }
        return array;
    }

    public byte[,] GetPathfindTable()
    {
        // Returns the live array: writes through it change this map's pathfind codes, but they
        // reach the World only after UpdateWorld.
        return this.pathfindTable;
    }

    public void ReplaceCurrentPathfindTableWithNewOne(byte[,] newPathfindTable)
    {
        // Stores the reference as given; the World reflects it only after UpdateWorld is called.
        this.pathfindTable = newPathfindTable;
    }

    public void GenerateJumpBridges()
    {
        int num = 0;
        // Scans a 96-by-96 area row by row (y = i, x = j), counting consecutive canyon cells. When
        // a non-canyon cell ends a run of exactly 6, those 6 cells get code 3. Runs of any other
        // length, and runs that reach the end of the row, are left unchanged.
        for (int i = 0; i < 96; i++)
        {
            num = 0;
            for (int j = 0; j < 96; j++)
            {
                if (this.hqBlocks[j, i].bType != HqMap.BlockType.Canyon)
                {
                    if (num > 0)
                    {
                        if (num == 6 && j >= 6)
                        {
                            for (int k = 0; k < 6; k++)
                            {
                                // A cell is marked only if the cell directly below it (row i - 1)
                                // is not already 3, so a stack of such runs is marked on
                                // alternating rows. Example: runs of 6 at the same x in rows 0, 1
                                // and 2 mark rows 0 and 2.
                                if (i > 0)
                                {
                                    if (this.pathfindTable[j - 6 + k, i - 1] != 3)
                                    {
                                        this.pathfindTable[j - 6 + k, i] = 3;
                                    }
                                }
                                else
                                {
                                    this.pathfindTable[j - 6 + k, i] = 3;
                                }
                            }
                        }
                        num = 0;
                    }
                }
                else
                {
                    num++;
                }
            }
        }
        // Repeats the pass down each column (x = l, y = m), checking the cell to the left instead
        // of below. Cells the row pass already set to 3 stay 3. No UpdateWorld call follows.
        for (int l = 0; l < 96; l++)
        {
            num = 0;
            for (int m = 0; m < 96; m++)
            {
                if (this.hqBlocks[l, m].bType != HqMap.BlockType.Canyon)
                {
                    if (num > 0)
                    {
                        if (num == 6 && m >= 6)
                        {
                            for (int n = 0; n < 6; n++)
                            {
                                if (l > 0)
                                {
                                    if (this.pathfindTable[l - 1, m - 6 + n] != 3)
                                    {
                                        this.pathfindTable[l, m - 6 + n] = 3;
                                    }
                                }
                                else
                                {
                                    this.pathfindTable[l, m - 6 + n] = 3;
                                }
                            }
                        }
                        num = 0;
                    }
                }
                else
                {
                    num++;
                }
            }
        }
    }
}
