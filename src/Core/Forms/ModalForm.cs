/*
 * Base dialog with OK and Cancel buttons pinned to the bottom-right corner, plus keyboard
 * shortcuts for them. The buttons set DialogResult, which ends a modal dialog; for a non-modal
 * form, Close is called after it. Layout is recomputed on every resize and whenever a button's
 * visibility flag changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace Core.Forms
{
  [SupportedOSPlatform("windows7.0")]
  public class ModalForm : BaseForm
  {
    private bool _showCancelButton = true;
    private bool _showOkButton     = true;

    protected ModalForm() : base()
    {
      // KeyPreview lets OnKeyDown see Escape and Enter before the focused control does.
      base.KeyPreview   = true;
      MaximizeBox       = MinimizeBox  = false;
      ShowIcon          = ShowInTaskbar = false;
      StartPosition     = FormStartPosition.CenterParent;

      // Tab indexes near Int32.MaxValue place OK and then Cancel after any controls a subclass
      // adds.
      OkButton          = new Button { Size = new(104, 28), TabIndex = Int32.MaxValue - 2, Text = "OK" };
      CancelButton      = new Button { Size = OkButton.Size, TabIndex = Int32.MaxValue - 1, Text = "Cancel" };
      if (!DesignMode)
      {
        OkButton.Click     += (object sender, EventArgs args) => { DialogResult = DialogResult.OK;     if (!Modal) { Close(); } };
        CancelButton.Click += (object sender, EventArgs args) => { DialogResult = DialogResult.Cancel; if (!Modal) { Close(); } };
      }
      Controls.Add(OkButton);
      Controls.Add(CancelButton);
    }

    [DefaultValue(true)]
    public bool EscapeClosesForm { get; set; } = true;

    protected Button CancelButton { get; }

    /// <summary>
    /// Exposed read-only so the designer cannot turn off the key preview that OnKeyDown relies on.
    /// </summary>
    [Browsable(false), DefaultValue(true), ReadOnly(true)]
    public new bool KeyPreview => base.KeyPreview;

    /// <summary>
    /// These re-declarations only add designer defaults that match the values the constructor sets.
    /// </summary>
    [DefaultValue(false)]
    public new bool MaximizeBox
    {
      get => base.MaximizeBox;
      set => base.MaximizeBox = value;
    }

    [DefaultValue(false)]
    public new bool MinimizeBox
    {
      get => base.MinimizeBox;
      set => base.MinimizeBox = value;
    }

    protected Button OkButton { get; }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Escape: if (EscapeClosesForm) { DialogResult = DialogResult.Cancel; } break;
        // Enter cancels when Cancel has focus and is ignored in a multiline text box, so it can
        // insert a line break; otherwise it accepts the dialog.
        case Keys.Enter:
          if (ActiveControl == CancelButton)
          {
            DialogResult = DialogResult.Cancel;
          }
          else if (ActiveControl is not TextBoxBase textBox || !textBox.Multiline)
          {
            DialogResult = DialogResult.OK;
          }
          break;
      }
      base.OnKeyDown(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      RecalcLayout();
      base.OnSizeChanged(e);
    }

    /// <summary>
    /// Cancel sits 12 pixels from the right and bottom edges, and OK sits 12 pixels to its left, or
    /// in Cancel's spot when Cancel is hidden. For a 624 by 139 client area and 104 by 28 buttons,
    /// Cancel lands at (508, 99) and OK at (392, 99).
    /// </summary>
    private void RecalcLayout()
    {
      // position the cancel button
      Int32 buttonLeft = base.ClientRectangle.Width      - CancelButton.Width  - (6 * 2);
      Int32 buttonTop  = base.ClientRectangle.Height     - CancelButton.Height - (6 * 2);
      CancelButton.Location = new Point(buttonLeft, buttonTop);
      CancelButton.Visible  = ShowCancelButton;

      // if the cancel button's on the screen, move left of it with a 12 pixel gap
      if (ShowCancelButton)
      {
        buttonLeft -= CancelButton.Width + (6 * 2);
      }

      OkButton.Location = new Point(buttonLeft, buttonTop);
      OkButton.Visible  = ShowOkButton;
    }

    [DefaultValue(true)]
    public bool ShowCancelButton
    {
      get => _showCancelButton;
      set
      {
        // Layout is redone only when SetValue reports a change.
        if (Utility.SetValue(ref _showCancelButton, value))
        {
          RecalcLayout();
        }
      }
    }

    [DefaultValue(false)]
    public new Boolean ShowIcon
    {
      get => base.ShowIcon;
      set => base.ShowIcon = value;
    }

    [DefaultValue(false)]
    public new Boolean ShowInTaskbar
    {
      get => base.ShowInTaskbar;
      set => base.ShowInTaskbar = value;
    }

    [DefaultValue(true)]
    public bool ShowOkButton
    {
      get => _showOkButton;
      set
      {
        if (Utility.SetValue(ref _showOkButton, value))
        {
          RecalcLayout();
        }
      }
    }

    [DefaultValue(FormStartPosition.CenterParent)]
    public new FormStartPosition StartPosition
    {
      get => base.StartPosition;
      set => base.StartPosition = value;
    }
  }
}
