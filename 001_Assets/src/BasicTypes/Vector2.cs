/*
 * A serializable pair of float coordinates, with a constructor and the straight-line distance
 * between two points.
 */
using System;

namespace BasicTypes
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float xx, float yy)
        {
            x = xx;
            y = yy;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            // For (0,0) and (3,4): dx is -3, dy is -4, and the root of 9 + 16 is 5.
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
