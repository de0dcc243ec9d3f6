/*
 * Edits one Vehicle's number, underline, involvement and ghost settings through WinForms controls,
 * in both directions. Assigning Vehicle copies its values into the controls under a suspended
 * change state, so the control events this raises skip writing back. Later user edits flow through
 * UiChanged into the vehicle and out through ChangedEvent. The ghost button opens a dialog whose
 * corrections are stored on the vehicle.
 */
namespace CrashDraw.Controls;

using Forms;

using System.ComponentModel;
using Core;
using Core.Controls;
using Core.Patterns;
using Domain;
using DrawingObjects;

/// <summary>
/// Control for selecting vehicle options.
/// </summary>
public class VehicleOptionsPanel : UserControl
{
	private IContainer? components;

	public ChangedEventBase ChangedEvent { get; } = new ChangedEventBase();

	#region Support

	/// <summary>
	/// Initialize the panel..
	/// </summary>
	public VehicleOptionsPanel()
	{
		InitializeComponent();

		// Items are the bytes 1 through 9 in order, so a list index is always one less than the
		// vehicle number it shows.
		if (Constants.IsRunMode)
			for (byte i = 1; i <= 9; ++i)
				_number.Items.Add(i);
	} // VehicleOptionsPanel()

	/// <summary>
	/// Event handler for most any UI change.
	/// Writes the current UI state into the vehicle and raises the changed event.
	/// </summary>
	private void UiChanged(object sender, EventArgs e)
	{
		// Skipped while the Vehicle setter fills the controls, so a half-filled UI is not copied
		// back into the vehicle.
		if (!ChangedEvent.SuspendChange)
		{
			_ghostButton.Enabled = _ghosted.Checked;

			Vehicle!.Ghost = _ghosted.Checked;
			// Example: index 0 holds item 1, so 0 + 1 gives number 1.
			Vehicle.Number = new((byte)(_number.SelectedIndex + 1));
			Vehicle.UnderlineNumber = _underline.Checked;

			// The three radio buttons are exclusive, so Involved is the fallback when neither
			// other is checked.
			if (_hitRun.Checked)
				Vehicle.Involvement = VehicleInvolvements.HitAndRun;
			else if (_witness.Checked)
				Vehicle.Involvement = VehicleInvolvements.Witness;
			else
				Vehicle.Involvement = VehicleInvolvements.Involved;
		} // if ()

		ChangedEvent.FireChanged();		
	} // UiChanged()

	/// <summary>
	/// Get/Set the Vehicle object whose options are examined/edited.
	/// </summary>
	public Vehicle? Vehicle
	{
		get => _vehicle;
		set
		{
			// Controls are refreshed only when SetValue returns true and the new vehicle is
			// non-null; assigning null leaves the previous values shown.
			if (Utility.SetValue(ref _vehicle, value) && value != null)
				ChangedEvent.SuspendChangeWhile(() =>
				{
					// Inverse of the mapping in UiChanged: number 3 selects index 2.
					_number.SelectedIndex = value.Number.Value - 1;
					_underline.Checked = value.UnderlineNumber;

					switch (value.Involvement)
					{
						case VehicleInvolvements.HitAndRun:
							_hitRun.Checked = true;

							break;
						case VehicleInvolvements.Witness:
							_witness.Checked = true;

							break;
						default:
							_involved.Checked = true;

							break;
					} 
					
					_ghosted.Checked = value.Ghost;
					_ghostButton.Enabled = value.Ghost;
				});
		} // Vehicle set
	} // Vehicle
	private Vehicle? _vehicle;

	/// <summary>
	/// Show the controls for ghost rendering.
	/// </summary>
	private void ShowGhostControls(object sender, EventArgs e)
	{
		using GhostControlsForm dlg = new GhostControlsForm(Vehicle);

		// Cancelling the dialog leaves the vehicle unchanged and raises no change.
		if (dlg.ShowDialog(this) == DialogResult.OK)
		{
			Vehicle!.GhostColorCorrections = dlg.Corrections;

			ChangedEvent.FireChanged();
		} // if ()
	} // ShowGhostControls()

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();

