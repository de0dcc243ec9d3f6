/*
 * Library vehicle pictures drawn with extras: a ghost vehicle is colour-corrected, and a picture
 * with a valid label area gets a label such as V3, H3 or W3. Its ghost corrections are its own
 * only when set; otherwise it follows the configuration, and ToModel stores them only when they
 * differ from the configuration's.
 */
using CrashDraw.Domain;
using CrashDraw.Models;
using Core.Extensions;
using System.Drawing;

namespace CrashDraw.DrawingObjects
{
    public class Vehicle : DrawingObject
    {
        protected Vehicle(Collections.ImageLibraryImage image) : base(image) { }
        protected Vehicle(VehicleModel m) : base(m)
        {
            this.Ghost = m.Ghost;
            this.Involvement = m.Involvement;
            this.Number = new VehicleNumber(m.Number);
            this.UnderlineNumber = m.UnderlineNumber;

            // Without saved corrections the field stays null, so the vehicle follows the
            // configuration.
            if (m.GhostColorCorrections != null)
            {
                this._ghostColorCorrections = new GhostColorCorrections(m.GhostColorCorrections);
            }
        }

        public static Vehicle Create(Collections.ImageLibraryImage image) => new Vehicle(image);
        public static Vehicle Create(VehicleModel m) => new Vehicle(m);

        public VehicleNumber Number { get; set; } = new VehicleNumber();
        public VehicleInvolvements Involvement { get; set; } = VehicleInvolvements.Involved;

        protected override void CustomizeRenderedImage(Bitmap image)
        {
            float getFloat(Percent0 p) => p.Value * 0.01f;

            if (this.Ghost)
            {
                var correction = this.GhostColorCorrections;

                // With the defaults 10, 44 and 33 this passes 1.1, 0.44 and 0.33; a gamma of 0
                // passes 1.
                image.AdjustColors(
                    1 + getFloat(correction.Brightness),
                    getFloat(correction.Contrast),
                    correction.Gamma.Value == 0 ? 1f : getFloat(correction.Gamma));
            }

            // The label is drawn after the correction, so the text itself is not corrected.
            if (this.ImageShared.LabelArea.IsValid())
            {
                using var g = Graphics.FromImage(image);
                var prefix = "V";

                // Involved, and any value not listed, keeps the V prefix.
                switch (this.Involvement)
                {
                    case VehicleInvolvements.HitAndRun:
                        prefix = "H";
                        break;

                    case VehicleInvolvements.Witness:
                        prefix = "W";
                        break;
                }

                TextArea.DrawText(g, this.ImageShared.LabelArea, $"{prefix}{this.Number.Value}", this.UnderlineNumber, true);
            }
        }

        public bool Ghost { get; set; }
        public bool UnderlineNumber { get; set; }

        private GhostColorCorrections _ghostColorCorrections = null;

        /// <summary>
        /// Setting null returns the vehicle to following the configuration's current corrections.
        /// </summary>
        public GhostColorCorrections GhostColorCorrections { get => _ghostColorCorrections ?? Program.Configuration.GhostColorCorrections; set { _ghostColorCorrections = value; } }

        public override DrawingObjectModel ToModel()
        {
            var m = new VehicleModel()
            {
                Ghost = this.Ghost,
                Involvement = this.Involvement,
                Number = this.Number.Value,
                UnderlineNumber = this.UnderlineNumber
            };

            // Corrections equal to the configuration's are left out, so a reloaded vehicle follows
            // whatever the configuration then holds.
            if (!Program.Configuration.GhostColorCorrections.AreSame(this.GhostColorCorrections))
            {
                m.GhostColorCorrections = this.GhostColorCorrections.ToModel();
            }

            this.ToModel(m);

            return m;
        }
    }
}
