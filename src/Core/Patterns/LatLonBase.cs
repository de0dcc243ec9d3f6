/*
 * Shared base for Latitude and Longitude that holds a degree value within the range the derived
 * constructor passes to CorrectedRange. It formats the value as decimal degrees or as degrees,
 * minutes and seconds. IsLatitude chooses the label and the N/S or E/W letter, so any type other
 * than Latitude is treated as a longitude.
 */
using Core.Extensions;
using System;

namespace Core.Patterns
{
   public class LatLonBase : CorrectedRange<double>
   {
      protected LatLonBase(double minValue, double maxValue, double value = 0d) : base(minValue, maxValue, value) { }
      protected LatLonBase(LatLonBase source) : base(source) { }
      public bool IsLatitude => this is Latitude;
      public bool IsLongitude => this is Longitude;
      public double Radians => MathEx.DegreesToRadians(Value);
      public void ToDegreesMinutesSeconds(out ushort degrees, out ushort minutes, out double seconds, out char suffix)
      {
         // The sign goes only into the suffix. The magnitude is split into floored whole degrees,
         // then the fraction is scaled to floored minutes, and what remains becomes seconds
         // rounded to a whole number.
         suffix = IsLatitude ? (Value < 0.0 ? 'S' : 'N') : (Value < 0.0 ? 'W' : 'E');
         double magnitude = Math.Abs(Value);
         degrees = (ushort)Math.Floor(magnitude);
         magnitude -= degrees;
         magnitude *= Constants.MinutesPerDegree;
         minutes = (ushort)Math.Floor(magnitude);
         seconds = Math.Round((magnitude - minutes) * Constants.SecondsPerMinute);
      }
      public string ToDegreesMinutesSeconds()
      {
         ushort degrees, minutes;
         double seconds;
         char suffix;
         ToDegreesMinutesSeconds(out degrees, out minutes, out seconds, out suffix);
         return $"{degrees}{Constants.DegreeSymbol}{minutes:00}{Constants.MinuteSymbol}{seconds:00}{suffix}";
      }
      public override string ToString() => ToString(true);
      public string ToString(bool includeDegreeSymbol, bool includeLabel = true, uint maxDecimalPlaces = 10)
      {
         string label = (includeLabel ? (IsLatitude ? "Latitude: " : "Longitude: ") : "");
         string degreeSymbol = (includeDegreeSymbol ? Constants.DegreeSymbol : "");
         return label + Value.ToStringEx(maxDecimalPlaces) + degreeSymbol;
      }
   }
}
