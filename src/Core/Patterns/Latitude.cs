/*
 * Latitude in decimal degrees, limited to −90 through 90; the degree-minute-second constructor
 * converts first and takes its sign from degrees.
 */
namespace Core.Patterns
{
   public class Latitude : LatLonBase
   {
      public Latitude() : this(0d) { }
      public Latitude(double latitude) : base(-90d, 90d, latitude) { }
      public Latitude(short degrees, ushort minutes, double seconds) : this(MathEx.DegreesMinutesSecondsToDecimal(degrees, minutes, seconds)) 
      {

      }
      public Latitude(Latitude source) : base(source) { }
   }
}
