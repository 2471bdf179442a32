/*
 * A serializable triple of float coordinates, set field by field or through its three-argument
 * constructor.
 */
using System;

namespace BasicTypes
{
    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float xx, float yy, float zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }
    }
}
