/*
 * Serializable pair of integer x and y values, set together by its constructor.
 */
using System;

namespace BasicTypes
{
    [Serializable]
    public struct Vector2i
    {
        public int x;
        public int y;

        public Vector2i(int xx, int yy)
        {
            x = xx;
            y = yy;
        }
    }
}
