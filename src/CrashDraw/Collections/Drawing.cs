/*
 * Holds a drawing's objects and its current selection, loads and saves them as a DrawingModel
 * through Serializer, and renders them onto a copy of the configured canvas image. Render draws
 * the canvas, then every object in list order, highlighting selected ones unless highlights are
 * suspended. CopyToClipboard and Export suspend highlights while rendering, so the output carries
 * no selection marks. Duplicate and Paste add their new objects to Objects and then make them the
 * selection. Save writes only objects whose ShouldSerialize returns true.
 */
using Core;
using Core.Extensions;
using Core.IO;
using CrashDraw.DrawingObjects;
using CrashDraw.Models;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.Json;

namespace CrashDraw.Collections
{
  public class Drawing
  {
    public uint FileVersion { get; set; } = 1;

    public DrawingObjectList Objects { get; } = new();

    public SelectedDrawingObjectList Selected { get; }

    public bool SuspendSelectedHighlights
    {
      get => !_suspendSelectedHighlights.IsZero;
      set => _suspendSelectedHighlights.Change(value);
    }

    private readonly Core.Patterns.BalancedCount _suspendSelectedHighlights = new();

    /// <summary>
    /// The reset sits in finally, so highlights come back even when the callback throws.
    /// </summary>
    public void SuspendSelectedHighlightsWhile(Action callback)
    {
      SuspendSelectedHighlights = true;
      try { callback.Invoke(); }
      finally { SuspendSelectedHighlights = false; }
    }

    public Drawing()
    {
      // Selected is built here rather than in an initializer because it needs a reference to this
      // drawing.
      Selected = new SelectedDrawingObjectList(this);
    }

    public Drawing(string fileName) : this()
    {
      DrawingModel drawing = Serializer.FromFile<DrawingModel>(fileName);
      if (drawing.DrawingObjects is not null)
      {
        foreach (DrawingObjectModel o in drawing.DrawingObjects)
          Objects.Add(DrawingObject.Create(o));
      }
      Objects.SortByRenderOrder = true;
      FileName = fileName;
    }

    public void CopyToClipboard()
    {
      SuspendSelectedHighlightsWhile(() =>
      {
        using var bitmap = Render(null);
        ClipboardManager.Copy(bitmap);
      });
    }

    /// <summary>
    /// Each selected object is copied one width to the right or one height down. The copy is
    /// refused if it would pass the canvas edge: an object at X=300 with width 100 on a 450-wide
    /// canvas gives 300+200=500&gt;450, so it fails. Once success turns false it stays false, so no
    /// later objects are copied.
    /// </summary>
    private bool Duplicate(bool right)
    {
      bool success = true;
      var add = new DrawingObjectList();
      Size maxSize = Program.Configuration.CanvasImage.Size;

      Selected.EnumAll((o) =>
      {
        Size size = o.Size;
        if (right)
        {
          if (o.Location.X + (size.Width * 2) > maxSize.Width)
            success = false;
        }
        else
        {
          if (o.Location.Y + (size.Height * 2) > maxSize.Height)
            success = false;
        }
        if (success)
        {
          var other = o.Duplicate();
          other.Location = other.Location.Offset(right ? size.Width : 0, right ? 0 : size.Height);
          add.Add(other);
        }
        return success;
      });

      // Copies made before a failure are still added and selected, even though the method returns
      // false.
      if (add.Count > 0)
      {
        Objects.Add(add);
        Selected.Replace(add);
      }
      return success;
    }

    public bool DuplicateDown() => Duplicate(false);

    public bool DuplicateRight() => Duplicate(true);

    public void Export(string fileName)
    {
      SuspendSelectedHighlightsWhile(() =>
      {
        using var bitmap = Render(null);
        using var stream = new FileStream(fileName, FileMode.Create);

        ImageFormat imageFormat = ImageExtension.GetFormat(fileName, ImageFormat.Png);
        bitmap.SaveEx(stream, imageFormat, 99);
      });
    }

    public string? FileName { get; private set; }

