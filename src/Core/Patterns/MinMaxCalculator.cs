/*
 * Tracks the smallest and largest values added, reporting for each call whether it set a new
 * minimum, a new maximum or both.
 */
namespace Core.Patterns
{
	public class MinMaxCalculator
	{
		/// <summary>
		/// The default start values make the first Add set both: Add(5) returns NewMinimum |
		/// NewMaximum, and a later Add(3) returns NewMinimum.
		/// </summary>
		public MinMaxCalculator(double initialMin = double.MaxValue, double initialMax = double.MinValue)
		{
			Min = initialMin;
			Max = initialMax;
		}

		public virtual AddDisposition Add(double value)
		{
			AddDisposition disposition = AddDisposition.None;

			if (value < Min)
			{
				Min = value;
				disposition = AddDisposition.NewMinimum;
			}
			if (value > Max)
			{
				Max = value;
				disposition |= AddDisposition.NewMaximum;
			}
			IsValid = true;

			return disposition;
		}

		[Flags]
		public enum AddDisposition
		{
			None = 0,
			NewMaximum = 1,
			NewMinimum = 2
		}

		public bool IsValid { get; private set; }

		public double Max { get; private set; }

		public double Min { get; private set; }
	}
}
