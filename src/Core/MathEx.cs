/*
 * Converts between units of temperature, distance, speed, volume and pressure, mostly by
 * multiplying by a fixed factor, and handles angles: degree-minute-second input, degree and radian
 * conversion, wrapping into a circle and locating points on a circle or ellipse. Several
 * conversions are built on others, for example Kelvin to Fahrenheit goes through Celsius, so
 * changing one factor changes every method that reuses it. All members are static and keep no
 * state. PointOnCircle hands its work to PointOnEllipse, which uses NormalizeDegrees and
 * DegreesToRadians.
 */
using Core.Extensions;
using Core.Patterns;
using System;
using System.Runtime.CompilerServices;

namespace Core
{
   /// <summary>
   /// Contains helpful functions regarding math and unit conversions.
   /// </summary>
   public static class MathEx
   {
      /// <summary>
      /// For example, 100 °C gives 100 × 1.8 + 32 = 212 °F.
      /// </summary>
      public static double CelciusToFahrenheit(double temp) => temp * 1.8d + 32d;
      public static double CelciusToKelvin(double temp) => temp + 273.15;
      /// <summary>
      /// Goes through Fahrenheit: 0 °C becomes 32 °F, then 32 + 459.67 = 491.67 °R.
      /// </summary>
      public static double CelciusToRankine(double temp) => FahrenheitToRankine(CelciusToFahrenheit(temp));
      public static double DegreesMinutesSecondsToDecimal(short degrees, ushort minutes, double seconds)
      {
         // The sign comes only from degrees: minutes and seconds are always added to the
         // magnitude, and the total is negated afterwards when degrees is negative, so degrees −10
         // with 30 minutes moves further from zero, not closer.
         double d = Math.Abs(degrees) + (minutes / Constants.MinutesPerDegree) + (seconds / Constants.SecondsPerDegree);
         if (degrees < 0)
         {
            d *= -1d;
         }
         return d;
      }
      public static double DegreesToRadians(double d) => 0.017453292519943295 * d;
      /// <summary>
      /// Returns 0 unless both distance and elapsed time are positive, which also keeps a zero
      /// TimeSpan from dividing by zero. Otherwise distance per second is scaled by
      /// Constants.SecondsPerHour, so distance must be in miles for the result to be miles per
      /// hour.
      /// </summary>
      public static double DistanceToMilesPerHour(double distance, TimeSpan time)
      {
         double mph = 0d;
         if (distance > 0.0d && time.TotalSeconds > 0.0d)
         {
            mph = distance / time.TotalSeconds * Constants.SecondsPerHour;
         }
         return mph;
      }
      public static double FahrenheitToCelcius(double temp) => (temp - 32d) * 0.5555555555555556;
      public static double FahrenheitToKelvin(double temp) => (FahrenheitToCelcius(temp) + 273.15);
      public static double FahrenheitToRankine(double temp) => temp + 459.67;
      public static double FeetPerMinuteToKnots(double fpm) => fpm * 0.00987473;
      public static double FeetToKilometers(double feet) => feet * 0.0003048;
      public static double FeetToMeters(double feet) => feet * 0.3048;
      public static double FeetToMiles(double feet) => feet * 0.00018939394;
      /// <summary>
      /// Feet To Nautical Miles
      /// </summary>
      public static double FeetToNauticalMiles(double feet) => feet * 0.000164579;
      public static double GallonsToLiters(double gallons) => gallons * 3.78541;
      public static double InchesOfMercuryToMillibars(double inchesOfMercury) => inchesOfMercury * 33.863886666667;
      public static double InchesOfMercuryToPoundsPerSquareInch(double inchesOfMercury) => inchesOfMercury * 0.491154;
      public static double KelvinToCelcius(double temp) => temp - 273.15;
      public static double KelvinToFahrenheit(double temp) => CelciusToFahrenheit(KelvinToCelcius(temp));
      public static double KilometersPerHourToKnots(double kph) => kph * 0.5399568;
      /// <summary>
      /// The per-hour part cancels, so the distance factor alone converts the speed;
      /// MilesPerHourToKilometersPerHour does the same in reverse.
      /// </summary>
      public static double KilometersPerHourToMilesPerHour(double kph) => KilometersToMiles(kph);
      public static double KilometersToFeet(double kilometers) => kilometers * 3280.8399;
      public static double KilometersToMeters(double kilometers) => kilometers * 1000.0;
      public static double KilometersToMiles(double kilometers) => kilometers * 0.621371;
      public static double KnotsToFeetPerMinute(double knots) => knots * 101.269;
      public static double KnotsToKilometersPerHour(double knots) => knots * 1.852;
      public static double KnotsToMetersPerSecond(double knots) => knots * 0.5144444;
      public static double KnotsToMilesPerHour(double knots) => knots * 1.1507794480235;
      public static double LitersToGallons(double liters) => liters * 0.264172;
      public static double MetersPerSecondToKnots(double mps) => mps * 1.943844;
      public static double MetersToFeet(double meters) => meters * 3.280839895;
      public static double MetersToKilometers(double meters) => meters * 0.001;
      public static double MilesPerHourToKilometersPerHour(double mph) => MilesToKilometers(mph);
      public static double MilesPerHourToKnots(double mph) => mph * 0.8689762;
      public static double MilesPerHourToMetersPerSecond(double mph) => mph * 0.44704;
      public static double MilesToFeet(double miles) => miles * Constants.FeetInAMile;
      public static double MilesToKilometers(double miles) => miles * 1.60934;
      public static double MilesToMeters(double miles) => miles * 1609.34;
      public static double MillibarsToInchesOfMercury(double millibars) => millibars * 0.029529983071445;
      public static double NauticalMilesToFeet(double miles) => miles * 6076.1155;
      /// <summary>
      /// Nautical Miles to Radians
      /// </summary>
      public static double NauticalMilesToRadians(double d) => 0.0002908882086657216 * d;
      /// <summary>
      /// Values above Constants.CirclularDegrees are reduced with %, and negatives are shifted up
      /// by one circle; because C# % keeps the dividend's sign, −30 becomes CirclularDegrees − 30.
      /// A value equal to CirclularDegrees is not reduced here, and the last check sets any result
      /// above roundToZeroGreaterThan to 0.
      /// </summary>
      public static double NormalizeDegrees(double degrees, double roundToZeroGreaterThan = 359.9)
      {
         if (degrees > Constants.CirclularDegrees)
         {
            degrees %= Constants.CirclularDegrees;
         }
         else if (degrees < 0.0)
         {
            degrees = Constants.CirclularDegrees + degrees % Constants.CirclularDegrees;
         }
         if (degrees > roundToZeroGreaterThan)
         {
            degrees = 0.0;
         }
         return degrees;
      }