    /// <summary>
    /// Sources are tried in order: the application's own clipboard data, then an image, then text.
    /// Only the first one present is used.
    /// </summary>
    public bool Paste()
    {
      object? appData = ClipboardManager.AppData;
      DrawingObject? single = null;
      DrawingObjectList? multiple = null;

      if (appData is not null)
      {
        if (appData is DrawingObject o)
          single = o.Duplicate();
        else if (appData is DrawingObjectList l)
          multiple = new DrawingObjectList(l);
      }
      else if (ClipboardManager.HasImage)
      {
        using var image = ClipboardManager.GetImage();
        single = ImportedDrawingObject.Create(image);
      }
      else if (ClipboardManager.HasText)
      {
        single = TextArea.Create(ClipboardManager.GetText()!);
      }

      if (multiple is not null)
      {
        Objects.Add(multiple);
        Selected.Replace(multiple);
      }
      else if (single is not null)
      {
        // A single pasted object is centred, while a pasted list keeps its stored locations.
        single.Center();
        Objects.Add(single);
        Selected.RemoveOthers(single);
      }
      return single is not null || multiple is not null;
    }

    public Bitmap Render(DrawingObjectList? skip = null)
    {
      Image canvasImage = Program.Configuration.CanvasImage;
      // Copying the canvas gives the result the canvas's size. Clearing to white before drawing
      // the canvas makes any transparent canvas areas show as white.
      Bitmap result = canvasImage.Copy();

      using (Graphics g = Graphics.FromImage(result))
      {
        g.Clear(Color.White);
        Render(g, skip);
      }
      return result;
    }

    public void Render(Graphics g, DrawingObjectList? skip = null)
    {
      Image canvasImage = Program.Configuration.CanvasImage;
      g.DrawImageUnscaled(canvasImage, 0, 0);

      Objects.EnumAll((o) =>
      {
        // A null skip list draws every object. A non-null list leaves out its members.
        if (skip?.Contains(o) != true)
        {
          bool highlight = !SuspendSelectedHighlights && Selected.Contains(o);
          o.UseImage((image) => g.DrawImageUnscaled(image, o.Location.ToPoint()), highlight);
        }
        return true;
      });

      // The width-1 and height-1 keep the border's lines inside the image.
      if (Program.Configuration.CanvasBorder)
        g.DrawRectangle(Pens.Black, new Rectangle(0, 0, canvasImage.Width - 1, canvasImage.Height - 1));
    }

    public void Save(string? fileName = null)
    {
      var objects = new List<DrawingObjectModel>();
      Objects.EnumAll((o) =>
      {
        if (o.ShouldSerialize())
          objects.Add(o.ToModel());
        return true;
      });

      var drawing = new DrawingModel() { DrawingObjects = objects.ToArray() };
      // With no argument this saves to the current FileName. That name is only set by loading from
      // a file or by an earlier save with a name.
      Serializer.ToFile(drawing, fileName ?? FileName!);
      FileName = fileName ?? FileName;
    }

    public void SelectAll(bool includeRoads = true)
    {
      Selected.SuspendChangeWhile(() =>
      {
        Selected.Clear();
        Objects.EnumAll((o) =>
        {
          bool shouldAdd = true;
          if (!includeRoads) {
            if (o is Road) 
              shouldAdd = false;
          }
          if (shouldAdd)
            Selected.Add(o);
          return true;
        });
      });
    }

    public void SelectAll(string folder)
    {
      Selected.SuspendChangeWhile(() =>
      {
        Selected.Clear();
        Objects.EnumAll((o) =>
        {
          // An object is selected when the image library places its name in the given folder.
          if (Program.ImageLibrary.FindFolder(o.Name) == folder)
            Selected.Add(o);
          return true;
        });
      });
    }

    /// <summary>
    /// This adds to the existing selection without clearing it, and only takes objects whose whole
    /// area lies inside r. It returns whether any object was added.
    /// </summary>
    public bool SelectArea(Rectangle r, bool includeRoads = true)
    {
      bool some = false;
      Selected.SuspendChangeWhile(() =>
      {
        Objects.EnumAll((o) =>
        {
          if (!includeRoads) {
            if (o is Road) 
              return true;
          }
          if (r.Contains(o.Area))
          {
            Selected.Add(o);
            some = true;
          }
          return true;
        });
      });
      return some;
    }
  }
}
