/*
 * Holds an immutable pair of comparable bounds; the constructor does not check their order.
 */
namespace Core.Patterns
{
	public class Range<T> where T : IComparable<T>
	{
		public Range(T minValue, T maxValue)
		{
			MaxValue = maxValue;
			MinValue = minValue;
		}

		public Range(Range<T> source) : this(source.MinValue, source.MaxValue)
		{
		}

		public T MaxValue { get; }

		public T MinValue { get; }
	}
}
