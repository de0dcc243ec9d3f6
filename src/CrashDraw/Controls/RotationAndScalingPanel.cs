/*
 * Two track bars rotate (0 to 359) and scale (25 to 200) either the selected objects of the active
 * drawing, when the attached control is a Canvas, or otherwise the single Object. Setting Control
 * or Object calls HookEvents, which attaches or detaches the shared key, mouse and value handlers
 * on both bars and records the result in HookedEvents so handlers are not added twice. While one
 * bar is dragged or moved with Left or Right, the other bar and its button are disabled and the
 * drawing's selection highlights are suspended.
 */
namespace CrashDraw.Controls
{
  using System.ComponentModel;
  using Collections;
  using Core;
  using DrawingObjects;
  using Domain;

  public partial class RotationAndScalingPanel : UserControl
  {
    private Control _control;

    [Browsable(false), ReadOnly(true)]
    public Control Control
    {
      get
      {
        return _control;
      }
      set
      {
        _control = value;
        HookEvents();
      }
    }

    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams result = base.CreateParams;
        // Asks Windows to paint the panel and its children composited, which reduces flicker while
        // the bars move.
        result.ExStyle |= KnownInteropValues.WS_EX_COMPOSITED;
        return result;
      }
    }

    private void DegreeLabelClicked(object sender, EventArgs e)
    {
      if (_rotation.Enabled)
      {
        // The Tag holds the angle as text, e.g. "315" becomes 315; setting Value raises
        // ValueChanged, which applies the rotation when handlers are hooked.
        _rotation.Value = Convert.ToInt32(((Label)sender).Tag);
      }
    }

    private void HookEvents(bool forceUnhook = false)
    {
      #region Local methods

      // Any sender other than the rotation bar is taken to be the scale bar, so this toggles
      // whichever pair is not being adjusted.
      void EnableOther(object sender, bool enable)
      {
        if (sender == _rotation)
        {
          _scale.Enabled = _scaleButton.Enabled = enable;
        }
        else
        {
          _rotation.Enabled = _rotationButton.Enabled = enable;
        }
      }

      Drawing? GetDrawing()
      {
        // Only a Canvas routes changes to the active drawing; a null result makes ValueChanged
        // fall back to Object.
        if (Control is not Canvas)
        {
          return null;
        }
        return Program.ActiveDrawing;
      }

      void KeyUpDown(object sender, KeyEventArgs args, bool keyDown)
      {
        Drawing? drawing = GetDrawing();
        if (drawing != null)
        {
          bool keyConsumed = false;
          // Only Left and Right count as adjustments; any other key leaves highlights and enabling
          // untouched.
          switch (args.KeyData)
          {
            case Keys.Left:
            case Keys.Right:
              keyConsumed = true;
              break;
          }
          if (keyConsumed)
          {
            // A held key repeats KeyDown but sends one KeyUp, so only its first KeyDown suspends.
            if (keyDown)
            {
              if (!_keyHeld)
              {
                EnableOther(sender, false);
                drawing.SuspendSelectedHighlights = _keyHeld = true;
              }
            }
            else if (_keyHeld)
            {
              EnableOther(sender, true);
              drawing.SuspendSelectedHighlights = _keyHeld = false;
            }
            Control.Refresh();
          }
        }
      }

      void KeyDown(object sender, KeyEventArgs args)
      {
        KeyUpDown(sender, args, keyDown: true);
      }

      void KeyUp(object sender, KeyEventArgs args)
      {
        KeyUpDown(sender, args, keyDown: false);
      }

      void MouseUpDown(object sender, MouseEventArgs args, bool mouseDown)
      {
        if (args.Button == MouseButtons.Left)
        {
          Drawing? drawing = GetDrawing();
          if (drawing != null)
          {
            if (mouseDown)
            {
              EnableOther(sender, false);
            }
            // Highlights stay suspended from press to release; on release the other bar is
            // re-enabled and the control repainted.
            drawing.SuspendSelectedHighlights = mouseDown;
            if (!drawing.SuspendSelectedHighlights)
            {
              EnableOther(sender, true);
              Control.Refresh();
            }
          }
        }
      }

      void MouseDown(object sender, MouseEventArgs args)
      {
        MouseUpDown(sender, args, mouseDown: true);
      }

      void MouseUp(object sender, MouseEventArgs args)
      {
        MouseUpDown(sender, args, mouseDown: false);
      }

      void ValueChanged(object sender, EventArgs args)
      {
        UpdateFormattedButton((TrackBar)sender);
        Drawing? drawing = GetDrawing();
        if (drawing != null)
        {
          if (sender == _rotation)
          {
            // The casts fit the ranges set in the constructor: 359 fits a ushort and 200 fits a
            // byte.
            drawing.Selected.RotateInPlace(new Rotation((ushort)_rotation.Value));
          }
          else
          {
            drawing.Selected.ScaleInPlace(new ImageScale((byte)_scale.Value));
          }
          // The drawing path returns here, so only the Object path reaches the Refresh below.
          return;
        }
        else if (Object != null)
        {
          if (sender == _rotation)
          {
            Object.Rotation = new Rotation((ushort)_rotation.Value);
          }
          else
          {
            Object.Scale = new ImageScale((byte)_scale.Value);
          }
        }
        Control?.Refresh();
      }

      #endregion

      // Handlers are wanted whenever there is something to update, unless the caller forces them
      // off.
      bool wantHook = (Control != null) || (Object != null);
      if (forceUnhook)
      {
        wantHook = false;
      }
      // Setting Control twice hooks on the first call only; on the second, wantHook already equals
      // HookedEvents. Removal with -= works because delegates made from the same local function on
      // the same instance compare equal.
      if (wantHook != HookedEvents)
      {
        if (wantHook)
        {
          _rotation.KeyDown += KeyDown;
          _rotation.KeyUp += KeyUp;
          _rotation.MouseDown += MouseDown;
          _rotation.MouseUp += MouseUp;
          _rotation.ValueChanged += ValueChanged;
          _scale.KeyDown += KeyDown;
          _scale.KeyUp += KeyUp;
          _scale.MouseDown += MouseDown;
          _scale.MouseUp += MouseUp;
          _scale.ValueChanged += ValueChanged;
        }
        else
        {
          _rotation.KeyDown -= KeyDown;
          _rotation.KeyUp -= KeyUp;
          _rotation.MouseDown -= MouseDown;
          _rotation.MouseUp -= MouseUp;
          _rotation.ValueChanged -= ValueChanged;
          _scale.KeyDown -= KeyDown;
          _scale.KeyUp -= KeyUp;
          _scale.MouseDown -= MouseDown;
          _scale.MouseUp -= MouseUp;
          _scale.ValueChanged -= ValueChanged;
        }
        HookedEvents = wantHook;
      }
    }

    /// <summary>
    /// Shared by both bars; true from the first Left or Right KeyDown until its KeyUp.
    /// </summary>
    private bool _keyHeld;

    private bool HookedEvents
    {
      get;
      set;
    }

    private DrawingObject? _object;

    [Browsable(false), ReadOnly(true)]
    public DrawingObject? Object
    {
      get
      {
        return _object;
      }
      set
      {
        _object = value;
        // Unhooking first keeps the Value assignments below from raising ValueChanged and writing
        // the same values back into the object.
        HookEvents(forceUnhook: true);
        _rotation.Value = _object?.Rotation.Value ?? 0;
        // A null object shows rotation 0 and the configured drawing scale.
        _scale.Value = _object?.Scale.Value ?? Program.Configuration.DrawingScale.Value;
        UpdateFormattedButton(_rotation);
        UpdateFormattedButton(_scale);
        HookEvents();
      }
    }

    private void UpdateFormattedButton(TrackBar sender)
    {
      Control button = sender == _rotation ? _rotationButton : _scaleButton;
      // The Tag keeps the format string, so "Scale ({0}%)" with value 150 becomes "Scale (150%)"
      // and the format survives later updates.
      button.Text = string.Format((string)button.Tag!, sender.Value);
    }

    #region Constructor

    public RotationAndScalingPanel()
    {
      InitializeComponent();
      // Ranges and reset handlers are set only at run time; in the designer the bars keep their
      // default limits.
      if (Constants.IsRunMode)
      {
        _rotation.Minimum = 0;
        _rotation.Maximum = 359;
        _scale.Minimum = 25;
        _scale.Maximum = 200;
        UpdateFormattedButton(_rotation);
        UpdateFormattedButton(_scale);
        _rotationButton.Click += (object sender, EventArgs args) => {
          // Resetting raises ValueChanged, so the reset reaches the drawing or object when
          // handlers are hooked.
          _rotation.Value = 0;
        };
        _scaleButton.Click += (object sender, EventArgs args) => {
          _scale.Value = Program.Configuration.DrawingScale.Value;
        };
      }
    }

    #endregion
  }
}
