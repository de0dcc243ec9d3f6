/*
 * Holds drawing-wide settings and raises a change notification whenever one actually changes. It
 * is built with defaults or from a ConfigurationModel, and ToModel writes the same fields back. A
 * canvas picture enters only through TestCanvasImageFile, which loads the file and checks it
 * against a 400 by 300 minimum and against the active drawing's object bounds. LoadCanvasImageFile
 * keeps a copy on success and throws otherwise, and until a picture is loaded CanvasImage falls
 * back to a built-in resource.
 */
using CrashDraw.Models;
using Core;
using Core.Extensions;
using Core.Patterns;
using System;
using System.Drawing;

namespace CrashDraw.Domain
{
    public class Configuration : ChangedEventBase
    {
        public Configuration()
        {
            // Every other property starts from its field initializer.
            this._ghostColorCorrections = Domain.GhostColorCorrections.CreateDefault();
        }

        public Configuration(ConfigurationModel m)
        {
            this.CanvasBorder = m.CanvasBorder;
            this.CanvasFileName = m.CanvasFileName;
            this.DrawingScale = new ImageScale(m.DrawingScale);
            // A model saved without ghost corrections gets the defaults of 10, 44 and 33.
            this.GhostColorCorrections = m.GhostColorCorrections != null ? new GhostColorCorrections(m.GhostColorCorrections) : Domain.GhostColorCorrections.CreateDefault();
            this.RoadColor = Color.FromArgb(m.RoadColor);
            // Enum.Parse throws when the stored text names no DrawingOrientations member.
            DrawingOrientation = System.Enum.Parse<DrawingOrientations>(m.DrawingOrientation);

            // A stored file is revalidated, so one that is now unreadable or too small makes this
            // constructor throw.
            if (this.CanvasFileName != null)
            {
                this.LoadCanvasImageFile(this.CanvasFileName);
            }
        }

        public bool CanvasBorder { get { return _canvasBorder; } set { if (Utility.SetValue(ref _canvasBorder, value)) { FireChanged(); } } }

        private bool _canvasBorder = true;

        public string CanvasFileName { get; private set; }

        private Image _canvasImage = null;

        /// <summary>
        /// The setter passes SetValue a callback that disposes the replaced picture; while none is
        /// set, the built-in one is cached on first read.
        /// </summary>
        public Image CanvasImage { get => _canvasImage ?? (_canvasImage = Properties.Resources.Canvas); private set { if (Utility.SetValue(ref _canvasImage, value, previous => previous.Dispose())) { FireChanged(); } } }

        private DrawingOrientations _drawingOrientation = DrawingOrientations.North;

        public DrawingOrientations DrawingOrientation { get => _drawingOrientation; set { if (Utility.SetValue(ref _drawingOrientation, value)) { FireChanged(); } } }

        private ImageScale _drawingScale = new ImageScale();

        public ImageScale DrawingScale { get => _drawingScale; set { if (Utility.SetValue(ref _drawingScale, value)) { FireChanged(); } } }

        private GhostColorCorrections _ghostColorCorrections = null;

        public GhostColorCorrections GhostColorCorrections { get { return _ghostColorCorrections; } set { if (Utility.SetValue(ref _ghostColorCorrections, value)) { FireChanged(); } } }

        public void LoadCanvasImageFile(string fileName)
        {
            // Null clears the canvas, after which CanvasImage returns the built-in picture again.
            if (fileName == null)
            {
                this.CanvasImage = null;
                this.CanvasFileName = null;
                this.FireChanged();
                return;
            }

            var error = TestCanvasImageFile(fileName, out var image);

            if (error != null)
            {
                throw new NotSupportedException(error);
            }

            // The copy is what is kept, so the loaded image, which holds the file open, can be
            // disposed at once.
            this.CanvasImage = image.Copy();
            image.Dispose();
            this.CanvasFileName = fileName;
            // CanvasFileName has a plain setter that raises nothing, so this call reports the name
            // change even when the picture setter already fired.
            this.FireChanged();
        }

        private Color _roadColor = DefaultRoadColor;

        public Color RoadColor { get => _roadColor; set { if (!_roadColor.IsSame(value)) { this._roadColor = value; FireChanged(); } } }

        /// <summary>
        /// Validates only: returns null or the error text, and disposes any picture loaded along
        /// the way.
        /// </summary>
        public static string TestCanvasImageFile(string fileName)
        {
            var error = TestCanvasImageFile(fileName, out var image);
            image?.Dispose();
            return error;
        }

        private static string TestCanvasImageFile(string fileName, out Image image)
        {
            image = null;
            string error = null;

            try
            {
                // A missing or non-picture file ends in the catch with the not-supported message.
                image = Image.FromFile(fileName);

                if (image.Width < 400 || image.Height < 300)
                {
                    error = string.Format(Properties.Resources.ErrorCanvasImageTooSmallFormat, 400, 300);
                }
                else
                {
                    // An open drawing also requires the picture to cover its objects' bounding
                    // size; objects spanning 900 by 500 reject an 800 by 600 picture.
                    if (Program.ActiveDrawing != null)
                    {
                        var objectBounds = Program.ActiveDrawing.Objects.Bounds;

                        if (image.Width < objectBounds.Width || image.Height < objectBounds.Height)
                        {
                            error = string.Format(Properties.Resources.ErrorCanvasImageTooSmallForDrawingFormat, objectBounds.Width, objectBounds.Height);
                        }
                    }
                }

                // A rejected picture is disposed and the out value cleared, so callers get an
                // image only together with a null error.
                if (error != null)
                {
                    image.Dispose();
                    image = null;
                }
            }
            catch
            {
                error = Properties.Resources.ErrorCanvasImageNotSupported;
            }

            return error;
        }

        public static Color DefaultRoadColor { get; } = Color.WhiteSmoke;

        public ConfigurationModel ToModel() => new ConfigurationModel()
        {
            CanvasBorder = this.CanvasBorder,
            CanvasFileName = this.CanvasFileName,
            DrawingOrientation = this.DrawingOrientation.ToString(),
            DrawingScale = this.DrawingScale.Value,
            GhostColorCorrections = this.GhostColorCorrections.ToModel(),
            RoadColor = this.RoadColor.ToArgb()
        };
    }
}
