using CrashDraw.Models;
using Core;
using Core.Extensions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CrashDraw.DrawingObjects
{
    public class ImportedDrawingObject : DynamicImageDrawingObjectBase
    {
        protected ImportedDrawingObject(string fileName)
        {
            // Image.FromFile keeps the file locked until disposal, so a copy is kept and the
            // loaded image is released. A file that is not a picture throws to the caller.
            using (var imageFromFile = Image.FromFile(fileName))
            {
                this.SetImage(imageFromFile.Copy());
            }
        }

        protected ImportedDrawingObject(Image image)
        {
            // Copies so the caller keeps ownership of its own image.
            this.SetImage(image.Copy());
        }

        protected ImportedDrawingObject(ImportedDrawingObjectModel m) : base(m)
        {
            Utility.Try(() =>
            {
                this.SetImage(m.Content.FromBase64());
            });
        }

        public static ImportedDrawingObject Create(string fileName) => new ImportedDrawingObject(fileName);
        public static ImportedDrawingObject Create(ImportedDrawingObjectModel m) => new ImportedDrawingObject(m);
        public static ImportedDrawingObject Create(Image image) => new ImportedDrawingObject(image);

        public override string Name => "Imported";

        /// <summary>
        /// Pictures larger than maxSize in either dimension are scaled down to fit within it before
        /// being stored.
        /// </summary>
        protected override void SetImage(Image image)
        {
            var maxSize = new Size(400.Half(), 300.Half());

            if (image.Width > maxSize.Width || image.Height > maxSize.Height)
            {
                var size = image.Size.Scale(maxSize);
                // The unscaled picture was handed over with the call, so it goes here.
                using (var unscaled = image)
                {
                    image = unscaled.Scale(size, InterpolationMode.HighQualityBicubic);
                }
            }

            base.SetImage(image);
        }

        public override DrawingObjectModel ToModel()
        {
            var m = new ImportedDrawingObjectModel()
            {
                Content = this.Image.ToBase64(ImageFormat.Png, 99)
            };

            this.ToModel(m);
            return m;
        }
    }
}
