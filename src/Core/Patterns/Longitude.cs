/*
 * Longitude in decimal degrees, limited to −180 through 180; the degree-minute-second constructor
 * converts first and takes its sign from degrees.
 */
namespace Core.Patterns
{
   public class Longitude : LatLonBase
   {
      public Longitude() : this(0d) { }
      public Longitude(double longitude) : base(-180d, 180d, longitude) { }
      public Longitude(short degrees, ushort minutes, double seconds) : this(MathEx.DegreesMinutesSecondsToDecimal(degrees, minutes, seconds))
      {

      }
      public Longitude(Longitude source) : base(source) { }
   }
}
