/*
 * A modal dialog with a single text box for entering or editing text; the string constructor
 * preloads the box and retitles the dialog, and UserText reads the entry back through the base
 * class's GetText.
 */
using Core.Forms;
using CrashDraw.Properties;
using System.ComponentModel;
using System.Windows.Forms;

namespace CrashDraw.Forms
{
    public class TextAreaForm : ModalForm
    {
        private IContainer components;
        private TextBox _text;

        public TextAreaForm()
        {
            InitializeComponent();
            // In run mode, entry is capped at 40 characters; this runs after InitializeComponent
            // so it overrides any resource-applied limit.
            if (Core.Constants.IsRunMode) _text.MaxLength = 40;
        }
        /// <summary>
        /// Chains to the parameterless constructor so that _text exists before it is filled.
        /// </summary>
        public TextAreaForm(string text)
        : this()
        {
            _text.Text = text;
            Text = Resources.EditText;
        }

        public string UserText
        {
            get
            {
                return GetText(_text, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextAreaForm));
            _text = new TextBox();
            SuspendLayout();
            _text.BorderStyle = BorderStyle.FixedSingle;
            _text.CausesValidation = false;
            resources.ApplyResources(_text, "_text");
            _text.Name = "_text";
            resources.ApplyResources(this, "$this");
            Controls.Add(_text);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "TextAreaForm";
            SizeGripStyle = SizeGripStyle.Hide;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
