/*
 * Holds the selected subset of a Drawing's objects and applies editing actions to it: z-order
 * moves, clipboard copy and cut, drag images, moves, rotation and scaling. The constructor hooks
 * the parent list's Changed event, so the selection drops objects the drawing no longer holds.
 * Most actions change objects in place and then raise the parent's Changed once.
 */
using CrashDraw.Domain;
using CrashDraw.DrawingObjects;
using Core;
using Core.Drawing;
using Core.Extensions;
using Core.Patterns;
using System.Drawing;

namespace CrashDraw.Collections
{
    public class SelectedDrawingObjectList : DrawingObjectList
    {
        public SelectedDrawingObjectList(Drawing parent)
        {
            Parent = parent;
            Parent.Objects.Changed += (sender) =>
            {
                var parentList = (DrawingObjectList)sender;
                if (!parentList.HasData)
                {
                    Clear();
                }
                else
                {
                    // Removals are collected first and applied after EnumAll, so the selection
                    // isn't altered while it is being enumerated.
                    var toDelete = new DrawingObjectList();
                    EnumAll((o) =>
                    {
                        if (parentList.NotContains(o))
                        {
                            toDelete.Add(o);
                        }
                        return true;
                    });
                    Remove(toDelete);
                }
            };
        }


        public bool ChangeZOrder(bool sendToBack = true)
        {
            bool result = false;
            Parent.Objects.SuspendChangeWhile(() =>
            {
                var oldSortByRenderOrder = Parent.Objects.SortByRenderOrder;
                var parentList = Parent.Objects;
                // Render-order sorting is switched off so the chosen insert index holds, and the
                // earlier setting is restored afterwards.
                parentList.SortByRenderOrder = false;
                EnumAll(
                    (o) =>
                    {
                        if(parentList.Remove(o))
                        {
                            // After Remove, Count is the end index. When sending to back, each
                            // object goes to 0 in turn, so with A then B selected, B ends up
                            // first.
                            if(parentList.Insert(o, sendToBack ? 0u : parentList.Count))
                            {
                                result = true;
                            }
                        }
                        return true;
                    });
                parentList.SortByRenderOrder = oldSortByRenderOrder;
            });
            return result;
        }

        public void CopyToClipboard()
        {
            ClipboardManager.ChangedEvent.SuspendChangeWhile(() =>
            {
                // A single object is duplicated and copies its own image. Several objects are
                // flattened into one composite bitmap, and a copy of the list is stored as
                // AppData.
                if (Count == 1)
                {
                    var drawingObject = GetFirstObject().Duplicate();
                    drawingObject.CopyImageToClipboard();
                    ClipboardManager.AppData = drawingObject;
                }
                else
                {
                    using (var image = CreateDragDropImage(out _))
                    {
                        ClipboardManager.Copy(image);
                        ClipboardManager.AppData = new DrawingObjectList(this);
                    }
                }
            });
        }

        public Bitmap CreateDragDropImage(out Rectangle bounds)
        {
            var selectedBounds = Bounds;
            bounds = selectedBounds;
            // The bitmap is sized to the selection's Bounds, and the caller owns it. Each object
            // is drawn relative to the bounds' corner: with bounds at (100,50), an object at
            // (120,70) lands at (20,20).
            var bitmap = new Bitmap(bounds.Width, bounds.Height);

            using (var g = Graphics.FromImage(bitmap))
            {
                EnumAll(o =>
                {
                    o.UseImage((image) =>
                    {
                        g.DrawImageUnscaled(image, o.Location.X - selectedBounds.Location.X, o.Location.Y - selectedBounds.Location.Y);
                    });
                    return true;
                });
                return bitmap;
            }
        }

        public void CutToClipboard()
        {
            CopyToClipboard();
            // If the parent list raises Changed, the constructor's handler drops these objects
            // from the selection.
            Parent.Objects.Remove(this);
        }

        public void Offset(Location offset)
        {
            // Nothing happens for an empty offset or an empty selection. Otherwise Changed is
            // raised once for the whole move.
            if (offset.HasData && HasData)
            {
                EnumAll(o =>
                {
                    o.Location = o.Location.Offset(offset);
                    return true;
                });
                Parent.Objects.FireChanged();
            }
        }

        private Drawing Parent { get; }

        public bool Replace(DrawingObjectList newSelected)
        {
            var result = false;
            SuspendChangeWhile(() =>
            {
                // Clear and Add run with notifications suspended, and the result is Add's.
                Clear();
                result = Add(newSelected);
            });
            return result;
        }

        public void RotateInPlace(Rotation newRotation)
        {
            RotateOrScaleInPlace(newRotation: newRotation);
        }
        private void RotateOrScaleInPlace(Rotation newRotation = null, ImageScale newScale = null)
        {
            if (HasData)
            {
                EnumAll((o) =>
                {
                    // Objects already at the target are skipped, and a non-null rotation takes
                    // precedence over scale.
                    if (((newRotation != null && o.Rotation != newRotation) ||
                        (newScale != null && o.Scale != newScale)))
                    {
                        var oldRect = new Rectangle(o.Location.ToPoint(), o.Size);
                        if(newRotation != null)
                        {
                            o.Rotation = newRotation;
                        }
                        else
                        {
                            o.Scale = newScale;
                        }
                        var newSize = o.Size;
                        // The object is recentred on its old centre. A 40x20 box at (10,10) has
                        // centre (30,20), so once it becomes 20x40 it moves to (20,0).
                        o.Location =
                            new Location(
                                oldRect.CenterX() - newSize.HalfWidth(),
                                oldRect.CenterY() - newSize.HalfHeight());
                        o.AdjustLocation();
                    }
                    return true;
                });
                // Raised once, even when no object needed changing.
                Parent.Objects.FireChanged();
            }
        }

        public void ScaleInPlace(ImageScale newScale)
        {
            RotateOrScaleInPlace(newScale: newScale);
        }
    }
}
