/// <summary>
/// A plain double that converts from and to double implicitly.
/// </summary>
public struct doubleX
{
    private double value;

    public static implicit operator doubleX(double value)
    {
        return new doubleX { value = value };
    }

    public static implicit operator double(doubleX x)
    {
        return x.value;
    }
}
