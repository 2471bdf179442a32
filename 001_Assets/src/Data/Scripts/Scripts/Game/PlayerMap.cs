/// <summary>
/// Holds one HqMap for each viewing mode (own, enemy, visited and replay headquarters) and a
/// current mode that selects among them; the mode starts at OurHq. InitCurrentMap and GetCurrentMap
/// both branch on the mode, so set it with ChangeMapModeTo first. GetCurrentMap falls back to the
/// replay map for any mode not matched earlier, and it returns null for a map not yet initialised.
/// </summary>
public class PlayerMap
{
    public enum MapMode
    {
        OurHq,
        EnemyHq,
        VisitHq,
        ReplayHq
    }

    private PlayerMap.MapMode currentMapMode;

    public HqMap ourMap;

    private HqMap enemyMap;

    private HqMap visitMap;

    private HqMap replayMap;

    public void ChangeMapModeTo(PlayerMap.MapMode newMode)
    {
        this.currentMapMode = newMode;
    }

    public PlayerMap.MapMode GetCurrentMapMode()
    {
        return this.currentMapMode;
    }

    public HqMap GetCurrentMap()
    {
        if (this.currentMapMode == PlayerMap.MapMode.OurHq)
        {
            return this.ourMap;
        }
        if (this.currentMapMode == PlayerMap.MapMode.EnemyHq)
        {
            return this.enemyMap;
        }
        if (this.currentMapMode == PlayerMap.MapMode.VisitHq)
        {
            return this.visitMap;
        }
        return this.replayMap;
    }

    public void InitCurrentMap(int size)
    {
        if (this.currentMapMode == PlayerMap.MapMode.OurHq)
        {
            this.ourMap = new HqMap(size);
        }
        else if (this.currentMapMode == PlayerMap.MapMode.EnemyHq)
        {
            this.enemyMap = new HqMap(size);
            // Entering an enemy headquarters also replaces ourMap with a new empty map of the same
            // size.
            this.ourMap = new HqMap(size);
        }
        else if (this.currentMapMode == PlayerMap.MapMode.VisitHq)
        {
            this.visitMap = new HqMap(size);
        }
        else
        {
            this.replayMap = new HqMap(size);
        }
    }

    public void SetNewPlayerMap(HqMap newMap)
    {
        this.ourMap = newMap;
    }
}
