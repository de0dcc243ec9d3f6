/*
 * Base for items placed on the canvas: a location, a scale, a rotation and, unless a subclass opts
 * out through UsesImageLibary, a picture from the image library. The Create factories choose the
 * subclass from the library folder or the model type, and Duplicate round-trips through ToModel
 * and Create. UseImage is the rendering path: it copies the picture, lets CustomizeRenderedImage
 * alter the copy, scales, rotates, optionally outlines it, hands it to a callback and disposes it.
 * Size and the clipboard copy go through it, and placement measures against the configuration's
 * canvas picture.
 */
using CrashDraw.Collections;
using CrashDraw.Domain;
using CrashDraw.Models;
using Core;
using Core.Extensions;
using Core.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CrashDraw.DrawingObjects
{
    public class DrawingObject
    {
        public Location Location { get; set; } = new Location();
        /// <summary>
        /// New objects start from the configured drawing scale, taken as a separate ImageScale.
        /// </summary>
        public ImageScale Scale { get; set; } = new ImageScale(Program.Configuration.DrawingScale);
        public Rotation Rotation { get; set; } = new Rotation();

        protected DrawingObject(ImageLibraryImage image = null)
        {
            this.ImageShared = image;

            // UsesImageLibary is virtual, so a subclass override already applies here; only
            // objects that opt out of the library may pass no picture.
            if (image == null && this.UsesImageLibary)
            {
                throw new InvalidOperationException();
            }
        }

        protected DrawingObject(DrawingObjectModel m)
        {
            // The picture is looked up by the saved name; Location keeps its default when the
            // model has none.
            if (this.UsesImageLibary)
            {
                this.ImageShared = Program.ImageLibrary.Get(m.Name);
            }

            if (m.Location != null)
            {
                this.Location = new Location(m.Location);
            }

            this.Rotation = new Rotation(m.Rotation);
            this.Scale = new ImageScale(m.Scale);
        }

        /// <summary>
        /// Pulls the object back inside the canvas using its rendered size; on an 800-wide canvas,
        /// a 100-wide object at X 750 moves to 700 and one at X -20 moves to 0.
        /// </summary>
        public void AdjustLocation()
        {
            var size = this.Size;
            var location = this.Location;

            if (location.X < 0)
            {
                location = location.OffsetX(-1 * location.X);
            }
            else if ((location.X + size.Width) > Program.Configuration.CanvasImage.Width)
            {
                location = new Location(Program.Configuration.CanvasImage.Width - size.Width, location.Y);
            }

            if (location.Y < 0)
            {
                location = location.OffsetY(-1 * location.Y);
            }
            else if ((location.Y + size.Height) > Program.Configuration.CanvasImage.Height)
            {
                location = new Location(location.X, Program.Configuration.CanvasImage.Height - size.Height);
            }

            this.Location = location;
        }

        public Rectangle Area => new Rectangle(new Point(this.Location.X, this.Location.Y), this.Size);

        public void Center()
        {
            var s = this.Size;
            var cs = Program.Configuration.CanvasImage.Size;

            this.Location = new Location(
                cs.HalfWidth() - s.HalfWidth(),
                cs.HalfHeight() - s.HalfHeight());
        }
        
        public void CopyImageToClipboard()
        {
            this.UseImage(image =>
            {
                Core.ClipboardManager.Copy(image);
            });
        }

        /// <summary>
        /// Roads and Vehicles folders get their subclasses; any other folder, or a null result,
        /// gives a plain DrawingObject.
        /// </summary>
        public static DrawingObject Create(ImageLibraryImage image)
        {
            DrawingObject o = null;

            switch (image.SpecialFolder)
            {
                case ImageLibrarySpecialFolders.Roads:
                    o = Road.Create(image);
                    break;

                case ImageLibrarySpecialFolders.Vehicles:
                    o = Vehicle.Create(image);
                    break;
            }

            return o ?? new DrawingObject(image);
        }

        public static DrawingObject Create(DrawingObjectModel m)
        {
            if (m is ImportedDrawingObjectModel imported)
            {
                return ImportedDrawingObject.Create(imported);
            }
            else if (m is VehicleModel vehicle)
            {
                return Vehicle.Create(vehicle);
            }
            else if (m is TextAreaModel textArea)
            {
                return TextArea.Create(textArea);
            }
            else
            {
                // A plain model becomes a Road when its name is found in the roads folder,
                // otherwise a plain DrawingObject.
                var folderName = Program.ImageLibrary.FindFolder(m.Name);

                if (folderName != null)
                {
                    if (ImageLibrary.IsSpecialFolder(folderName, ImageLibrarySpecialFolders.Roads))
                    {
                        return Road.Create(m);
                    }
                }

                return new DrawingObject(m);
            }
        }

        /// <summary>
        /// Runs on the working copy before scaling and rotation, so whatever it draws is scaled and
        /// rotated with the picture.
        /// </summary>
        protected virtual void CustomizeRenderedImage(Bitmap image) { }

        public DrawingObject Duplicate()
        {
            // Rebuilt from a model, so the duplicate is a separate object that, when
            // library-backed, names the same library entry.
            return Create(this.ToModel());
        }

        protected virtual Image Image => this.ImageShared.Image;

        protected ImageLibraryImage ImageShared { get; private set; } = null;

        public virtual string Name => this.ImageShared.Name;

        public virtual bool ShouldSerialize()
        {
            // False only for a library-backed object whose library picture is marked missing.
            if (!this.UsesImageLibary || this.ImageShared == null || !this.ImageShared.IsMissing)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each read renders a full copy through UseImage, so the size includes scale and rotation.
        /// </summary>
        public Size Size
        {
            get
            {
                var size = Size.Empty;

                this.UseImage(image =>
                {
                    size = image.Size;
                });

                return size;
            }
        }

        public virtual DrawingObjectModel ToModel()
        {
            var m = new DrawingObjectModel();
            this.ToModel(m);
            return m;
        }

        /// <summary>
        /// Shared by subclass ToModel overrides after they create their own model type; Name is
        /// stored only for library-backed objects.
        /// </summary>
        protected void ToModel(DrawingObjectModel m)
        {
            m.Name = this.UsesImageLibary ? this.Name : null;
            m.Scale = this.Scale.Value;
            m.Location = this.Location.ToModel();
            m.Rotation = this.Rotation.Value;
        }

        public override string ToString() => $"{this.Name}-{this.Location}";

        /// <summary>
        /// Works on a copy, so the source picture is never altered; the callback must not keep the
        /// image because it is disposed when the callback returns.
        /// </summary>
        public void UseImage(Action<Image> callback, bool selected = false)
        {
            var image = this.Image.Copy();

            void replaceImage(Bitmap newImage)
            {
                image.Dispose();
                image = newImage;
            }

            this.CustomizeRenderedImage(image);

            PointF[] rotatedPoints = null;

            if (this.Scale.Value != 100)
            {
                replaceImage(image.Scale(image.Size.ScalePercentage(this.Scale.Value), InterpolationMode.HighQualityBicubic));
            }

            if (this.Rotation.Value != 0)
            {
                // Rotate also returns the corners of the rotated rectangle, used below to outline
                // the selection instead of the whole bitmap.
                replaceImage(image.Rotate(
                    this.Rotation.Value, out rotatedPoints, true, InterpolationMode.HighQualityBicubic));
            }

            if (selected)
            {
                using var g = Graphics.FromImage(image);
                var pen = Pens.DimGray;

                if (rotatedPoints == null)
                {
                    g.DrawRectangle(pen, new Rectangle(0, 0, image.Width - 1, image.Height - 1));
                }
                else
                {
                    g.DrawPolygon(pen, rotatedPoints);
                }
            }

            callback(image);
            image.Dispose();
        }

        public virtual bool UsesImageLibary => true;
    }
}
