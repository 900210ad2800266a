public class Mercenaries
{
    /// <summary>The mercenaries' damage multiplier on boss levels, 1 with no bonus.</summary>
    public static double totaldamageONBOSSESmltpr = 1.0;
}
