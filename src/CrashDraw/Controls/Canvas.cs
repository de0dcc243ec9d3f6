/*
 * Canvas turns mouse and keyboard input into selection changes, context menus and drag operations
 * on Program.ActiveDrawing, and redraws that drawing. At most one drag operation is held in
 * DragDropOp. Assigning it cancels and disposes the previous one, and each operation's Disposing
 * handler then either applies a rubberband area selection, moves the selected objects by the drag
 * offset, or repaints. Refresh subscriptions on the drawing's object and selection lists move with
 * the active drawing. After the active drawing switches, MouseReady stays false for 500 ms so
 * mouse events in that window are ignored.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Core.Drawing;
using Core.DragDrop;
using CrashDraw.Collections;
using CrashDraw.DrawingObjects;

namespace CrashDraw.Controls
{
  // Workaround for visual designer issue with base class UserControl
  public class Canvas : CanvasBase
  {
    public Canvas() {
      // Outside run mode no events are wired, so the designer gets a plain control.
      if (Constants.IsRunMode) {
        this.Size = Program.Configuration.CanvasImage.Size;
        Program.Configuration.Changed += sender => {
          // A size change repaints through the ResizeRedraw style set in CanvasBase, so an
          // explicit Refresh is only needed when the size stayed the same.
          if (this.Size != Program.Configuration.CanvasImage.Size) {
            this.Size = Program.Configuration.CanvasImage.Size;
          }
          else {
            this.Refresh();
          }
        };

        Program.ActiveDrawingChanged += delegate(Collections.Drawing previous) {
          this.MouseReady = false;
          this.DragDropOp = null;
          // Previous is null on the first switch. Unsubscribing keeps edits to a drawing no longer
          // shown from repainting this canvas.
          if (previous != null) {
            previous.Objects.Changed -= this.DrawingObjectsChanged;
            previous.Selected.Changed -= this.DrawingObjectsChanged;
          }
          Program.ActiveDrawing.Objects.Changed += this.DrawingObjectsChanged;
          Program.ActiveDrawing.Selected.Changed += this.DrawingObjectsChanged;
          // don't generate mouse actions based on active drawing change
          // could include shortcut keys that would add additional drawing objects
          this.Refresh();
          // One-shot timer that disposes itself on its first tick and reopens mouse input 500 ms
          // after the switch.
          var t = new Timer { Interval = 500 };
          t.Tick += delegate {
            this.MouseReady = true;
            t.Dispose();
          };
          t.Start();
        };
      }
    }

    private bool MouseReady { get; set; } = true;

    public ContextMenuStrip AddContextMenu { get; set; }

    private OperationBase _dragDropOp;
    /// <summary>
    /// The old operation is cancelled and disposed before the new value is stored. Its Disposing
    /// handler clears the field first and the assignment then sets it, so the new operation is
    /// kept. Because Cancel is set, a replaced operation only repaints and never applies its
    /// selection or offset.
    /// </summary>
    private OperationBase DragDropOp {
      get => this._dragDropOp;
      set {
        if (this._dragDropOp != null) {
          this._dragDropOp.Cancel = true;
          this._dragDropOp.Dispose();
        }
        if ((this._dragDropOp = value) != null) {
          this._dragDropOp.Disposing += delegate(Core.Patterns.DisposableObject sender) {
            this._dragDropOp = null;
            OperationBase dragDropOp = (OperationBase)sender;
            Rubberband rb = dragDropOp as Rubberband;
            if (rb != null) {
              // Shift extends the area selection. When the band was cancelled or SelectArea
              // returns false, a refresh erases the band.
              if (dragDropOp.Cancel || !Program.ActiveDrawing.SelectArea(rb.LastRectangle, Control.ModifierKeys.HasFlag(Keys.Shift))) {
                this.Refresh();
              }
            }
            else {
              Location offset = null;
              // An offset is applied only for a finished drag that actually moved. Otherwise a
              // refresh removes the drag image.
              if (!dragDropOp.Cancel && dragDropOp.Offset.HasData) {
                offset = dragDropOp.Offset;
              }
              if (offset != null) {
                Program.ActiveDrawing.Selected.Offset(offset);
              }
              else {
                this.Refresh();
              }
            }
          };
        }
      }
    }

    public ContextMenuStrip EditContextMenu { get; set; }

    private void DrawingObjectsChanged(Core.Patterns.ChangedEventBase c) {
      this.Refresh();
    }

    /// <summary>
    /// Returns the first item whose text matches exactly, or null. Callers dereference the result
    /// directly, so the menus must contain "Paste" and "Edit" items.
    /// </summary>
    private static ToolStripItem GetContextMenuItem(ContextMenuStrip menu, string text) {
      ToolStripItem mi = null;
      foreach (ToolStripItem i in menu.Items) {
        if (i.Text == text) {
          mi = i;
          break;
        }
      }
      return mi;
    }

    protected override bool IsInputKey(Keys keyData) {
      // Arrow keys are claimed as input keys so they reach OnKeyDown instead of moving focus. In
      // design mode no key is claimed.
      return Constants.IsRunMode && (KeyboardDragDrop.IsArrowKey(keyData) || base.IsInputKey(keyData));
    }

    public override Size MaximumSize {
      get => Program.Configuration.CanvasImage.Size;
      set { }
    }
    public override Size MinimumSize {
      get => Program.Configuration.CanvasImage.Size;
      set { }
    }

    // Mono's Windows Forms does not hold a control to its minimum and maximum size, so the canvas
    // applies its fixed size itself.
    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
      // The requested width and height are replaced by the configured image size.
      base.SetBoundsCore(x, y, this.MinimumSize.Width, this.MinimumSize.Height, specified);
    }

    protected override void OnKeyDown(KeyEventArgs e) {
      // A keyboard drag starts only when no operation is running and something is selected.
      if (this.DragDropOp == null) {
        if (Program.ActiveDrawing.Selected.HasData && KeyboardDragDrop.IsArrowKey(e.KeyCode)) {
          var image = Program.ActiveDrawing.Selected.CreateDragDropImage(out Rectangle area);
          this.DragDropOp = new KeyboardDragDrop(this, area, image);
        }
      }
      base.OnKeyDown(e);
    }

    protected override void OnMouseClick(MouseEventArgs e) {
      base.OnMouseClick(e);
      if (!this.MouseReady || this.DragDropOp != null) {
        return;
      }
      SelectedDrawingObjectList selected = Program.ActiveDrawing.Selected;
      Location mouse = new Location(e.Location);
      DrawingObject o = Program.ActiveDrawing.Objects.Find(mouse);
      bool ctrlDown = Control.ModifierKeys.HasFlag(Keys.Control);
      if (e.Button == MouseButtons.Left) {
        // Ctrl takes precedence, so Ctrl+Shift counts as Ctrl only.
        bool shiftDown = !ctrlDown && Control.ModifierKeys.HasFlag(Keys.Shift);
        if (o != null) {
          if (ctrlDown) {
            selected.Add(o);
            return;
          }
          if (shiftDown) {
            selected.Remove(o);
            return;
          }
          // A plain click on an object that is not already the sole selection makes it the only
          // selected object. Clicking an object that is already the only one selected changes
          // nothing.
          if (!selected.ContainsOnly(o)) {
            selected.RemoveOthers(o);
            return;
          }
        }
        else if (!ctrlDown && !shiftDown) {
          selected.Clear();
          return;
        }
      }
      else if(e.Button == MouseButtons.Right) {
        if (this.AddContextMenu != null && o == null) {
          GetContextMenuItem(this.AddContextMenu, "Paste").Visible = ClipboardManager.HasData;
          // The click point is stored so that objects added from the menu go where the user
          // right-clicked.
          Program.ActiveDrawing.Objects.AddAtLocation = mouse;
          this.AddContextMenu.Show(this, e.Location);
        }
        else if (this.EditContextMenu != null && o != null) {
          // Ctrl+right-click adds to the selection. Otherwise the clicked object becomes the only
          // selection.
          if (ctrlDown) {
            selected.Add(o);
          }
          else {
            selected.RemoveOthers(o);
          }
          // skip if multiple selection
          // OK to add menu items in condition
          GetContextMenuItem(this.EditContextMenu, "Edit").Visible = selected.Count == 1;
          this.EditContextMenu.Show(this, e.Location);
        }
      }
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e) {
      base.OnMouseDoubleClick(e);
      // Assigning null cancels any drag the first click may have started, so no offset is applied
      // before the editor opens.
      var o = (this.MouseReady && e.Button == MouseButtons.Left) ? Program.ActiveDrawing.Objects.Find(new Location(e.Location)) : null;
      if (o != null) {
        this.DragDropOp = null;
        Program.ActiveDrawing.Selected.RemoveOthers(o);
        Program.MainForm.EditObject();
      }
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      // dragging handled by OnMouseMove
      if (this.MouseReady && e.Button == MouseButtons.Left && this.DragDropOp == null && Program.ActiveDrawing.Objects.Find(new Location(e.Location)) == null) {
        if (!Control.ModifierKeys.HasFlag(Keys.Control)) {
          Program.ActiveDrawing.Selected.Clear();
        }
        // single mouse click plus drag will start Rubberband
        this.DragDropOp = new Rubberband(this, new Location(e.Location), null);
      }
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      if (this.MouseReady && e.Button == MouseButtons.Left && this.DragDropOp == null) {
        var o = Program.ActiveDrawing.Objects.Find(new Location(e.Location));
        if (o != null) {
          bool isSelected = Program.ActiveDrawing.Selected.Contains(o);
          // On the first move over an unselected object without Ctrl, the object only becomes the
          // sole selection and isSelected stays false. A later move event then starts the drag.
          if (!isSelected) {
            if (Control.ModifierKeys.HasFlag(Keys.Control)) {
              Program.ActiveDrawing.Selected.Add(o);
              isSelected = true;
            }
            else {
              Program.ActiveDrawing.Selected.RemoveOthers(o);
            }
          }
          if (isSelected) {
            var drag = Program.ActiveDrawing.Selected.CreateDragDropImage(out Rectangle area);
            // The drag gets the pointer location, the selection's bounding area, its image, and a
            // rendering of the selected objects.
            this.DragDropOp = new MouseDragDrop(this, new Location(e.Location), area, drag, null, Program.ActiveDrawing.Render(Program.ActiveDrawing.Selected));
          }
        }
      }
    }

    protected override void Render(Graphics g) {
      // The selection is passed only while a drag is running.
      Program.ActiveDrawing.Render(g, this.DragDropOp != null ? Program.ActiveDrawing.Selected : null);
      var kdd = this.DragDropOp as KeyboardDragDrop;
      if (kdd != null) {
        // During a keyboard drag the moved image is drawn unscaled over the drawing at the
        // operation's current area.
        g.DrawImageUnscaled(kdd.Image, kdd.Area);
      }
    }
  }
}
