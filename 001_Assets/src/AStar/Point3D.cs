namespace AStar
{
    /// <summary>
    /// A cell of the path finding world.
    /// </summary>
    public class Point3D
    {
        /// <summary>
        /// Used directly as indices into World's blocked array, so values must lie within its
        /// bounds.
        /// </summary>
        public int X;
        public int Y;
        public int Z;

        public Point3D(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
