using System;

/// <summary>
/// The gold curve. A common monster of level 1 drops 11.5 gold and each level multiplies that by
/// 1.15, so level 5000 stays a finite double (about 3e304, and ten times that for its boss).
/// </summary>
public static class AllPossibleStaticShit
{
    /// <summary>The gold a common monster of that level drops.</summary>
    public static double get_rewardonlevel_value(float level)
    {
        return 10.0 * Math.Pow(1.15, level);
    }

    /// <summary>The gold the boss of that level drops: ten times a common monster's.</summary>
    public static double new_get_rewardonlevel_value(float level)
    {
        return 10.0 * get_rewardonlevel_value(level);
    }
}
