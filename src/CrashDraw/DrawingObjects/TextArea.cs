/*
 * Text labels that render their text into a bitmap used as the object's picture. Setting Text cuts
 * it to 40 characters and measures it with the main form's graphics. It then draws the text into a
 * bitmap 6 pixels wider and 4 taller than measured, and passes that to SetImage. The static
 * DrawText, shared with Vehicle's number labels, draws centred text and can shrink the font to
 * fit.
 */
using CrashDraw.Models;
using Core;
using Core.Extensions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CrashDraw.DrawingObjects
{
    public class TextArea : DynamicImageDrawingObjectBase
    {
        private static readonly Font Font = new Font("Verdana", 18f, FontStyle.Bold);
        private static readonly Font FontUnderline = new Font(TextArea.Font, FontStyle.Bold | FontStyle.Underline);
        private static StringFormat Format { get; set; }

        static TextArea()
        {
            // Centred on both axes, on one line, with nothing trimmed.
            Format = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.FitBlackBox,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.None
            };
        }

        private string _text = null;

        protected TextArea(string text)
        {
            this.Text = text;
        }

        protected TextArea(TextAreaModel m) : base(m)
        {
            this.Text = m.Text;
        }

        public static TextArea Create(string text) => new TextArea(text);
        public static TextArea Create(TextAreaModel m) => new TextArea(m);

        public static void DrawText(Graphics g, Rectangle r, string text, bool underline = false, bool scaleFont = false)
        {
            // The caller's graphics state is saved and restored around the settings below; only a
            // font made for fitting is disposed, never the shared static fonts.
            var memento = g.Save();

            g.PixelOffsetMode = PixelOffsetMode.None;
            g.SmoothingMode = SmoothingMode.None;
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            var font = underline ? TextArea.FontUnderline : TextArea.Font;
            Font scaledFont = null;

            if (scaleFont)
            {
                font = scaledFont = font.SizeToFit(text, TextArea.Format, g, r);
            }

            g.DrawString(text, font, Brushes.Black, r, TextArea.Format);
            g.Restore(memento);
            scaledFont?.Dispose();
        }

        public override string Name
        {
            get { return "TextArea"; }
        }

        /// <summary>
        /// Null becomes "Text", and the picture is rebuilt only when the value changes; a
        /// 50-character value is stored as its first 40. Measuring needs Program.MainForm to exist.
        /// </summary>
        public string Text { get { return _text; } set { if (Utility.SetValue(ref _text, value ?? "Text")) { if (_text.Length > 40) { _text = _text.Substring(0, 40); } Size size; using (var g = Program.MainForm.CreateGraphics()) { size = g.MeasureString(_text, Font, Point.Empty, Format).Convert(); } var image = new Bitmap(size.Width + 6, size.Height + 4); using (var g = Graphics.FromImage(image)) { DrawText(g, new Rectangle(0, 0, image.Width, image.Height), _text); } this.SetImage(image); } } }

        public override DrawingObjectModel ToModel()
        {
            var m = new TextAreaModel()
            {
                Text = this.Text
            };

            this.ToModel(m);
            return m;
        }
    }
}
