/*
 * Adds to MinMaxCalculator by keeping every added value so Average can be worked out when asked;
 * it returns 0 while IsValid is false.
 */
using Core.Extensions;
using System.Collections.Generic;

namespace Core.Patterns
{
	public class MinMaxAverage : MinMaxCalculator
	{
      public MinMaxAverage(double initialMin = double.MaxValue, double initialMax = double.MinValue)
         : base(initialMin, initialMax)
      {
      }
      public override AddDisposition Add(double value)
		{
			Values.Add(value);
			return base.Add(value);
		}
      private List<double> Values { get; } = new();
      public double Average
		{
			get
			{
				double avg = 0d;
				if (IsValid)
					Values.Enum((value, index) => 
						avg += (value - avg) / (index + 1));
				return avg;
			}
		}
	}
}
