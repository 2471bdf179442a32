/*
 * Keeps a width-by-height grid of blocked flags with one depth layer, marked through Point3D
 * cells; the copy constructor clones the grid, so marking a copy leaves the source unchanged.
 */
namespace AStar
{
    /// <summary>
    /// The path finding world: which cells of the map are blocked.
    /// </summary>
    public class World
    {
        private bool[,,] blocked;

        public int Right { get; private set; }
        public int Top { get; private set; }

        public World(int width, int height)
        {
            Right = width;
            Top = height;
            blocked = new bool[width, height, 1];
        }

        public World(World copy)
        {
            Right = copy.Right;
            Top = copy.Top;
            blocked = (bool[,,])copy.blocked.Clone();
        }

        public void MarkPosition(Point3D position, bool value)
        {
            // Only Z 0 exists, so any other Z, or an X or Y outside Right and Top, throws
            // IndexOutOfRangeException.
            blocked[position.X, position.Y, position.Z] = value;
        }
    }
}
