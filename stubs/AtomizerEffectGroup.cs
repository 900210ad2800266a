// Stand-in for the Atomizer particle-effect asset: only the two defaults that STATIC_ATTR sets.
public class AtomizerEffectGroup
{
    public static int DefaultMaxParticleCount;
    public static float DefaultParticleSize;
}
