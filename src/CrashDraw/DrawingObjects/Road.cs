/*
 * Road pieces render over the configured road colour.
 */
using CrashDraw.Collections;
using CrashDraw.Models;
using Core.Extensions;
using System.Drawing;

namespace CrashDraw.DrawingObjects
{
    public class Road : DrawingObject
    {
        protected Road(ImageLibraryImage image) : base(image) { }
        protected Road(DrawingObjectModel m) : base(m) { }

        public static Road Create(ImageLibraryImage image) => new Road(image);
        public static Road Create(DrawingObjectModel m) => new Road(m);

        protected override void CustomizeRenderedImage(Bitmap image)
        {
            // A copy is cleared to RoadColor and the picture is drawn on it, then that result is
            // drawn back over the original, so transparent parts of the road show the road colour.
            using var imageCopy = image.Copy();

            using (var g = Graphics.FromImage(imageCopy))
            {
                g.Clear(Program.Configuration.RoadColor);
                g.DrawImageUnscaled(image, 0, 0);
            }

            using (var g = Graphics.FromImage(image))
            {
                g.DrawImageUnscaled(imageCopy, 0, 0);
            }
        }
    }
}
