/*
 * Base for objects whose picture is produced at run time instead of read from the library. It owns
 * the picture, disposes any replaced one through SetImage, shows a placeholder until one is set,
 * and serializes only once a picture exists.
 */
using Core;
using System.Drawing;

namespace CrashDraw.DrawingObjects
{
    public class DynamicImageDrawingObjectBase : DrawingObject
    {
        private Image _image = null;

        protected DynamicImageDrawingObjectBase() : base(image: null) { }

        protected DynamicImageDrawingObjectBase(Models.DrawingObjectModel m) : base(m) { }

        protected sealed override Image Image => _image ?? Properties.Resources.MissingImage;

        protected virtual void SetImage(Image image)
        {
            Utility.SetValue(ref _image, image, previous => previous.Dispose());
        }

        public sealed override bool ShouldSerialize() => _image != null;

        public sealed override bool UsesImageLibary => false;
    }
}
