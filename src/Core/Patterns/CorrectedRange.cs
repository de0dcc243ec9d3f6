namespace Core.Patterns;

/// <summary>
/// A value kept inside its range: a value below the minimum becomes the minimum and one above the
/// maximum becomes the maximum. Two instances are equal when range and value are.
/// </summary>
public class CorrectedRange<T> : Range<T> where T : IComparable<T>
{
    public CorrectedRange(T minValue, T maxValue, T value) : base(minValue, maxValue)
    {
        Value = value.CompareTo(minValue) < 0 ? minValue : value.CompareTo(maxValue) > 0 ? maxValue : value;
    }

    public CorrectedRange(CorrectedRange<T> source) : this(source.MinValue, source.MaxValue, source.Value) { }

    public T Value { get; }

    public override bool Equals(object? obj) =>
        obj is CorrectedRange<T> other && MinValue.CompareTo(other.MinValue) == 0 && MaxValue.CompareTo(other.MaxValue) == 0 && Value.CompareTo(other.Value) == 0;

    public override int GetHashCode() => Value.GetHashCode();

    public static bool operator ==(CorrectedRange<T>? left, CorrectedRange<T>? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(CorrectedRange<T>? left, CorrectedRange<T>? right) => !(left == right);
}
