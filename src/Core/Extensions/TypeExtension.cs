namespace Core.Extensions;

public static class TypeExtension
{
    /// <summary>
    /// True for the types that hold fractions: float, double and decimal.
    /// </summary>
    public static bool IsFloating(this Type type) => type == typeof(float) || type == typeof(double) || type == typeof(decimal);
}