      public static void PointOnCircle(double centerX, double centerY, double radius, double angle, out double pointX, out double pointY)
      {
         // Passes the diameter as both width and height because PointOnEllipse takes full extents
         // and halves them.
         PointOnEllipse(centerX, centerY, radius * 2.0, radius * 2.0, angle, out pointX, out pointY);
      }
      /// <summary>
      /// Calculates the x, y position of a point along an ellipse.
      /// </summary>
      /// <param name="centerX">Center X of the ellipse.</param>
      /// <param name="centerY">Center Y of the ellipse.</param>
      /// <param name="width">Width of the ellipse.</param>
      /// <param name="height">Height of the ellipse.</param>
      /// <param name="angle">Angle along the ellipse, in degrees.</param>
      /// <param name="pointX">X coordinate of the point along the ellipse.</param>
      /// <param name="pointY">Y coordinate of the point along the ellipse.</param>
      public static void PointOnEllipse(double centerX, double centerY, double width, double height, double angle, out double pointX, out double pointY)
      {
         // Subtracting 90 moves the starting point: angle 90 gives (centerX + width/2, centerY)
         // and angle 180 gives (centerX, centerY + height/2), so with y growing downward, as on
         // screen, angles run clockwise.
         angle = NormalizeDegrees(angle - 90d);
         pointX = centerX + (width.Half() * Math.Cos(DegreesToRadians(angle)));
         pointY = centerY + (height.Half() * Math.Sin(DegreesToRadians(angle)));
      }

      public static double PoundsPerSquareInchToInchesOfMercury(double inchesOfMercury) => inchesOfMercury * 2.03602;
      public static double RadiansToDegrees(double r) => 57.29577951308232 * r;
      public static double RadiansToDistance(double r) => 3437.7467707849396 * r;
      public static double RankineToFahrenheit(double temp) => temp - 459.67;
   }
}
