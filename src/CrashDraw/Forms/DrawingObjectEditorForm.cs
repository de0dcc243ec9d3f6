/*
 * Lets the user pick an image-library object by folder and name, or adjust an object passed in,
 * showing it on a canvas with rotation, scaling and vehicle options, and exposes the result
 * through Object. The private constructor does all the wiring: it fills the folder list, selects
 * the folder holding the object, then runs local functions that chain folder change into name-list
 * rebuild into object swap. The handlers are attached only at the end of the first object swap and
 * are detached and re-attached around each later swap. The static LastUsedFolder is shared by all
 * instances and seeds the add-object constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CrashDraw.Collections;
using CrashDraw.DrawingObjects;
using CrashDraw.Properties;
using Core.Forms;
using Core.Patterns;

namespace CrashDraw.Forms
{
    /// <summary>
    /// Editor for an individual drawing object.
    /// </summary>
    public partial class DrawingObjectEditorForm : ModalForm
    {
        public DrawingObjectEditorForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// A null folder falls back to LastUsedFolder; the title set here replaces the edit title
        /// set by the chained constructor.
        /// </summary>
        public DrawingObjectEditorForm(string folder)
            : this(DrawingObject.Create(Program.ImageLibrary.GetDefault(folder ?? LastUsedFolder)), false)
        {
            Text = Resources.AddObject;
        }

        public DrawingObjectEditorForm(DrawingObject editObject)
            : this(editObject, true)
        { }

        private DrawingObjectEditorForm(DrawingObject editObject, bool copyObject)
            : this()
        {
            _rotationAndScalingPanel.Control = _canvas;
            FormBorderStyle = FormBorderStyle.Sizable;
            // Keeps the designed size as the smallest allowed now that the form can be resized.
            MinimumSize = Size;
            Text = Resources.EditObject;
            // The edit path passes true so changes land on a copy and the caller's object stays
            // untouched; the add path passes false because its object is freshly created.
            if (copyObject) editObject = editObject.Duplicate();
            if (!editObject.UsesImageLibary)
            {
                // An object outside the image library cannot be re-chosen, so only the canvas and
                // rotation panel stay active.
                _folder.Enabled = _vehicleOptionsPanel.Enabled = _objectGroupLabel.Enabled =
                _objectNameLabel.Enabled = _objectName.Enabled = false;
                _canvas.Object = _rotationAndScalingPanel.Object = editObject;
                return;
            }
            Program.ImageLibrary.EnumFolders((string folder, ImageLibraryImage[] c) =>
                {
                    _folder.Items.Add(folder);
                    return true;
                });
            // No handlers are attached yet, so this selection raises nothing; the explicit call at
            // the end populates the names.
            _folder.SelectedItem = Program.ImageLibrary.FindFolder(editObject.Name);

            void vehicleOptionsChanged(ChangedEventBase sender)
            {
                Render();
            }

            void autoInterlock(bool hook)
            {
                if (hook)
                {
                    _folder.SelectedValueChanged += _folder_SelectedValueChanged;
                    _objectName.SelectedValueChanged += _objectName_SelectedValueChanged;
                    _vehicleOptionsPanel.ChangedEvent.Changed += vehicleOptionsChanged;
                    return;
                }
                _folder.SelectedValueChanged -= _folder_SelectedValueChanged;
                _objectName.SelectedValueChanged -= _objectName_SelectedValueChanged;
                _vehicleOptionsPanel.ChangedEvent.Changed -= vehicleOptionsChanged;
            }

            void _objectName_SelectedValueChanged(object sender, EventArgs args)
            {
                // Detaching first means assignments made during the swap are not handled by these
                // same handlers until it finishes.
                autoInterlock(false);
                // Choosing the edited object's own name brings back that object with its settings
                // instead of a fresh library copy.
                var o = _objectName.Text == editObject.Name ? editObject : DrawingObject.Create(Program.ImageLibrary.Get(_objectName.Text));
                _canvas.Object = _rotationAndScalingPanel.Object = o;
                if (o is Vehicle vehicle)
                {
                    _vehicleOptionsPanel.Vehicle = vehicle;
                    _vehicleOptionsPanel.Enabled = true;
                }
                else
                {
                    _vehicleOptionsPanel.Vehicle = null;
                    _vehicleOptionsPanel.Enabled = false;
                }
                autoInterlock(true);
            }

            void _folder_SelectedValueChanged(object sender, EventArgs args)
            {
                var folder = (string)_folder.SelectedItem;

                // An exact name match wins, else the last default image seen, else index 0; e.g.
                // names [A, B(default), C] give 2 when editing C and 1 when editing an object not
                // in the folder.
                var selectDefault = 0;
                var selectObject = -1;
                var items = _objectName.Items;
                items.Clear();
                Program.ImageLibrary.EnumAll((string folder, ImageLibraryImage image) =>
                    {
                        items.Add(image.Name);
                        if (editObject.Name == image.Name)
                            selectObject = items.Count - 1;
                        else if (image.IsDefault)
                            selectDefault = items.Count - 1;
                        return true;
                    },
                    folder);
                _objectName.SelectedIndex = selectObject > -1 ? selectObject : selectDefault;
                _objectName_SelectedValueChanged(null, null);
            }

            _folder_SelectedValueChanged(null, null);
        }

        private void CopyToClipboard(object sender, EventArgs e)
        {
            _canvas.CopyToClipboard();
        }

        public static DrawingObjectEditorForm CreateQuick()
        {
            // The cast picks the folder constructor, so a quick creator opens on LastUsedFolder.
            var f = new DrawingObjectEditorForm((string)null)
            {
                ShowCancelButton = false,
                ShowOkButton = false,
                ShowIcon = true,
                ShowInTaskbar = true,
                MaximizeBox = true,
                MinimizeBox = true,
                Text = Resources.QuickObjectCreator
            };
            // Stretches the button to line up with the canvas below it.
            f._copyToClipboardButton.Width = f._canvas.Width;
            return f;
        }

        /// <summary>
        /// Object being edited.
        /// </summary>
        public DrawingObject Object { get { return _canvas.Object; } }

        // The folder that we last closed it with. At startup, just vale it at Vehicles!
        private static string LastUsedFolder { get; set; } = ImageLibrarySpecialFolders.Vehicles.ToString();

        /// <summary>
        /// Only an OK close with a folder chosen changes the remembered folder.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // remember LastUsedFolder for next time; an object outside the library has none
            if (DialogResult == DialogResult.OK && _folder.SelectedItem is string folder)
                LastUsedFolder = folder;
            base.OnClosing(e);
        }

        private void Render()
        {
            if (!ReferenceEquals(_canvas.Object, Object))
                _canvas.Object = Object;
            else
                _canvas.Refresh();
        }
    }
}
