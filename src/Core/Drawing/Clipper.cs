/*
 * Narrows a Graphics clip for the lifetime of the object and puts the earlier clip back on
 * disposal. Each public constructor first records the current clip through the private
 * constructor, then combines the given rectangle, path or region with it, intersecting by default.
 */
using System.Drawing.Drawing2D;

using Core.Patterns;

namespace Core.Drawing;

public class Clipper : DisposableObject
{
    private Clipper(Graphics g)
    {
        Graphics = g;
        OldRegion = g.Clip;
    }

    public Clipper(Graphics g, Rectangle r, CombineMode combineMode = CombineMode.Intersect) : this(g)
    {
        Graphics.SetClip(r, combineMode);
    }

    public Clipper(Graphics g, GraphicsPath path, CombineMode combineMode = CombineMode.Intersect) : this(g)
    {
        Graphics.SetClip(path, combineMode);
    }

    public Clipper(Graphics g, Region region, CombineMode combineMode = CombineMode.Intersect) : this(g)
    {
        Graphics.SetClip(region, combineMode);
    }

    protected override void OnDisposing()
    {
        if (OldRegion is not null)
        {   // Restore the region from the state before the Clipper was constructed
            // Replace discards whatever clip is active, including changes made after construction,
            // so nested Clippers must be disposed in reverse order to unwind correctly.
            Graphics.SetClip(OldRegion, CombineMode.Replace);
            // The saved region belongs to this object, so it is released once it has been
            // restored.
            OldRegion.Dispose();
            OldRegion = null!;
            Graphics = null!;
        }
    }

    private Graphics Graphics { get; set; } = null!;
    private Region OldRegion { get; set; } = null!;
}
