using CrashDraw.Domain;
using CrashDraw.DrawingObjects;
using CrashDraw.Properties;
using Core.Forms;

namespace CrashDraw.Forms
{
    /// <summary>
    /// Dialog box for setting ghost vehicle color correction values.
    /// </summary>
    public partial class GhostControlsForm : ModalForm
    {
        public GhostControlsForm()
		{
			InitializeComponent();
		}

        public GhostControlsForm(Vehicle vehicle)
            : this()
        {
            // Corrections reads through the panel's vehicle, so the parameterless constructor
            // leaves it with no vehicle to read.
            _controls.Vehicle = vehicle;
            Text = Resources.GhostVehicleRenderingOptions;
        }

        /// <summary>
        /// Selected color corrections.
        /// </summary>
        public GhostColorCorrections Corrections { get { return _controls.Vehicle.GhostColorCorrections; } }
    }
}
