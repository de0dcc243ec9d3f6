/*
 * Main window of a drawing editor that creates, opens, saves and exports a drawing, and adds,
 * edits, arranges and copies its objects through the menu, the toolbar and two canvas context
 * menus. The designer code builds the controls, and InitializeMenus then attaches one callback to
 * each menu item and to its toolbar button and context-menu twin. The form acts on the shared
 * Program.ActiveDrawing. Each time that drawing is replaced, HookDrawingEvents subscribes to its
 * selection and object-change events. Those events drive SetUiStateForDrawing and
 * SetUiStateForSelection, which keep the dirty flag, the Save button and the enabled commands
 * current. PromptSaveFile guards every path that would discard a changed drawing.
 */
namespace CrashDraw.Forms;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core;
using Core.Drawing;
using Core.Extensions;
using Core.Forms;
using Core.Patterns;
using CrashDraw.Collections;
using CrashDraw.Controls;
using CrashDraw.DrawingObjects;
using CrashDraw.Properties;

/// <summary>
/// Form class which implements the main user interface functionality.
/// </summary>
/// <remarks>
/// When debugging in Visual Studio, set watch on "Program.Configuration" to make debugging easier.
/// </remarks>
public class MainForm : Core.Forms.MainForm
{
    #region Class (Static Functions - Private)

    /// <summary>
    /// Puts a new object at the canvas's pending right-click point. When no point is pending, the
    /// object is centred and its own location is used instead. Either way AddAtLocation is non-null
    /// when Add runs.
    /// </summary>
    private static void AddObject(DrawingObject o)
    {
        Location addAtLocation = Program.ActiveDrawing.Objects.AddAtLocation;

        if (addAtLocation == null)
        {
            o.Center();

            addAtLocation = o.Location;
        }

        Program.ActiveDrawing.Objects.AddAtLocation = addAtLocation;

        Program.ActiveDrawing.Objects.Add(o);
    }

    #endregion


    #region Instance Data Members (Private)

    /// <summary>
    /// Container for designer components, disposed in Dispose when it is non-null.
    /// </summary>
    private IContainer components;

    #endregion


    #region Instance Data Members (Private Controls)

    // Form

    private ToolStrip _toolStrip;
    private ToolStripButton _toolNew;
    private ToolStripButton _toolOpen;
    private ToolStripButton _toolSave;
    private ToolStripButton _toolSaveAs;
    private ToolStripButton _toolCut;
    private ToolStripButton _toolCopy;
    private ToolStripButton _toolPaste;
    private ToolStripButton _toolRemoveObject;
    private ToolStripButton _toolEditObject;
    /// <summary>
    /// Its Filter is copied to the save dialog in the constructor, so opening and saving accept the
    /// same file type.
    /// </summary>
    private OpenFileDialog _openFileDialog;
    private SaveFileDialog _saveFileDialog;
    private MenuStrip _menu;
    private ToolStripMenuItem _menuNew;
    private ToolStripMenuItem _menuOpen;
    private ToolStripMenuItem _menuSave;
    private ToolStripMenuItem _menuSaveAs;
    private ToolStripMenuItem _menuExit;
    private ToolStripMenuItem _menuCut;
    private ToolStripMenuItem _menuCopy;
    private ToolStripMenuItem _menuPaste;
    private ToolStripMenuItem _menuRemoveObject;
    private ToolStripMenuItem _menuAbout;
    private Canvas _canvas;
    private ToolStripButton _toolAddObject;
    private ToolStripMenuItem _menuCopyAll;
    ToolStripButton _toolCopyAll;
    ToolStripMenuItem _menuConfiguration;
    ToolStripButton _toolExport;
    ToolStripMenuItem _menuExport;
    SaveFileDialog _exportFileDialog;
    ToolStripMenuItem _menuEditObject;
    /// <summary>
    /// Bound to the canvas in the constructor and given the first selected object each time the
    /// selection changes.
    /// </summary>
    RotationAndScalingPanel _rotationAndScaling;
    /// <summary>
    /// Scrolling host for the canvas; OnSizeChanged centres the canvas within it.
    /// </summary>
    Panel _canvasHostPanel;
    ToolStripButton _toolDuplicateObjectRight;
    ToolStripMenuItem _menuDuplicateObjectRight;
    ToolStripButton _toolSendToBack;
    ToolStripButton _toolBringToFront;
    ToolStripMenuItem _menuSendToBack;
    ToolStripMenuItem _menuBringToFront;
    ToolStripMenuItem _menuSelectAll;
    ToolStripMenuItem _menuSelectAllNonRoads;
    /// <summary>
    /// Its folder sub-items are added at runtime by InitializeMenus, one per image-library folder,
    /// like those of _menuAddObjectType.
    /// </summary>
    ToolStripMenuItem _menuSelectAllType;

    ToolStripButton _toolAbout;
    OpenFileDialog _importImageDialog;
    ToolStripMenuItem _menuDuplicateObjectDown;
    ToolStripButton _toolDuplicateObjectDown;
    ToolStripButton _toolAddText;

    ToolStripButton _toolImportImage;
    ToolStripMenuItem menuAdd;
    ToolStripMenuItem _menuAddObject;
    ToolStripMenuItem _menuAddObjectType;
    private ToolStripMenuItem _menuAddText;
    private ToolStripMenuItem _menuImportImage;
    ToolStripMenuItem _menuDebug;
    ToolStripMenuItem _menuThrowException;

    #endregion


    #region Instance Constructors (Public)

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    public MainForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of this class with an initial drawing file.
    /// </summary>
    public MainForm(string openFileName)
        : this()
    {
        // Attaches all command handlers; the parameterless constructor skips this and gives a form
        // with no commands wired.
        InitializeMenus();

        _saveFileDialog.Filter = _openFileDialog.Filter;

        _importImageDialog.Filter = _exportFileDialog.Filter = "PNG Image|*.png|JPG Image|*.jpg|JPEG Image|*.jpeg|BMP Images|*.bmp";

        _rotationAndScaling.Control = _canvas;

        // A canvas that grows or shrinks is re-centred in its host panel by the same logic as a
        // form resize.
        _canvas.SizeChanged += (sender, e) => OnSizeChanged(e);

        ClipboardManager.ChangedEvent.Changed += SetUiStateForClipboard;

        // Sets the initial Paste state before any clipboard change has been raised.
        SetUiStateForClipboard(null);

        // The file is opened later, in OnShown, after the blank starting drawing exists.
        InitialFileName = openFileName;
    }

    #endregion


