public class pplz
{
    /// <summary>The soldiers' damage per second, 0 until they are set up.</summary>
    public static double CURRENT_DPS = 0.0;
}
