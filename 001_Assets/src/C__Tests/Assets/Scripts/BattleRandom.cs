using System;

/// <summary>
/// Random numbers of a battle: the same seed gives the same numbers, so a replay repeats the battle.
/// </summary>
public class BattleRandom
{
    private Random random;

    public BattleRandom(int seed)
    {
        random = new Random(seed);
    }

    public static int NewRandomSeed()
    {
        return Environment.TickCount ^ Guid.NewGuid().GetHashCode();
    }

    /// <summary>
    /// A float between min and max (both included).
    /// </summary>
    public float Range(float min, float max)
    {
        return min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// An int from min (included) to max (excluded), min when they are equal.
    /// </summary>
    public int Range(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        return random.Next(min, max);
    }
}
