/*
 * Immutable integer position that converts to and from Point and LocationModel; the Offset methods
 * return new instances and leave this one unchanged.
 */
using Core.Models;

namespace Core.Drawing;

public class Location
{
    public Location() => (X, Y) = (0, 0);

    public Location(int x, int y) => (X, Y) = (x, y);

    public Location(Point p) : this(p.X, p.Y) { }

    public Location(Location source) : this(source.X, source.Y) { }

    public Location(LocationModel m) : this(m.X, m.Y) { }

    public bool AreSame(Location source) => (source.X == X) && (source.Y == Y);

    /// <summary>
    /// False only at the origin, so a real location of (0,0) reads as having no data.
    /// </summary>
    public bool HasData => (X != 0) || (Y != 0);

    public Location Offset(Location offset) => Offset(offset.X, offset.Y);
    public Location Offset(int x, int y) => new(X + x, Y + y);
    public Location OffsetX(int x) => Offset(x, 0);
    public Location OffsetY(int y) => Offset(0, y);

    public LocationModel ToModel() => new() { X = X, Y = Y };
    public Point ToPoint() => new(X, Y);

    /// <summary>
    /// Formats as X,Y with no spaces, such as 3,-4.
    /// </summary>
    public override string ToString() => $"{X},{Y}";

    public int X { get; }
    public int Y { get; }
}
