namespace Core.Forms
{
    public partial class ErrorsForm
    {
        private System.ComponentModel.IContainer components;
        private Core.Controls.GroupPanel errorGroup;
        private System.Windows.Forms.ListView _errors;
        private System.Windows.Forms.ColumnHeader message;
        private System.Windows.Forms.ColumnHeader exception;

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
            message = new System.Windows.Forms.ColumnHeader();
            exception = new System.Windows.Forms.ColumnHeader();
            errorGroup = new Core.Controls.GroupPanel();
            _errors = new System.Windows.Forms.ListView();
            errorGroup.SuspendLayout();
            SuspendLayout();
            message.Text = "Error Message";
            exception.Text = "Additional Details";
            errorGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            errorGroup.BackColor = System.Drawing.Color.White;
            errorGroup.CausesValidation = false;
            errorGroup.Controls.Add(_errors);
            errorGroup.ForeColor = System.Drawing.Color.Black;
            errorGroup.HeaderText = "The Following Errors Occurred (Double-Click for More Information)";
            errorGroup.Location = new System.Drawing.Point(12, 12);
            errorGroup.Name = "errorGroup";
            errorGroup.Size = new System.Drawing.Size(776, 384);
            errorGroup.TabIndex = 0;
            _errors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _errors.BackColor = System.Drawing.Color.White;
            _errors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _errors.CausesValidation = false;
            _errors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]{message, exception});
            _errors.ForeColor = System.Drawing.Color.Black;
            _errors.FullRowSelect = true;
            _errors.GridLines = true;
            _errors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            _errors.LabelWrap = false;
            _errors.Location = new System.Drawing.Point(0, 25);
            _errors.MultiSelect = false;
            _errors.Name = "_errors";
            _errors.ShowGroups = false;
            _errors.Size = new System.Drawing.Size(776, 359);
            _errors.TabIndex = 0;
            _errors.UseCompatibleStateImageBehavior = false;
            _errors.View = System.Windows.Forms.View.Details;
            _errors.MouseDoubleClick += ShowDetails;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(errorGroup);
            Name = "ErrorsForm";
            ShowCancelButton = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            Text = "Errors";
            errorGroup.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
