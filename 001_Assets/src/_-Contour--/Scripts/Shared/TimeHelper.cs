using System;

/// <summary>
/// Time helper
/// </summary>
public static class TimeHelper
{
    /// <summary>
    /// Get intersection seconds between two periods
    /// </summary>
    /// <param name="s1">First start time</param>
    /// <param name="e1">First end time</param>
    /// <param name="s2">Second start time</param>
    /// <param name="e2">Second end time</param>
    public static int InclusiveSeconds(DateTime s1, DateTime e1, DateTime s2, DateTime e2)
    {
        // Periods that only touch pass this test and return 0. For example 10:00–10:30 and
        // 10:20–11:00 give 600. Fractional seconds are truncated.
        if ((s1 <= e2) && (e1 >= s2))
        {
            DateTime firstSpan = (s1 > s2 ? s1 : s2);
            DateTime secondSpan = (e1 > e2 ? e2 : e1);

            return (int)(secondSpan - firstSpan).TotalSeconds;
        }
        return 0;
    }
}
