/*
 * Pairs a Latitude and a Longitude as one position and computes the great-circle distance between
 * two positions in feet. The strings of the two parts are joined with a comma.
 */
using Core.Extensions;
using System;

namespace Core.Patterns
{
	public class LatitudeLongitude
	{
      public LatitudeLongitude() : this(0d, 0d) { }
      /// <summary>
      /// Stores the given objects as they are, so they are shared with the caller; the copy
      /// constructor builds new ones from the values instead.
      /// </summary>
      public LatitudeLongitude(Latitude latitude, Longitude longitude)
      {
         Latitude = latitude;
         Longitude = longitude;
      }
      public LatitudeLongitude(double latitude, double longitude) : this(new Latitude(latitude), new Longitude(longitude)) { }
      public LatitudeLongitude(short latitudeDegrees, ushort latitudeMinutes, double latitudeSeconds, short longitudeDegrees, ushort longitudeMinutes, double longitudeSeconds)
         : this(new Latitude(latitudeDegrees, latitudeMinutes, latitudeSeconds), new Longitude(longitudeDegrees, longitudeMinutes, longitudeSeconds)) 
      { 
      }
      public LatitudeLongitude(LatitudeLongitude source) : this(source.Latitude.Value, source.Longitude.Value) { }
      /// <summary>
      /// Finds how far apart two points are.
      /// </summary>
      /// <param name="ll2">The destination.</param>
      /// <returns>The distance from this point to the supplied point in feet.</returns>
      public double FeetBetween(LatitudeLongitude ll2)
		{
			// Points that are the same return 0 at once, because for them the cosine sum can round
			// slightly above 1, and Math.Acos would then return NaN.
			if (ll2.Latitude.Value.AreClose(Latitude.Value) && ll2.Longitude.Value.AreClose(Longitude.Value))
				return 0.0;

			double lat1 = Latitude.Radians;
			double long1 = Longitude.Radians;
			double lat2 = ll2.Latitude.Radians;
			double long2 = ll2.Longitude.Radians;

			// Spherical law of cosines: Acos gives the central angle in radians, multiplying by
			// 6378.137 turns it into kilometers along the sphere, and KilometersToFeet converts
			// that to feet.
			return MathEx.KilometersToFeet(Math.Acos(Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(long1 - long2)) * 6378.137);
		}
      public Latitude Latitude { get; }
      public Longitude Longitude { get; }
      public override string ToString() => ToString(true);
      public string ToString(bool includeDegreeSymbol, bool includeLabels = true, uint maxDecimalPlaces = 10)
      {
         return Latitude.ToString(includeDegreeSymbol, includeLabels, maxDecimalPlaces) + ", " + Longitude.ToString(includeDegreeSymbol, includeLabels, maxDecimalPlaces);
      }
   }
}
