/*
 * Holds an empty constructor and a static ConfigureLibGC method whose body does no work.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class MemoryOptimizer
{
    public MemoryOptimizer()
    {
    }

    public static void ConfigureLibGC()
    {
    }
}