    #region Instance Functions (Public)

    /// <summary>
    /// Displays editor for the currently selected object in the Drawing.
    /// </summary>
    public void EditObject()
    {
        // The Edit commands are enabled only when exactly one object is selected (see
        // SetUiStateForSelection), so this is normally that one object.
        var selected = Program.ActiveDrawing.Selected.GetFirstObject();

        switch(selected)
        {
            case TextArea textArea:
                // Text is changed in place, which is not a collection change, so FireChanged is
                // raised explicitly to redraw and mark the drawing dirty.
                using (var form = new TextAreaForm(textArea.Text))
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        textArea.Text = form.UserText;

                        Program.ActiveDrawing.Objects.FireChanged();
                    }
                break;
            
            default:
                // The editor returns a new object rather than changing the old one. It takes over
                // the old location, is adjusted, and replaces the old object in the collection.
                using (var form = new DrawingObjectEditorForm(selected))
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        form.Object.Location = selected.Location;

                        form.Object.AdjustLocation();

                        Program.ActiveDrawing.Objects.Replace(selected, form.Object);
                    }
                    break;
        }
    }



    /// <summary>
    /// Hooks up events from the current active drawing object.
    /// </summary>
    public void HookDrawingEvents()
    {
        // Subscribes to the new drawing's events; the calls below then set the UI for its current
        // state without marking it dirty.
        Program.ActiveDrawing.Selected.Changed += SetUiStateForSelection;

        Program.ActiveDrawing.Objects.Changed += SetUiStateForDrawing;

        // A null sender means not dirty, so a freshly created or opened drawing starts clean.
        SetUiStateForDrawing(null);

        SetUiStateForClipboard(null);

        SetUiStateForSelection(Program.ActiveDrawing.Selected);
    }

    #endregion


    #region Instance Functions (Private)

    private void InitializeMenus()
    {
        // Shown when the canvas's add context menu is opened; its items come from AddMenuItem
        // calls with addContextMenu set.
        var addContext = new ContextMenuStrip();

        _canvas.AddContextMenu = addContext;

        // A menu closed without a choice drops the right-click point too.
        addContext.Closed += (sender, e) =>
        {
            if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
                Program.ActiveDrawing.Objects.AddAtLocation = null;
        };

        var editContext = new ContextMenuStrip();

        _canvas.EditContextMenu = editContext;

        // Wires one command to its menu item, optional toolbar button and optional context-menu
        // copy. The toolbar tooltip is taken from the menu item's Tag string, and every click
        // calls callback with the given tag.
        void AddMenuItem(ToolStripItem menuItem, ToolStripButton toolButton, Bitmap bitmap, Action<object?> callback, object? tag = null, bool addContextMenu = false, bool editContextMenu = false)
        {
            menuItem.Click += (sender, args) => callback(tag);

            menuItem.Image = bitmap;

            if (toolButton is not null)
            {
                toolButton.Image = menuItem.Image;

                toolButton.ToolTipText = (string)menuItem.Tag;

                toolButton.Click += (sender, args) => callback(tag);
            }

            if (addContextMenu || editContextMenu)
            {
                // Strips mnemonic markers for the context menu, so "Cu&t" becomes "Cut".
                var contextItem = new ToolStripMenuItem(menuItem.Text.Replace("&", null));

                contextItem.Click += (sender, args) =>
                {
                    callback(tag);

                    // The canvas's right-click point serves only this command: one that added
                    // nothing, such as a cancelled dialog, leaves no point behind.
                    Program.ActiveDrawing.Objects.AddAtLocation = null;
                };

                contextItem.Image = bitmap;

                if (addContextMenu)
                    addContext.Items.Add(contextItem);

                if (editContextMenu)
                    editContext.Items.Add(contextItem);
            }
        }

        AddMenuItem(_menuNew, _toolNew, Resources.New32, tag => PromptNew());

        AddMenuItem(_menuOpen, _toolOpen, Resources.Open32, tag =>
        {
            // The open dialog appears only after the current drawing has been saved or the user
            // chose to discard it.
            if (PromptSaveFile() && _openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenFile(_openFileDialog.FileName);
        });

        AddMenuItem(_menuSave, _toolSave, Resources.Save32, tag => SaveFile());

        AddMenuItem(_menuSaveAs, _toolSaveAs, Resources.SaveAs32, tag => SaveFileAs());

        AddMenuItem(_menuExport, _toolExport, Resources.Picture32, tag =>
        {
            if (_exportFileDialog.ShowDialog(this) == DialogResult.OK)
                try
                {
                    Program.ActiveDrawing.Export(_exportFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    // Export errors are reported through ShowException.
                    ShowException(ex, Resources.ErrorExportFile, close: true);
                }
        });

        // OnClosing offers to save a changed drawing, so asking here too would ask twice.
        AddMenuItem(_menuExit, null, Resources.Exit32, tag => Close());

        AddMenuItem(_menuAddObject, _toolAddObject, Resources.Add32, tag => PromptAddObject(), null, true, false);

        // Adds one "folder..." item per image-library folder under both Add New (Type) and Select
        // All (Of Type). Only the Add variant also goes into the canvas's add context menu.
        Program.ImageLibrary.EnumFolders((folderPath, images) =>
        {
            void AddFolderItem(ToolStripDropDownItem parent, Bitmap bitmap, Action<string> callback, bool addContextMenu = false)
            {
                parent.Image = bitmap;

                var menuItem = parent.DropDownItems.Add($"{folderPath}...");

                // folderPath is passed as the tag, but the callback uses the captured folderPath
                // directly.
                AddMenuItem(menuItem, null, bitmap, tag => callback(folderPath), folderPath, addContextMenu);
            }

            AddFolderItem(_menuAddObjectType, Resources.Add32, folder => PromptAddObject(folder), true);

            AddFolderItem(_menuSelectAllType, Resources.Select32, folder => Program.ActiveDrawing.SelectAll(folder));

            return true;
        });

        AddMenuItem(_menuAddText, _toolAddText, Resources.Text32, tag => PromptAddText(), tag: null, addContextMenu: true);

        AddMenuItem(_menuImportImage, _toolImportImage, Resources.Import32, tag =>
        {
            if (_importImageDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    AddObject(ImportedDrawingObject.Create(_importImageDialog.FileName));
                }
                catch (Exception ex)
                {
                    ShowException(ex, Resources.ErrorImportImage, close: true);
                }
            }
        }, null, true, false);

        AddMenuItem(_menuCut, _toolCut, Resources.Cut32, tag => Program.ActiveDrawing.Selected.CutToClipboard(), editContextMenu: true);

        AddMenuItem(_menuCopy, _toolCopy, Resources.Copy32, tag => Program.ActiveDrawing.Selected.CopyToClipboard(), editContextMenu: true);

        AddMenuItem(_menuCopyAll, _toolCopyAll, Resources.FullScreen32, tag => Program.ActiveDrawing.CopyToClipboard());

        AddMenuItem(_menuPaste, _toolPaste, Resources.Paste32, tag => Program.ActiveDrawing.Paste(), addContextMenu: true);

        AddMenuItem(_menuEditObject, _toolEditObject, Resources.ShowProperties32, tag => EditObject(), editContextMenu: true);

        AddMenuItem(_menuRemoveObject, _toolRemoveObject, Resources.Delete32, tag =>
        {
            // Removal of the whole selection happens only after a Yes answer.
            if (ShowMessageBox(Resources.PromptRemove, buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Question) == DialogResult.Yes)
                Program.ActiveDrawing.Objects.Remove(Program.ActiveDrawing.Selected);
        }, editContextMenu: true);

        void DuplicateObjects(bool right)
        {
            // DuplicateRight and DuplicateDown return false when the copy does not fit, which
            // shows an error instead.
            if (right ? Program.ActiveDrawing.DuplicateRight() : Program.ActiveDrawing.DuplicateDown())
                return;

            ShowError(Resources.ErrorDuplicateObjectSpace);
        }

        AddMenuItem(_menuDuplicateObjectRight, _toolDuplicateObjectRight, Resources.ArrowRight32, tag => DuplicateObjects(true), editContextMenu: true);

        AddMenuItem(_menuDuplicateObjectDown, _toolDuplicateObjectDown, Resources.ArrowDown32, tag => DuplicateObjects(false), editContextMenu: true);

        AddMenuItem(_menuSelectAll, null, Resources.Select32, tag => Program.ActiveDrawing.SelectAll(true));

        AddMenuItem(_menuSelectAllNonRoads, null, Resources.Select32, tag => Program.ActiveDrawing.SelectAll(false));

        // ChangeZOrder(false) brings objects to the front and ChangeZOrder(true) sends them to the
        // back.
        AddMenuItem(_menuBringToFront, _toolBringToFront, Resources.BringToFront32, tag => Program.ActiveDrawing.Selected.ChangeZOrder(false), editContextMenu: true);

        AddMenuItem(_menuSendToBack, _toolSendToBack, Resources.SendToBack32, tag => Program.ActiveDrawing.Selected.ChangeZOrder(true), editContextMenu: true);

        AddMenuItem(_menuConfiguration, null, Resources.Configuration32, tag =>
        {
            using (var form = new ConfigurationForm())
                form.ShowDialog(this);
        });

        AddMenuItem(_menuAbout, _toolAbout, Resources.About32, tag =>
        {
            using (var form = new AboutForm())
                form.ShowDialog(this);
        });

        // Removes the Debug menu from the bar, so it and its Throw Exception item never show.
        _menu.Items.Remove(_menuDebug);
    }

    /// <summary>
    /// The drawing file to open when the form is first shown.
    /// </summary>
    private string InitialFileName
    {
        // Cleared in OnShown after a single open attempt, so a later Shown does not reopen the
        // file.
        get;
        set;
    }

    /// <summary>
    /// Determines whether the drawing has changed since the last time it was saved.
    /// </summary>
    private bool IsDrawingDirty
    {
        // Written only by SetUiStateForDrawing: true when it runs from a Changed event, false when
        // it is called with null after a new, open or save.
        get;
        set;
    }

    /// <summary>
    /// Raises the <see cref="Form.Closing"/> event.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Closing is cancelled when the user picks Cancel or when a chosen save leaves the drawing
        // still dirty.
        if (!PromptSaveFile())
            e.Cancel = true;

        base.OnClosing(e);
    }

    /// <summary>
    /// Raises the Shown event.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        // Nothing is dirty yet at first show, so this always creates the blank drawing. A failed
        // open of InitialFileName then leaves that drawing in place.
        PromptNew();

        if (InitialFileName is not null)
        {
            OpenFile(InitialFileName);

            InitialFileName = null;
        }

        base.OnShown(e);
    }

    /// <summary>
    /// Raises the <see cref="Control.SizeChanged"/> event.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        var w = ClientRectangle.Width;

        // The toolbar is neither docked nor auto-sized, so its width follows the form here; a
        // client width of 826 gives 828.
        _toolStrip.Width = w + 2;

        var bounds = _canvasHostPanel.ClientRectangle;

        // Centres the canvas in the host panel. With half sizes of 400x300 for the panel and 75x75
        // for the canvas, the canvas lands at (325, 225). A canvas larger than the panel starts at
        // the panel's scrolled top left, so all of it can be scrolled into view.
        var scrolled = _canvasHostPanel.AutoScrollPosition;
        _canvas.Location = new Point(Math.Max(0, bounds.HalfWidth() - _canvas.Size.HalfWidth()) + scrolled.X, Math.Max(0, bounds.HalfHeight() - _canvas.Size.HalfHeight()) + scrolled.Y);
        }

    private void OpenFile(string fileName)
    {
        try
        {
            ShowWaitCursor(() =>
            {
                // If the Drawing constructor throws, ActiveDrawing and the hooked events stay as
                // they were and only an error is shown.
                Program.ActiveDrawing = new Drawing(fileName);

                HookDrawingEvents();
                UpdateFileDialogPaths();
            });
        }
        catch (Exception ex)
        {
            ShowError(string.Format(Resources.ErrorFailedOpenFileFormat, ex.Message));
        }

        // Runs on success and failure alike, so the title always matches the active drawing.
        UpdateText();
    }

    private void PromptAddObject(string folder = null)
    {
        using (var form = new DrawingObjectEditorForm(folder))
            if (form.ShowDialog(this) == DialogResult.OK)
                AddObject(form.Object);
    }

    private void PromptAddText()
    {
        // A dialog confirmed with null text adds nothing.
        using (var form = new TextAreaForm())
            if (form.ShowDialog(this) == DialogResult.OK)
                if (form.UserText is { } text)
                    AddObject(TextArea.Create(text));
    }

    private void PromptNew()
    {
        if (PromptSaveFile())
        {
            Program.ActiveDrawing = new Drawing();
            // As in an opened drawing, roads stay under the other objects.
            Program.ActiveDrawing.Objects.SortByRenderOrder = true;

            // The orientation object is fetched from the image library by the enum value's name.
            // It is added before HookDrawingEvents, so it does not mark the new drawing dirty.
            if (Program.Configuration.DrawingOrientation != DrawingOrientations.None)
                Program.ActiveDrawing.Objects.Add(DrawingObject.Create(Program.ImageLibrary.Get(Program.Configuration.DrawingOrientation.ToString())));

            HookDrawingEvents();

            UpdateText();

            // Clears the previous drawing's file name so Save As does not offer it for the new
            // drawing.
            _openFileDialog.FileName = _saveFileDialog.FileName = null;
        }
    }

    /// <summary>
    /// Prompts the user to save the file if it's dirty and ready to be saved.
    /// </summary>
    public bool PromptSaveFile()
    {
        var result = true;

        if (IsDrawingDirty)
        {
            // Must prompt to save first up -- could lose data otherwise

            switch (ShowMessageBox(Resources.PromptSave, buttons: MessageBoxButtons.YesNoCancel, icon: MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    SaveFile();

                    // Saving can leave the drawing dirty, for example when Save As is cancelled or
                    // Save throws. In that case this returns false and the caller's discard is
                    // stopped.
                    result = !IsDrawingDirty;
                    break;

                case DialogResult.No:
                    break;

                    case DialogResult.Cancel:
                    result = false;
                    break;
            }
            }

        return result;
    }

    /// <summary>
    /// Saves the active drawing to a file.
    /// </summary>
    /// <param name="fileName">The path and name of the file to save.</param>
    public void SaveFile(string fileName)
    {
        try
        {
            ShowWaitCursor(() =>
            {
                Program.ActiveDrawing.Save(fileName);

                // Called with null so the saved drawing counts as clean and Save is disabled
                // again.
                SetUiStateForDrawing(null);
                SetUiStateForSelection(Program.ActiveDrawing.Selected);

                UpdateText();

                UpdateFileDialogPaths();
            });
        }
        catch (Exception ex)
        {
            ShowException(ex, Resources.ErrorFailedSaveFile, close: true);
        }
    }

    private void SaveFile()
    {
        // A drawing that was never saved has no file name, so Save falls back to Save As.
        if (Program.ActiveDrawing.FileName is null)
            SaveFileAs();
        else
            SaveFile(Program.ActiveDrawing.FileName);
        }

    private void SaveFileAs()
    {
        if (_saveFileDialog.ShowDialog(this) == DialogResult.OK)
            SaveFile(_saveFileDialog.FileName);
        }

    private void SetUiStateForClipboard(ChangedEventBase sender)
    {
        _menuPaste.Enabled = _toolPaste.Enabled = ClipboardManager.HasData;
    }

    private void SetUiStateForDrawing(ChangedEventBase sender)
    {
        // Any non-null sender comes from the drawing's Changed event, so a change marks the
        // drawing dirty.
        IsDrawingDirty = sender is not null;

        _menuSave.Enabled = _toolSave.Enabled = IsDrawingDirty;

        // The Select All commands stay disabled on an empty drawing.
        _menuSelectAll.Enabled = _menuSelectAllType.Enabled = _menuSelectAllNonRoads.Enabled = Program.ActiveDrawing.Objects.HasData;

        if (IsDrawingDirty)
            _openFileDialog.FileName = _saveFileDialog.FileName = Program.ActiveDrawing.FileName;
    }

    private void SetUiStateForSelection(ChangedEventBase sender)
    {
        // Both callers pass the active drawing's selected-object list: the Changed event and
        // HookDrawingEvents.
        var selected = (SelectedDrawingObjectList)sender;

        // Every command that acts on the selection is enabled when at least one object is
        // selected.
        _toolRemoveObject.Enabled = _rotationAndScaling.Enabled = _menuRemoveObject.Enabled = _toolCut.Enabled = _menuCut.Enabled = _toolCopy.Enabled = _menuCopy.Enabled = _toolBringToFront.Enabled = _menuBringToFront.Enabled = _toolSendToBack.Enabled = _menuSendToBack.Enabled = _toolDuplicateObjectDown.Enabled = _menuDuplicateObjectDown.Enabled = _toolDuplicateObjectRight.Enabled = _menuDuplicateObjectRight.Enabled = selected.HasData;

        _menuEditObject.Enabled = _toolEditObject.Enabled = selected.Count == 1;

        _rotationAndScaling.Object = selected.GetFirstObject();
    }

    private void UpdateFileDialogPaths()
    {
        // Splits the saved path so both dialogs reopen in its folder with its name, for example a
        // folder path and "Site.crashDrawing". Nothing changes for an unsaved drawing.
        if (Program.ActiveDrawing.FileName is { } fileName)
        {
            _openFileDialog.FileName = _saveFileDialog.FileName = Path.GetFileName(fileName);

            _openFileDialog.InitialDirectory = _saveFileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
        }
        }

    private void UpdateText()
    {
        var fileName = Program.ActiveDrawing.FileName;

        // The title is the application title alone, or the title followed by " - " and the full
        // file path.
        Text = $"{AppInfo.Title}{(fileName is null ? null : $" - {fileName}")}";
    }

    #endregion


    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Releases designer components before the base form is disposed.
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }
    #endregion
    /// <summary>
    /// Creates and lays out the controls. Menu Tag strings double as toolbar tooltips through
    /// AddMenuItem. No click handlers are attached here; InitializeMenus supplies them.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

        //
        // _menuAbout
        // 
        _menuAbout = new ToolStripMenuItem();
        //
        // _menuNew
        // 
        _menuNew = new ToolStripMenuItem();
        //
        // _menuOpen
        // 
        _menuOpen = new ToolStripMenuItem();
        //
        // _menuSave
        // 
        _menuSave = new ToolStripMenuItem();
        //
        // _menuSaveAs
        // 
        _menuSaveAs = new ToolStripMenuItem();
        //
        // _menuExport
        // 
        _menuExport = new ToolStripMenuItem();
        //
        // _menuExit
        // 
        _menuExit = new ToolStripMenuItem();
        //
        // _menuCut
        // 
        _menuCut = new ToolStripMenuItem();
        //
        // _menuCopy
        // 
        _menuCopy = new ToolStripMenuItem();
        //
        // _menuCopyAll
        // 
        _menuCopyAll = new ToolStripMenuItem();
        //
        // _menuPaste
        // 
        _menuPaste = new ToolStripMenuItem();
        //
        // _menuDuplicateObjectDown
        // 
        _menuDuplicateObjectDown = new ToolStripMenuItem();
        //
        // _menuDuplicateObjectRight
        // 
        _menuDuplicateObjectRight = new ToolStripMenuItem();
        //
        // _menuSelectAll
        // 
        _menuSelectAll = new ToolStripMenuItem();
        //
        // _menuSelectAllNonRoads
        // 
        _menuSelectAllNonRoads = new ToolStripMenuItem();
        //
        // _menuSelectAllType
        // 
        _menuSelectAllType = new ToolStripMenuItem();
        //
        // _menuEditObject
        // 
        _menuEditObject = new ToolStripMenuItem();
        //
        // _menuRemoveObject
        // 
        _menuRemoveObject = new ToolStripMenuItem();
        //
        // _menuSendToBack
        // 
        _menuSendToBack = new ToolStripMenuItem();
        //
        // _menuBringToFront
        // 
        _menuBringToFront = new ToolStripMenuItem();
        //
        // _menuConfiguration
        // 
        _menuConfiguration = new ToolStripMenuItem();
        //
        // _canvasHostPanel
        // 
        _canvasHostPanel = new Panel();
        //
        // _canvas
        // 
        _canvas = new Canvas();
        //
        // _toolStrip
        // 
        _toolStrip = new ToolStrip();
        //
        // _toolNew
        // 
        _toolNew = new ToolStripButton();
        //
        // _toolOpen
        // 
        _toolOpen = new ToolStripButton();
        //
        // _toolSave
        // 
        _toolSave = new ToolStripButton();
        //
        // _toolSaveAs
        // 
        _toolSaveAs = new ToolStripButton();
        //
        // _toolExport
        // 
        _toolExport = new ToolStripButton();
        //
        // _toolAddObject
        // 
        _toolAddObject = new ToolStripButton();
        //
        // _toolAddText
        // 
        _toolAddText = new ToolStripButton();
        //
        // _toolImportImage
        // 
        _toolImportImage = new ToolStripButton();
        //
        // _toolCut
        // 
        _toolCut = new ToolStripButton();
        //
        // _toolCopy
        // 
        _toolCopy = new ToolStripButton();
        //
        // _toolCopyAll
        // 
        _toolCopyAll = new ToolStripButton();
        //
        // _toolPaste
        // 
        _toolPaste = new ToolStripButton();
        //
        // _toolDuplicateObjectRight
        // 
        _toolDuplicateObjectRight = new ToolStripButton();
        //
        // _toolDuplicateObjectDown
        // 
        _toolDuplicateObjectDown = new ToolStripButton();
        //
        // _toolEditObject
        // 
        _toolEditObject = new ToolStripButton();
        //
        // _toolRemoveObject
        // 
        _toolRemoveObject = new ToolStripButton();
        //
        // _toolSendToBack
        // 
        _toolSendToBack = new ToolStripButton();
        //
        // _toolBringToFront
        // 
        _toolBringToFront = new ToolStripButton();
        //
        // _toolAbout
        // 
        _toolAbout = new ToolStripButton();
        //
        // _openFileDialog
        // 
        _openFileDialog = new OpenFileDialog();
        //
        // _saveFileDialog
        // 
        _saveFileDialog = new SaveFileDialog();
        //
        // _menu
        // 
        _menu = new MenuStrip();
        menuAdd = new ToolStripMenuItem();
        _menuAddObject = new ToolStripMenuItem();
        _menuAddObjectType = new ToolStripMenuItem();
        _menuAddText = new ToolStripMenuItem();
        _menuImportImage = new ToolStripMenuItem();
        _menuDebug = new ToolStripMenuItem();
        _menuThrowException = new ToolStripMenuItem();
        //
        // _exportFileDialog
        // 
        _exportFileDialog = new SaveFileDialog();
        //
        // _rotationAndScaling
        // 
        _rotationAndScaling = new RotationAndScalingPanel();
        //
        // _importImageDialog
        // 
        _importImageDialog = new OpenFileDialog();
        _canvasHostPanel.SuspendLayout();
        _toolStrip.SuspendLayout();
        _menu.SuspendLayout();
        this.SuspendLayout();
        //
        // _menuAbout
        // 
        _menuAbout.Name = "_menuAbout";
        _menuAbout.ShortcutKeys = System.Windows.Forms.Keys.F1;
        _menuAbout.Size = new System.Drawing.Size(258, 22);
        _menuAbout.Tag = "Show Application Version, Copyright, and Check for Updates";
        _menuAbout.Text = "&About and Check for Updates...";
        //
        // toolSeparator2
        // 
        ToolStripSeparator toolSeparator2 = new ToolStripSeparator();
        toolSeparator2.Name = "toolSeparator2";
        toolSeparator2.Size = new System.Drawing.Size(6, 39);
        //
        // toolSpacer1
        // 
        ToolStripLabel toolSpacer1 = new ToolStripLabel();
        toolSpacer1.AutoSize = false;
        toolSpacer1.BackColor = System.Drawing.Color.Transparent;
        toolSpacer1.Name = "toolSpacer1";
        toolSpacer1.Size = new System.Drawing.Size(4, 36);
        //
        // toolSeparator1
        // 
        ToolStripSeparator toolSeparator1 = new ToolStripSeparator();
        toolSeparator1.Name = "toolSeparator1";
        toolSeparator1.Size = new System.Drawing.Size(6, 39);
        //
        // toolSeparator3
        // 
        ToolStripSeparator toolSeparator3 = new ToolStripSeparator();
        toolSeparator3.Name = "toolSeparator3";
        toolSeparator3.Size = new System.Drawing.Size(6, 39);
        //
        // menuHelp
        // 
        ToolStripMenuItem menuHelp = new ToolStripMenuItem();
        menuHelp.DropDownItems.AddRange(new ToolStripItem[] {
            _menuAbout});
        menuHelp.Name = "menuHelp";
        menuHelp.Size = new System.Drawing.Size(44, 20);
        menuHelp.Text = "&Help";
        //
        // _menuNew
        // 
        _menuNew.Name = "_menuNew";
        _menuNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
        _menuNew.Size = new System.Drawing.Size(375, 22);
        _menuNew.Tag = "Start New Drawing";
        _menuNew.Text = "Start &New Drawing";
        //
        // _menuOpen
        // 
        _menuOpen.Name = "_menuOpen";
        _menuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
        _menuOpen.Size = new System.Drawing.Size(375, 22);
        _menuOpen.Tag = "Open Existing Drawing";
        _menuOpen.Text = "&Open Existing Drawing...";
        //
        // _menuSave
        // 
        _menuSave.Name = "_menuSave";
        _menuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
        _menuSave.Size = new System.Drawing.Size(375, 22);
        _menuSave.Tag = "Save Drawing";
        _menuSave.Text = "&Save Drawing";
        //
        // _menuSaveAs
        // 
        _menuSaveAs.Name = "_menuSaveAs";
        _menuSaveAs.ShortcutKeys = System.Windows.Forms.Keys.F12;
        _menuSaveAs.Size = new System.Drawing.Size(375, 22);
        _menuSaveAs.Tag = "Save Drawing Using a Different Name";
        _menuSaveAs.Text = "Save Drawing Using &a Different Name...";
        //
        // _menuExport
        // 
        _menuExport.Name = "_menuExport";
        _menuExport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
        _menuExport.Size = new System.Drawing.Size(375, 22);
        _menuExport.Tag = "Export the Drawing to a Standard Image Format";
        _menuExport.Text = "Export the Drawing to a Standard Image Format...";
        //
        // _menuExit
        // 
        _menuExit.Name = "_menuExit";
        _menuExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
        _menuExit.Size = new System.Drawing.Size(375, 22);
        _menuExit.Tag = "Exit";
        _menuExit.Text = "E&xit";
        //
        // menuFileSeparator1
        // 
        ToolStripSeparator menuFileSeparator1 = new ToolStripSeparator();
        menuFileSeparator1.Name = "menuFileSeparator1";
        menuFileSeparator1.Size = new System.Drawing.Size(372, 6);
        //
        // menuFileSeparator2
        // 
        ToolStripSeparator menuFileSeparator2 = new ToolStripSeparator();
        menuFileSeparator2.Name = "menuFileSeparator2";
        menuFileSeparator2.Size = new System.Drawing.Size(274, 6);
        //
        // menuFileSeparator4
        // 
        ToolStripSeparator menuFileSeparator4 = new ToolStripSeparator();
        menuFileSeparator4.Name = "menuFileSeparator4";
        menuFileSeparator4.Size = new System.Drawing.Size(274, 6);
        //
        // menuFile
        // 
        ToolStripMenuItem menuFile = new ToolStripMenuItem();
        menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            _menuNew,
            _menuOpen,
            _menuSave,
            _menuSaveAs,
            _menuExport,
            menuFileSeparator1,
            _menuExit});
        menuFile.Name = "menuFile";
        menuFile.Size = new System.Drawing.Size(37, 20);
        menuFile.Tag = "Instrument File and Deployment Operations";
        menuFile.Text = "&File";
        //
        // _menuCut
        // 
        _menuCut.Name = "_menuCut";
        _menuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
        _menuCut.Size = new System.Drawing.Size(277, 22);
        _menuCut.Tag = "Remove the Selected Objects But Keep Them on the Clipboard";
        _menuCut.Text = "Cu&t";
        //
        // _menuCopy
        // 
        _menuCopy.Name = "_menuCopy";
        _menuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
        _menuCopy.Size = new System.Drawing.Size(277, 22);
        _menuCopy.Tag = "Copy the Selected Objects to the Clipboard";
        _menuCopy.Text = "&Copy";
        //
        // _menuCopyAll
        // 
        _menuCopyAll.Name = "_menuCopyAll";
        _menuCopyAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C)));
        _menuCopyAll.Size = new System.Drawing.Size(277, 22);
        _menuCopyAll.Tag = "Copy the Entire Drawing to the Clipboard";
        _menuCopyAll.Text = "Copy &Entire Drawing";
        //
        // _menuPaste
        // 
        _menuPaste.Name = "_menuPaste";
        _menuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        _menuPaste.Size = new System.Drawing.Size(277, 22);
        _menuPaste.Tag = "Paste the Objects on the Clipboard into the Drawing";
        _menuPaste.Text = "&Paste";
        //
        // _menuDuplicateObjectDown
        // 
        _menuDuplicateObjectDown.Name = "_menuDuplicateObjectDown";
        _menuDuplicateObjectDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
        _menuDuplicateObjectDown.Size = new System.Drawing.Size(277, 22);
        _menuDuplicateObjectDown.Tag = "Duplicate Selected Objects Down";
        _menuDuplicateObjectDown.Text = "Duplicate &Down";
        //
        // _menuDuplicateObjectRight
        // 
        _menuDuplicateObjectRight.Name = "_menuDuplicateObjectRight";
        _menuDuplicateObjectRight.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
        _menuDuplicateObjectRight.Size = new System.Drawing.Size(277, 22);
        _menuDuplicateObjectRight.Tag = "Duplicate Selected Objects Right";
        _menuDuplicateObjectRight.Text = "Duplicate &Right";
        //
        // menuFileSeparator3
        // 
        ToolStripSeparator menuFileSeparator3 = new ToolStripSeparator();
        menuFileSeparator3.Name = "menuFileSeparator3";
        menuFileSeparator3.Size = new System.Drawing.Size(274, 6);
        //
        // _menuSelectAll
        // 
        _menuSelectAll.Name = "_menuSelectAll";
        _menuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
        _menuSelectAll.Size = new System.Drawing.Size(277, 22);
        _menuSelectAll.Tag = "Select All Objects";
        _menuSelectAll.Text = "Select All";
        //
        // _menuSelectAllNonRoads
        // 
        _menuSelectAllNonRoads.Name = "_menuSelectAllNonRoads";
        _menuSelectAllNonRoads.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.A)));
        _menuSelectAllNonRoads.Size = new System.Drawing.Size(277, 22);
        _menuSelectAllNonRoads.Tag = "";
        _menuSelectAllNonRoads.Text = "Select All (Except Roads)";
        //
        // _menuSelectAllType
        // 
        _menuSelectAllType.Name = "_menuSelectAllType";
        _menuSelectAllType.Size = new System.Drawing.Size(277, 22);
        _menuSelectAllType.Tag = "";
        _menuSelectAllType.Text = "Select All (Of Type)";
        //
        // _menuEditObject
        // 
        _menuEditObject.Name = "_menuEditObject";
        _menuEditObject.RightToLeftAutoMirrorImage = true;
        _menuEditObject.ShortcutKeys = System.Windows.Forms.Keys.F4;
        _menuEditObject.Size = new System.Drawing.Size(277, 22);
        _menuEditObject.Tag = "Edit the Selected Object";
        _menuEditObject.Text = "Ed&it";
        //
        // _menuRemoveObject
        // 
        _menuRemoveObject.Name = "_menuRemoveObject";
        _menuRemoveObject.ShortcutKeys = System.Windows.Forms.Keys.Delete;
        _menuRemoveObject.Size = new System.Drawing.Size(277, 22);
        _menuRemoveObject.Tag = "Remove the Selected Objects";
        _menuRemoveObject.Text = "Remo&ve";
        //
        // _menuSendToBack
        // 
        _menuSendToBack.Name = "_menuSendToBack";
        _menuSendToBack.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
        _menuSendToBack.Size = new System.Drawing.Size(277, 22);
        _menuSendToBack.Tag = "Send the Selected Objects to the Back";
        _menuSendToBack.Text = "Send to &Back";
        //
        // _menuBringToFront
        // 
        _menuBringToFront.Name = "_menuBringToFront";
        _menuBringToFront.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
        _menuBringToFront.Size = new System.Drawing.Size(277, 22);
        _menuBringToFront.Tag = "Bring the Selected Objects to the Front";
        _menuBringToFront.Text = "Bring to &Front";
        //
        // _menuConfiguration
        // 
        _menuConfiguration.Name = "_menuConfiguration";
        _menuConfiguration.ShortcutKeys = System.Windows.Forms.Keys.F10;
        _menuConfiguration.Size = new System.Drawing.Size(277, 22);
        _menuConfiguration.Text = "Edit Software Configuration...";
        //
        // toolSeparator4
        // 
        ToolStripSeparator toolSeparator4 = new ToolStripSeparator();
        toolSeparator4.Name = "toolSeparator4";
        toolSeparator4.Size = new System.Drawing.Size(6, 39);
        //
        // menuEdit
        // 
        ToolStripMenuItem menuEdit = new ToolStripMenuItem();
        menuEdit.DropDownItems.AddRange(new ToolStripItem[] {
            _menuCut,
            _menuCopy,
            _menuCopyAll,
            _menuPaste,
            _menuDuplicateObjectDown,
            _menuDuplicateObjectRight,
            menuFileSeparator2,
            _menuSelectAll,
            _menuSelectAllNonRoads,
            _menuSelectAllType,
            menuFileSeparator3,
            _menuEditObject,
            _menuRemoveObject,
            _menuSendToBack,
            _menuBringToFront,
            menuFileSeparator4,
            _menuConfiguration});
        menuEdit.Name = "menuEdit";
        menuEdit.Size = new System.Drawing.Size(39, 20);
        menuEdit.Tag = "Edit Controls and Instruments";
        menuEdit.Text = "&Edit";
        //
        // _canvasHostPanel
        // 
        _canvasHostPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        _canvasHostPanel.AutoScroll = true;
        _canvasHostPanel.BackColor = System.Drawing.Color.DimGray;
        _canvasHostPanel.CausesValidation = false;
        _canvasHostPanel.Controls.Add(_canvas);
        _canvasHostPanel.Location = new System.Drawing.Point(13, 78);
        _canvasHostPanel.Name = "_canvasHostPanel";
        _canvasHostPanel.Size = new System.Drawing.Size(800, 600);
        _canvasHostPanel.TabIndex = 9;
        //
        // _canvas
        // 
        _canvas.AddContextMenu = null;
        _canvas.EditContextMenu = null;
        _canvas.Location = new System.Drawing.Point(0, 0);
        _canvas.Name = "_canvas";
        _canvas.Size = new System.Drawing.Size(150, 150);
        _canvas.TabIndex = 6;
        //
        // _toolStrip
        // 
        _toolStrip.AllowMerge = false;
        _toolStrip.AutoSize = false;
        _toolStrip.Dock = System.Windows.Forms.DockStyle.None;
        _toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        _toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
        _toolStrip.Items.AddRange(new ToolStripItem[] {
            toolSpacer1,
            _toolNew,
            _toolOpen,
            _toolSave,
            _toolSaveAs,
            _toolExport,
            toolSeparator1,
            _toolAddObject,
            _toolAddText,
            _toolImportImage,
            toolSeparator2,
            _toolCut,
            _toolCopy,
            _toolCopyAll,
            _toolPaste,
            _toolDuplicateObjectRight,
            _toolDuplicateObjectDown,
            toolSeparator3,
            _toolEditObject,
            _toolRemoveObject,
            _toolSendToBack,
            _toolBringToFront,
            toolSeparator4,
            _toolAbout});
        _toolStrip.Location = new System.Drawing.Point(0, 24);
        _toolStrip.Name = "_toolStrip";
        _toolStrip.Size = new System.Drawing.Size(826, 39);
        _toolStrip.TabIndex = 4;
        //
        // _toolNew
        // 
        _toolNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolNew.Name = "_toolNew";
        _toolNew.Size = new System.Drawing.Size(23, 36);
        //
        // _toolOpen
        // 
        _toolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolOpen.Name = "_toolOpen";
        _toolOpen.Size = new System.Drawing.Size(23, 36);
        //
        // _toolSave
        // 
        _toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolSave.Name = "_toolSave";
        _toolSave.Size = new System.Drawing.Size(23, 36);
        //
        // _toolSaveAs
        // 
        _toolSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolSaveAs.Name = "_toolSaveAs";
        _toolSaveAs.Size = new System.Drawing.Size(23, 36);
        //
        // _toolExport
        // 
        _toolExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolExport.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolExport.Name = "_toolExport";
        _toolExport.Size = new System.Drawing.Size(23, 36);
        //
        // _toolAddObject
        // 
        _toolAddObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolAddObject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolAddObject.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolAddObject.Name = "_toolAddObject";
        _toolAddObject.Size = new System.Drawing.Size(23, 36);
        //
        // _toolAddText
        // 
        _toolAddText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolAddText.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolAddText.Name = "_toolAddText";
        _toolAddText.Size = new System.Drawing.Size(23, 36);
        //
        // _toolImportImage
        // 
        _toolImportImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolImportImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolImportImage.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolImportImage.Name = "_toolImportImage";
        _toolImportImage.Size = new System.Drawing.Size(23, 36);
        //
        // _toolCut
        // 
        _toolCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolCut.Name = "_toolCut";
        _toolCut.Size = new System.Drawing.Size(23, 36);
        //
        // _toolCopy
        // 
        _toolCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolCopy.Name = "_toolCopy";
        _toolCopy.Size = new System.Drawing.Size(23, 36);
        //
        // _toolCopyAll
        // 
        _toolCopyAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolCopyAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolCopyAll.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolCopyAll.Name = "_toolCopyAll";
        _toolCopyAll.Size = new System.Drawing.Size(23, 36);
        //
        // _toolPaste
        // 
        _toolPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolPaste.Name = "_toolPaste";
        _toolPaste.Size = new System.Drawing.Size(23, 36);
        //
        // _toolDuplicateObjectRight
        // 
        _toolDuplicateObjectRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolDuplicateObjectRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolDuplicateObjectRight.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolDuplicateObjectRight.Name = "_toolDuplicateObjectRight";
        _toolDuplicateObjectRight.Size = new System.Drawing.Size(23, 36);
        //
        // _toolDuplicateObjectDown
        // 
        _toolDuplicateObjectDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolDuplicateObjectDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolDuplicateObjectDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolDuplicateObjectDown.Name = "_toolDuplicateObjectDown";
        _toolDuplicateObjectDown.Size = new System.Drawing.Size(23, 36);
        //
        // _toolEditObject
        // 
        _toolEditObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolEditObject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolEditObject.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolEditObject.Name = "_toolEditObject";
        _toolEditObject.Size = new System.Drawing.Size(23, 36);
        //
        // _toolRemoveObject
        // 
        _toolRemoveObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolRemoveObject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolRemoveObject.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolRemoveObject.Name = "_toolRemoveObject";
        _toolRemoveObject.Size = new System.Drawing.Size(23, 36);
        //
        // _toolSendToBack
        // 
        _toolSendToBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolSendToBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolSendToBack.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolSendToBack.Name = "_toolSendToBack";
        _toolSendToBack.Size = new System.Drawing.Size(23, 36);
        //
        // _toolBringToFront
        // 
        _toolBringToFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolBringToFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolBringToFront.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolBringToFront.Name = "_toolBringToFront";
        _toolBringToFront.Size = new System.Drawing.Size(23, 36);
        //
        // _toolAbout
        // 
        _toolAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        _toolAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        _toolAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
        _toolAbout.Name = "_toolAbout";
        _toolAbout.Size = new System.Drawing.Size(23, 36);
        //
        // _openFileDialog
        // 
        _openFileDialog.Filter = "Crash Drawings|*.crashDrawing";
        _openFileDialog.Title = "Open Drawing";
        //
        // _saveFileDialog
        // 
        _saveFileDialog.Title = "Save Drawing";
        //
        // _menu
        // 
        _menu.AutoSize = false;
        _menu.Items.AddRange(new ToolStripItem[] {
            menuFile,
            menuAdd,
            menuEdit,
            menuHelp,
            _menuDebug});
        _menu.Location = new System.Drawing.Point(0, 0);
        _menu.Name = "_menu";
        _menu.Size = new System.Drawing.Size(826, 24);
        _menu.TabIndex = 5;
        _menu.Text = "menuMain";
        //
        // menuAdd
        // 
        menuAdd.DropDownItems.AddRange(new ToolStripItem[] {
            _menuAddObject,
            _menuAddObjectType,
            _menuAddText,
            _menuImportImage});
        menuAdd.Name = "menuAdd";
        menuAdd.Size = new System.Drawing.Size(41, 20);
        menuAdd.Text = "&Add";
        //
        // _menuAddObject
        // 
        _menuAddObject.Name = "_menuAddObject";
        _menuAddObject.ShortcutKeys = System.Windows.Forms.Keys.F2;
        _menuAddObject.Size = new System.Drawing.Size(237, 22);
        _menuAddObject.Tag = "Add a New Object";
        _menuAddObject.Text = "&Add New...";
        //
        // _menuAddObjectType
        // 
        _menuAddObjectType.Name = "_menuAddObjectType";
        _menuAddObjectType.Size = new System.Drawing.Size(237, 22);
        _menuAddObjectType.Tag = "";
        _menuAddObjectType.Text = "Add New (Type)";
        //
        // _menuAddText
        // 
        _menuAddText.Name = "_menuAddText";
        _menuAddText.ShortcutKeys = System.Windows.Forms.Keys.F3;
        _menuAddText.Size = new System.Drawing.Size(237, 22);
        _menuAddText.Tag = "Add Text";
        _menuAddText.Text = "Add Te&xt...";
        //
        // _menuImportImage
        // 
        _menuImportImage.Name = "_menuImportImage";
        _menuImportImage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
        _menuImportImage.Size = new System.Drawing.Size(237, 22);
        _menuImportImage.Tag = "Import an External Image";
        _menuImportImage.Text = "&Import External Image...";
        //
        // _menuDebug
        // 
        _menuDebug.DropDownItems.AddRange(new ToolStripItem[] {
            _menuThrowException});
        _menuDebug.Name = "_menuDebug";
        _menuDebug.Size = new System.Drawing.Size(54, 20);
        _menuDebug.Text = "&Debug";
        //
        // _menuThrowException
        // 
        _menuThrowException.Name = "_menuThrowException";
        _menuThrowException.Size = new System.Drawing.Size(162, 22);
        _menuThrowException.Text = "Throw Exception";
        //
        // _exportFileDialog
        // 
        _exportFileDialog.DefaultExt = "png";
        _exportFileDialog.FileName = "Exported.png";
        _exportFileDialog.Title = "Export to Standard Image File";
        //
        // _rotationAndScaling
        // 
        _rotationAndScaling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        _rotationAndScaling.BackColor = System.Drawing.Color.Transparent;
        _rotationAndScaling.CausesValidation = false;
        _rotationAndScaling.Location = new System.Drawing.Point(13, 681);
        _rotationAndScaling.Margin = new System.Windows.Forms.Padding(0);
        _rotationAndScaling.Name = "_rotationAndScaling";
        _rotationAndScaling.Size = new System.Drawing.Size(800, 55);
        _rotationAndScaling.TabIndex = 8;
        _rotationAndScaling.TabStop = false;
        //
        // _importImageDialog
        // 
        _importImageDialog.Title = "Import External Image";
        //
        // MainForm
        // 
        this.ClientSize = new System.Drawing.Size(826, 740);
        this.Controls.Add(_canvasHostPanel);
        this.Controls.Add(_rotationAndScaling);
        this.Controls.Add(_menu);
        this.Controls.Add(_toolStrip);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "MainForm";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        _canvasHostPanel.ResumeLayout(false);
        _toolStrip.ResumeLayout(false);
        _toolStrip.PerformLayout();
        _menu.ResumeLayout(false);
        _menu.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Forwards a SizeChanged event to the same re-centring logic as OnSizeChanged.
    /// </summary>
    private void MainForm_SizeChanged(object sender, EventArgs e) {
        OnSizeChanged(e);
    }
}