		base.Dispose(disposing);
	} // Dispose()

	#region Component Designer generated code
	
	/// <summary>
	/// Required method for Designer support - do not modify the contents
	/// of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		_ghostButton = new Button();
		_vehicleOptionsPanel = new GroupPanel();
		_hitRun = new RadioButton();
		_witness = new RadioButton();
		_involved = new RadioButton();
		_underline = new CheckBox();
		_ghosted = new CheckBox();
		_number = new ComboBox();
		
		Label numberLabel = new Label();

		_vehicleOptionsPanel.SuspendLayout();
		SuspendLayout();

		#region numberLabel

		numberLabel.BackColor = Color.Transparent;
		numberLabel.CausesValidation = false;
		numberLabel.Location = new Point(5, 29);
		numberLabel.Name = "numberLabel";
		numberLabel.Size = new Size(61, 24);
		numberLabel.TabIndex = 0;
		numberLabel.Text = "Number:";
		numberLabel.TextAlign = ContentAlignment.MiddleRight;
		#endregion

		#region _ghostButton

		_ghostButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		_ghostButton.CausesValidation = false;
		_ghostButton.Location = new Point(8, 116);
		_ghostButton.Name = "_ghostButton";
		_ghostButton.Size = new Size(226, 24);
		_ghostButton.TabIndex = 7;
		_ghostButton.Text = "Ghost Rendering...";
		_ghostButton.Click += new EventHandler(ShowGhostControls);

		#endregion

		#region _vehicleOptionsPanel

		_vehicleOptionsPanel.BackColor = Color.White;
		_vehicleOptionsPanel.BorderStyle = BorderStyle.FixedSingle;
		_vehicleOptionsPanel.CausesValidation = false;
		_vehicleOptionsPanel.Controls.Add(_hitRun);
		_vehicleOptionsPanel.Controls.Add(_witness);
		_vehicleOptionsPanel.Controls.Add(_involved);
		_vehicleOptionsPanel.Controls.Add(_underline);
		_vehicleOptionsPanel.Controls.Add(_ghostButton);
		_vehicleOptionsPanel.Controls.Add(_ghosted);
		_vehicleOptionsPanel.Controls.Add(_number);
		_vehicleOptionsPanel.Controls.Add(numberLabel);
		_vehicleOptionsPanel.Dock = DockStyle.Fill;
		_vehicleOptionsPanel.ForeColor = Color.Black;
		_vehicleOptionsPanel.HeaderText = "Vehicle Options";
		_vehicleOptionsPanel.Location = new Point(0, 0);
		_vehicleOptionsPanel.Name = "_vehicleOptionsPanel";
		_vehicleOptionsPanel.Size = new Size(245, 148);
		_vehicleOptionsPanel.TabIndex = 0;
		#endregion

		#region _hitRun

		_hitRun.AutoSize = true;
		_hitRun.BackColor = Color.Transparent;
		_hitRun.CausesValidation = false;
		_hitRun.Location = new Point(156, 60);
		_hitRun.Name = "_hitRun";
		_hitRun.Size = new Size(78, 19);
		_hitRun.TabIndex = 5;
		_hitRun.Text = "Hit && Run";
		_hitRun.UseVisualStyleBackColor = false;
		_hitRun.CheckedChanged += new EventHandler(UiChanged);
		#endregion

		#region _witness

		_witness.AutoSize = true;
		_witness.BackColor = Color.Transparent;
		_witness.CausesValidation = false;
		_witness.Location = new Point(84, 60);
		_witness.Name = "_witness";
		_witness.Size = new Size(66, 19);
		_witness.TabIndex = 4;
		_witness.Text = "Witness";
		_witness.UseVisualStyleBackColor = false;
		_witness.CheckedChanged += new EventHandler(UiChanged);
		#endregion

		#region _involved

		_involved.AutoSize = true;
		_involved.BackColor = Color.Transparent;
		_involved.CausesValidation = false;
		_involved.Checked = true;
		_involved.Location = new Point(8, 60);
		_involved.Name = "_involved";
		_involved.Size = new Size(70, 19);
		_involved.TabIndex = 3;
		_involved.TabStop = true;
		_involved.Text = "Involved";
		_involved.UseVisualStyleBackColor = false;
		_involved.CheckedChanged += new EventHandler(UiChanged);
		#endregion

		#region _underline

		_underline.AutoSize = true;
		_underline.BackColor = Color.Transparent;
		_underline.CausesValidation = false;
		_underline.Location = new Point(156, 33);
		_underline.Name = "_underline";
		_underline.Size = new Size(77, 19);
		_underline.TabIndex = 2;
		_underline.Text = "Underline";
		_underline.UseVisualStyleBackColor = false;
		_underline.CheckedChanged += new EventHandler(UiChanged);
		#endregion

		#region _ghosted
		
		_ghosted.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		_ghosted.BackColor = Color.Transparent;
		_ghosted.CausesValidation = false;
		_ghosted.Location = new Point(8, 93);
		_ghosted.Name = "_ghosted";
		_ghosted.Size = new Size(119, 20);
		_ghosted.TabIndex = 6;
		_ghosted.Text = "Draw Ghosted";
		_ghosted.UseVisualStyleBackColor = false;
		_ghosted.CheckedChanged += new EventHandler(UiChanged);
		#endregion

		#region _number

		_number.BackColor = Color.White;
		_number.CausesValidation = false;
		_number.DropDownStyle = ComboBoxStyle.DropDownList;
		_number.ForeColor = Color.Black;
		_number.Location = new Point(72, 29);
		_number.Name = "_number";
		_number.Size = new Size(78, 23);
		_number.TabIndex = 1;
		_number.SelectedIndexChanged += new EventHandler(UiChanged);
		#endregion

		#region VehicleOptionsPanel

		AutoScaleDimensions = new SizeF(7F, 15F);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(_vehicleOptionsPanel);
		Name = "VehicleOptionsPanel";
		Size = new Size(245, 148);
		_vehicleOptionsPanel.ResumeLayout(false);
		_vehicleOptionsPanel.PerformLayout();
		ResumeLayout(false);
		#endregion
	} // InitializeComponent()
	#endregion
	#endregion

	#region GroupPanel _vehicleOptionsPanel
	private GroupPanel _vehicleOptionsPanel = null!;
	#endregion

	#region RadioButton _hitRun
	private RadioButton _hitRun = null!;
	#endregion

	#region RadioButton _witness
	private RadioButton _witness = null!;
	#endregion

	#region RadioButton _involved
	private RadioButton _involved = null!;
	#endregion

	#region CheckBox _underline
	private CheckBox _underline = null!;
	#endregion

	#region CheckBox _ghosted
	private CheckBox _ghosted = null!;
	#endregion

	#region ComboBox _number
	private ComboBox _number = null!;
	#endregion

	#region Button _ghostButton
	private Button _ghostButton = null!;
	#endregion
} // VehicleOptionsPanel
