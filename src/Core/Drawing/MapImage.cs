using Core.Extensions;
using Core.Patterns;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Core.Drawing
{
	/// <summary>
	/// Class that pairs a rendered map with the longitude latitude coordinates of its edges.
	/// </summary>
	public class MapImage : Patterns.DisposableObject
	{
		/// <summary>
		/// MapImage constructor.
		/// </summary>
		/// <param name="image">Image illustrating the map.</param>
		/// <param name="area">Actual area of the rendered image.</param>
		/// <param name="type">Specifies whether the image applies to roads or aerial.</param>
		public MapImage(Image image, LatitudeLongitudeArea area, MapTypes type = MapTypes.Road)
		{
			Area = area;
			Image = image;
			// Zero-width or zero-height areas make these ratios infinite, and the pixel locations
			// derived from them become meaningless.
			PixelsPerDegreeX = image.Width / area.LongitudeDegrees;
			PixelsPerDegreeY = image.Height / area.LatitudeDegrees;
			Type = type;
		}

		public enum MapTypes
		{
			Aerial,
			Road
		}

		/// <summary>The actual coordinates of the image used for nearest distance calculations.</summary>
		public LatitudeLongitudeArea Area { get; }

		/// <summary>
		/// Draws a rectangle around each pixel point.
		/// </summary>
		/// <param name="pen">Optional pen to use.</param>
		/// <param name="drawRectangleCallback">Callback used for each drawn rectangle.</param>
		public void DrawRectangles(Pen? pen = null, Action<Graphics, Rectangle, Pen, bool, bool>? drawRectangleCallback = null)
		{
			Pen localPen = PenOrDefault(pen);

			using (Graphics g = Graphics.FromImage(Image))
			{
				// The count is needed only so the callback can be told which rectangle is the last
				// one. Without a callback, the extra pass over Rectangles is skipped.
				var nLastRectangle = drawRectangleCallback is null ? 0 : ((System.Collections.IEnumerable?)Rectangles).Count();
				Rectangles.Enum((pair, index) =>
				{
					if (drawRectangleCallback is not null)
					{
						// The two flags mark the first and last rectangle, so the callback can
						// draw those differently.
						drawRectangleCallback(g, pair.Value, localPen, index == 0, index == nLastRectangle - 1);
					}
					else
					{
						g.DrawRectangle(localPen, pair.Value);
					}
				});

				// Dispose of default pen
				if (pen is null) localPen.Dispose();
			}
		}

		/// <summary>
		/// Draws lines between the nodes.
		/// </summary>
		/// <param name="pen">Optional pen to use.</param>
		public void DrawRoute(Pen? pen = null)
		{
			Pen localPen = PenOrDefault(pen);

			using (Graphics g = Graphics.FromImage(Image))
			{
				Point? previous = null;
				Points.Enum((point) =>
				{
					// The first point only seeds previous, so a single point draws no line.
					if (previous is not null)
					{
						g.DrawLine(localPen, previous.Value, point);
					}

					previous = point;
				});

				// Dispose of default pen
				if (pen is null) localPen.Dispose();
			}
		}

		/// <summary>Gets the image pixel location for the specified longitude latitude coordinate.</summary>
		/// <param name="ll">Location reference to find within <see cref="Image"/>.</param>
		/// <returns>Coordinates referenced in <paramref name="ll"/>.</returns>
		public Point GetPixelLocation(LatitudeLongitude ll)
		{
			// X is measured back from the right edge, so a longitude equal to MaxLongitude lands
			// at Image.Width, one pixel past the last column. With 1000 px over 0.5 degrees (2000
			// px per degree), a point 0.1 degrees west of the east edge gives 1000 - 200 = 800.
			double x = Image.Width - (Area.MaxLongitude.Value - ll.Longitude.Value) * PixelsPerDegreeX;
			// Y grows downward from MaxLatitude, so the northern edge is row 0 and lower latitudes
			// map to larger rows.
			double y = (Area.MaxLatitude.Value - ll.Latitude.Value) * PixelsPerDegreeY;

			return new((int)x.RoundEx(), (int)y.RoundEx());
		}

		/// <summary>Gets the rectangle from <see cref="Rectangles"/> that contains the specified point.</summary>
		/// <param name="p">Point to search against each rectangle in <see cref="Rectangles"/>.</param>
		/// <returns>Rectangle that contains <paramref name="p"/>.</returns>
		public KeyValuePair<LatitudeLongitude, Rectangle>? GetRectangleAt(Point p)
		{
			KeyValuePair<LatitudeLongitude, Rectangle>? result = null;
			Rectangles.Enum((pair) =>
			{
				if (pair.Value.Contains(p)) result = pair;

				// Returning false stops the enumeration, so the first matching rectangle in list
				// order wins.
				return result is null;
			});

			return result;
		}

		/// <summary>Image that should contain a satellite <see cref="Bitmap"/> to draw rectangles and lines on represented by <see cref="Area"/>.</summary>
		public Image Image { get; private set; }

		/// <summary>
		/// Initializes the <paramref name="coordinates"/> parameter to determine the route and markers.
		/// </summary>
		/// <param name="coordinates">Sequential coordinates to render as <see cref="Points"/> and <see cref="Rectangles"/>.</param>
		/// <param name="rectangleSize">An optional size of a rectangle around each point; less than <b>2</b> will produce no rectangles.</param>
		/// <param name="declutterRectangleStrength">An optional number of pixels to inflate an existing rectangle to determine an overlap for the currently enumerated coordinate; defaults to <paramref name="rectangleSize"/>, <b>0</b> will have no effect. This only applies for a non-zero <paramref name="rectangleSize"/>.</param>
		public void InitializeCoordinates(IEnumerable<LatitudeLongitude> coordinates, int rectangleSize = 10,
			int declutterRectangleStrength = 0)
		{
			List<Point> points = new();
			List<KeyValuePair<LatitudeLongitude, Rectangle>> rectangles = new();
			Rectangle rMarker = new Rectangle(0, 0, rectangleSize, rectangleSize);

			coordinates.Enum((ll) =>
			{
				Point pCurrent = GetPixelLocation(ll);

				// Always save points
				points.Add(pCurrent);

				if (rectangleSize >= 2) // This draws a rectangle around each point
				{
					rectangles.Add(new(ll, rMarker.CenterAt(pCurrent)));
				}
			});

			int rectangleCount = rectangles.Count;

			// Declutter rectangles
			if (declutterRectangleStrength == 0) declutterRectangleStrength = rectangleSize;

			if (rectangleCount > 0 && declutterRectangleStrength > 0)
			{
				// Each marker is compared only with the marker kept just before it, not with every
				// kept marker. Markers further back can therefore still overlap.
				for (int index = 1; index < rectangleCount; index++)
				{
					Rectangle rPrevious = rectangles[index - 1].Value;
					rPrevious.Inflate(declutterRectangleStrength, declutterRectangleStrength);

					var pair = rectangles[index];
					var rCurrent = pair.Value;
					if (rCurrent.IntersectsWith(rPrevious))
					{
						// Removing at index and stepping index back compares the next marker
						// against the same kept predecessor. This lets a dense run collapse into
						// its first marker.
						rectangles.RemoveAt(index);
						index--;
						rectangleCount--;
					}
				}
			}

			// Empty input leaves Points and Rectangles null rather than empty. DrawRoute,
			// DrawRectangles and GetRectangleAt all enumerate these, so InitializeCoordinates must
			// run first.
			Points = points.Count > 0 ? points.ToArray() : null;
			Rectangles = rectangleCount > 0 ? rectangles : null;
		}

		/// <summary>Gets the nodes set from <see cref="InitializeCoordinates"/>.</summary>
		public IEnumerable<Point>? Points { get; private set; }

		/// <summary>Determines the number of pixels per degree of longitude.</summary>
		public double PixelsPerDegreeX { get; }

		/// <summary>Determines the number of pixels per degree of latitude.</summary>
		public double PixelsPerDegreeY { get; }

		/// <summary>Gets the rectangles set from <see cref="InitializeCoordinates"/>.</summary>
		public IEnumerable<KeyValuePair<LatitudeLongitude, Rectangle>>? Rectangles { get; private set; }

		public MapTypes Type { get; }

		protected override void OnDisposing()
		{
			// Cleanup our resource
			Image.Dispose();
			// Image is cleared after disposal, so any drawing call on a disposed instance fails
			// instead of drawing on a dead bitmap.
			Image = null!;
		}

		/// <summary>
		/// The default is a 3-pixel red pen at half opacity (alpha 128), so the map stays visible
		/// underneath.
		/// </summary>
		private static Pen PenOrDefault(Pen? pen)
			=> pen ?? new Pen(Color.FromArgb(128, 255, 0, 0), 3);
	}

	/// <summary>
	/// Container for geocoordinates of a rectangular area.
	/// 
	/// Specifically, a pair of <see cref="LatitudeLongitude"/> that represent the Top-Left and Bottom-Right.
	/// </summary>
	public class LatitudeLongitudeArea
	{
		/// <summary>
		/// LatitudeLongitudeArea constructor.
		/// </summary>
		/// <param name="minLatitude">Minimum latitude.</param>
		/// <param name="minLongitude">Minimum longitude.</param>
		/// <param name="maxLatitude">Maximum latitude.</param>
		/// <param name="maxLongitude">Maximum longitude.</param>
		public LatitudeLongitudeArea(Latitude minLatitude, Longitude minLongitude, Latitude maxLatitude, Longitude maxLongitude)
		{
			MinLatitude = minLatitude;
			MinLongitude = minLongitude;
			MaxLatitude = maxLatitude;
			MaxLongitude = maxLongitude;

			// Abs keeps the spans positive even if min and max are passed in swapped order.
			LatitudeDegrees = Math.Abs(MaxLatitude.Value - MinLatitude.Value);
			LongitudeDegrees = Math.Abs(MaxLongitude.Value - MinLongitude.Value);
		}

		/// <summary>
		/// LatitudeLongitudeArea constructor.
		/// </summary>
		/// <param name="minLatitude">Minimum latitude.</param>
		/// <param name="minLongitude">Minimum longitude.</param>
		/// <param name="maxLatitude">Maximum latitude.</param>
		/// <param name="maxLongitude">Maximum longitude.</param>
		public LatitudeLongitudeArea(double minLatitude, double minLongitude, double maxLatitude, double maxLongitude)
			: this(new Latitude(minLatitude), new Longitude(minLongitude), new Latitude(maxLatitude), new Longitude(maxLongitude))
		{
		}

		/// <summary>
		/// Gets the maximum latitude of the area.
		/// </summary>
		public Latitude MaxLatitude { get; }

		/// <summary>
		/// Gets the maximum longitude of the area.
		/// </summary>
		public Longitude MaxLongitude { get; }

		/// <summary>
		/// Gets the minimum latitude of the area.
		/// </summary>
		public Latitude MinLatitude { get; }

		/// <summary>
		/// Gets the minimum longitude of the area.
		/// </summary>
		public Longitude MinLongitude { get; }

		/// <summary>
		/// Determines a new <see cref="LatitudeLongitudeArea"/> instance using the <paramref name="collection"/> to encompass each <see cref="LatitudeLongitude"/>.
		/// </summary>
		/// <param name="collection">Sequential collection of LatitudeLongitude objects.</param>
		/// <param name="enlarge">Amount to enlarge the area provided by <paramref name="collection"/> to accommodate text or additional parameters.</param>
		/// <returns>Area represented by the specified <paramref name="collection"/>.</returns>
		public static LatitudeLongitudeArea Create(IEnumerable<LatitudeLongitude> collection, float enlarge = 0.0005f)
		{
			// We have to iterate all to determine the area, sorry about that...
			double minLat = double.MaxValue;
			// An empty collection leaves these sentinels in place, which produces an area with
			// extreme bounds instead of an error.
			double maxLat = double.MinValue;
			double minLon = double.MaxValue;
			double maxLon = double.MinValue;

			collection.Enum((ll) =>
			{
				double value = ll.Latitude.Value;

				if (value < minLat) minLat = value;
				if (value > maxLat) maxLat = value;

				value = ll.Longitude.Value;

				if (value < minLon) minLon = value;
				if (value > maxLon) maxLon = value;
			});

			// enlarge is added in degrees on every side. The default 0.0005 widens each span by
			// 0.001 degrees.
			return new(minLat - enlarge, minLon - enlarge, maxLat + enlarge, maxLon + enlarge);
		}

		/// <summary>
		/// Gets the vertical range of latitude degrees.
		/// </summary>
		public double LatitudeDegrees { get; }

		/// <summary>
		/// Gets the horizontal range of longitude degrees.
		/// </summary>
		public double LongitudeDegrees { get; }

		/// <summary>
		/// Provides a string used for Google Maps, seperated by commas.
		/// </summary>
		/// <returns><paramref name="this"/> as an invariant string.</returns>
		public override string ToString()
			=> ToStringEx();

		/// <summary>
		/// Provides a string of the coordinates represented by Google Maps, sperated by commas.
		/// </summary>
		public string ToStringEx(uint maxDecimalPlaces = 8)
			=> $"{MinLatitude.Value.ToStringEx(maxDecimalPlaces)},{MinLongitude.Value.ToStringEx(maxDecimalPlaces)},{MaxLatitude.Value.ToStringEx(maxDecimalPlaces)},{MaxLongitude.Value.ToStringEx(maxDecimalPlaces)}";
	}
}
