/*
 * Tests that drive the drawing program through its own windows, the way a user would. Each test
 * starts an App, clicks menu items by their field names and passes handlers that answer, in order,
 * the dialogs and message boxes a click opens. The test then checks the drawing, the window title,
 * the menu state and the texts collected in app.Messages. Some helpers build a shared starting
 * scene (AddCarAndRoad), fill in text dialogs (Typed), put files on the X clipboard as another
 * program would (OtherProgramCopies), or turn renderings into comparable text (Picture, Pixels).
 * Settings written in one run reach a later App only when it is built with keepSettings: true.
 */
using Core;
using Core.Drawing;
using CrashDraw;
using CrashDraw.DrawingObjects;
using CrashDraw.Forms;

/// <summary>
/// One test a job of the program, used through its window as a user uses it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The name is always "drawing" plus the extension, so the extension alone decides the format
    /// that the export test checks.
    /// </summary>
    private static string TempFile(string extension) => Path.Combine(App.NewFolder(), "drawing" + extension);

    [Fact]
    public void StartOpensNewDrawingWithOrientationArrowOnCanvasOfCanvasImageSize()
    {
        // A fresh start shows one object, the North arrow. The canvas takes the configured canvas
        // picture's size, and the title is the bare program title because there is no file name
        // yet.
        using var app = new App();
        Assert.Equal("North", Assert.Single(app.Drawing.Objects.ToArray()).Name);
        Assert.Equal(Program.Configuration.CanvasImage.Size, app.Canvas.Size);
        Assert.Equal(AppInfo.Title, app.Main.Text);
        // Disposing here ends the first run before the configuration file is rewritten. The using
        // declaration still disposes it again when the method ends.
        app.Dispose();

        // A canvas picture larger than the window starts where the panel's scrolling starts.
        var huge = Path.Combine(App.NewFolder(), "huge.png");
        // 2000 by 1500 is larger than the window, so the canvas panel must scroll.
        using (var b = new Bitmap(2000, 1500)) b.Save(huge);
        // Doubled braces are literal braces in the interpolated string. Serialize turns the path
        // into a quoted JSON string with any backslashes escaped.
        File.WriteAllText(Program.ConfigurationFileName, $"{{\"DrawingOrientation\":\"North\",\"CanvasFileName\":{System.Text.Json.JsonSerializer.Serialize(huge)}}}");
        // keepSettings: true makes this run use the configuration file written above, as the 2000
        // by 1500 canvas size asserted below shows.
        using var large = new App(keepSettings: true);
        // Comparing one tuple checks size and location together.
        Assert.Equal((new Size(2000, 1500), Point.Empty), (large.Canvas.Size, large.Canvas.Location));
    }

    [Fact]
    public void StartOpensDrawingFileNamedOnCommandLine()
    {
        var file = TempFile(".crashDrawing");
        using (var first = new App())
        {
            // Typed fills the text dialog with "Skid" and presses OK, giving the saved file
            // something to recognise.
            first.Click("_menuAddText", Typed("Skid"));
            first.Main.SaveFile(file);
        }
        // The file path is passed as the start argument, as on a command line.
        using var app = new App(file);
        Assert.Equal(file, app.Drawing.FileName);
        Assert.Contains(app.Drawing.Objects.ToArray(), o => o is TextArea { Text: "Skid" });
        // The title ends with the file path, matching the "title - path" form checked in the save
        // test.
        Assert.EndsWith(file, app.Main.Text);
    }

    [Fact]
    public void NewDrawingOffersToSaveChangedDrawingFirst()
    {
        using var app = new App();
        // App.Ok accepts the object dialog with its default choice, which adds the car and marks
        // the drawing changed.
        app.Click("_menuAddObject", App.Ok);
        var changed = app.Drawing;
        // Cancel on the save prompt keeps the changed drawing.
        app.Click("_menuNew", App.Reply(DialogResult.Cancel));
        Assert.Same(changed, app.Drawing);
        // No discards the changes without saving and starts a new drawing.
        app.Click("_menuNew", App.Reply(DialogResult.No));
        Assert.NotSame(changed, app.Drawing);
        // Each of the two attempts showed the save prompt once.
        Assert.Equal(new[] { Resources().PromptSave, Resources().PromptSave }, app.Messages);
        // The new drawing holds only the North arrow. The count is unsigned, hence 1u.
        Assert.Equal(1u, app.Drawing.Objects.Count);
        Assert.False(app.Item("_menuSave").Enabled);
    }

    [Fact]
    public void OpenReadsDrawingAndRefusesFileThatIsNotDrawing()
    {
        var file = TempFile(".crashDrawing");
        using var app = new App();
        app.Click("_menuAddObject", App.Ok);
        app.Main.SaveFile(file);
        // No answer is passed: the drawing was just saved, so the test expects no save prompt
        // before the new drawing.
        app.Click("_menuNew");
        app.Click("_menuOpen", app.ChooseFile("_openFileDialog", file));
        Assert.Equal(file, app.Drawing.FileName);
        // Order follows Objects: the arrow from the start, then the car added by the default
        // dialog choice.
        Assert.Equal(new[] { "North", "Car" }, app.Drawing.Objects.ToArray().Select(o => o.Name));

        var notDrawing = TempFile(".crashDrawing");
        File.WriteAllText(notDrawing, "not a drawing");
        var opened = app.Drawing;
        // After the file dialog, App.Ok closes the error message box that the unreadable file
        // raises.
        app.Click("_menuOpen", app.ChooseFile("_openFileDialog", notDrawing), App.Ok);
        Assert.Same(opened, app.Drawing);
        // The drawing object itself is unchanged, and exactly one message was shown.
        Assert.StartsWith("The drawing could not be opened.", Assert.Single(app.Messages));
    }

    [Fact]
    public void SaveIsEnabledAfterChangeAndSaveAsNamesFileInTitle()
    {
        var file = TempFile(".crashDrawing");
        using var app = new App();
        // An unchanged new drawing has nothing to save.
        Assert.False(app.Item("_menuSave").Enabled);
        app.Click("_menuAddObject", App.Ok);
        Assert.True(app.Item("_menuSave").Enabled);
        // After Save As, the title names the file and Save turns off until the next change.
        app.Click("_menuSaveAs", app.ChooseFile("_saveFileDialog", file));
        Assert.True(File.Exists(file));
        Assert.Equal($"{AppInfo.Title} - {file}", app.Main.Text);
        Assert.False(app.Item("_menuSave").Enabled);

        app.Click("_menuAddText", Typed("Wet"));
        app.Click("_menuSave");
        // Reading the file back through a separate Drawing gives 3 objects (arrow, car and the
        // "Wet" text), so plain Save wrote the latest change.
        Assert.Equal(3u, new CrashDraw.Collections.Drawing(file).Objects.Count);
    }

    [Theory]
    [InlineData(".png")]
    [InlineData(".jpg")]
    [InlineData(".bmp")]
    public void ExportWritesPictureInFormatOfFileName(string extension)
    {
        // Each run uses one of three extensions, and the written picture's format must follow it.
        var file = TempFile(extension);
        using var app = new App();
        app.Click("_menuExport", app.ChooseFile("_exportFileDialog", file));
        using var image = Image.FromFile(file);
        // The expected format comes from the same GetFormat mapping of the file name. The formats
        // are compared by Guid, which identifies an image format.
        Assert.Equal(Core.Extensions.ImageExtension.GetFormat(file, null!).Guid, image.RawFormat.Guid);
        // The export has the canvas picture's size, not the window's.
        Assert.Equal(Program.Configuration.CanvasImage.Size, image.Size);
    }

    [Fact]
    public void ExitOffersToSaveChangedDrawingOnce()
    {
        using var app = new App();
        app.Click("_menuAddObject", App.Ok);
        // Cancel on the prompt keeps the window open.
        app.Click("_menuExit", App.Reply(DialogResult.Cancel));
        Assert.True(app.Main.Visible);
        // No closes the window without saving. The two messages are one prompt per exit attempt.
        app.Click("_menuExit", App.Reply(DialogResult.No));
        Assert.False(app.Main.Visible);
        Assert.Equal(2, app.Messages.Count);
    }

    /// <summary>
    /// Returns a dialog handler that types the text into the _text box and presses OK.
    /// </summary>
    private static Action<Form> Typed(string text) => dialog =>
    {
        App.Get<TextBox>(dialog, "_text").Text = text;
        App.Ok(dialog);
    };

    /// <summary>
    /// Last in the order ToArray gives. Roads are kept at the start of that order (see the
    /// send-to-back test), so after AddCarAndRoad this is the car, not the road.
    /// </summary>
    private static DrawingObject Last(App app) => app.Drawing.Objects.ToArray().Last();

    /// <summary>
    /// Integer division truncates. An area at (380, 255) of 40 by 90 gives (380 + 20, 255 + 45) =
    /// (400, 300), while a width of 41 would still add 20.
    /// </summary>
    private static Point Centre(DrawingObject o) => new(o.Area.X + o.Area.Width / 2, o.Area.Y + o.Area.Height / 2);

    /// <summary>
    /// The North arrow, a car in the middle of the canvas and a straight road above it.
    /// </summary>
    private static (DrawingObject Car, DrawingObject Road) AddCarAndRoad(App app)
    {
        // The default object dialog choice is the car, which is added last and so is taken by
        // Last.
        app.Click("_menuAddObject", App.Ok);
        var car = Last(app);
        // Single throws unless exactly one item of the Add Object Type submenu reads "Roads...".
        var roads = ((ToolStripMenuItem)app.Item("_menuAddObjectType")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Roads...");
        // The click opens the object dialog, and App.Ok takes its default road, named "Straight".
        app.Answer(() => roads.PerformClick(), App.Ok);
        // Found by name because the road does not land last in Objects.
        var road = app.Drawing.Objects.Find("Straight")!;
        // Keeps X and sets Y to 100, which moves the road above the car centred at y 300.
        road.Location = new Location(road.Location.X, 100);
        return (car, road);
    }

    [Fact]
    public void AddNewPlacesLibraryObjectInMiddleOrAtClickedPoint()
    {
        using var app = new App();
        var (car, road) = AddCarAndRoad(app);
        Assert.IsType<Vehicle>(car);
        Assert.IsType<Road>(road);
        // With no clicked point, a new object is centred at (400, 300).
        Assert.Equal(new Point(400, 300), Centre(car));

        // A right click on an empty point opens the add menu and keeps (600, 450) for Add New....
        app.Mouse("OnMouseClick", MouseButtons.Right, new Point(600, 450));
        var addNew = app.Canvas.AddContextMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add New...");
        app.Answer(() => addNew.PerformClick(), dialog =>
        {
            // In the Orientation folder, the dialog's default object is North.
            App.Get<ComboBox>(dialog, "_folder").SelectedItem = "Orientation";
            App.Ok(dialog);
        });
        // The menu stays open after its item runs in the test, so it is closed by hand.
        app.Canvas.AddContextMenu.Close();
        Assert.Equal("North", Last(app).Name);
        // The clicked point becomes the object's location, not its centre. Locations are compared
        // as text.
        Assert.Equal(new Location(600, 450).ToString(), Last(app).Location.ToString());

        // A click point that the menu did not use, closed without a choice or with its dialog
        // cancelled, moves no later object.
        app.Mouse("OnMouseClick", MouseButtons.Right, new Point(150, 550));
        // Closed without a choice: the next object must go back to the middle.
        app.Canvas.AddContextMenu.Close();
        app.Click("_menuAddObject", App.Ok);
        // Same centre as the first car, so the point (150, 550) was not used.
        Assert.Equal(new Point(400, 300), Centre(Last(app)));
        app.Mouse("OnMouseClick", MouseButtons.Right, new Point(150, 550));
        // Add New... is chosen but its dialog is cancelled. The following Add Object must still
        // ignore the point.
        app.Answer(() => addNew.PerformClick(), App.Cancel);
        app.Click("_menuAddObject", App.Ok);
        app.Canvas.AddContextMenu.Close();
        Assert.Equal(new Point(400, 300), Centre(Last(app)));
    }

    [Fact]
    public void AddTextAddsTypedTextOnlyAndEditChangesIt()
    {
        using var app = new App();
        // Text that is only spaces adds nothing, so the count stays at the arrow's 1.
        app.Click("_menuAddText", Typed("  "));
        Assert.Equal(1u, app.Drawing.Objects.Count);
        app.Click("_menuAddText", Typed("Skid marks"));
        var text = Assert.IsType<TextArea>(Last(app));
        Assert.Equal("Skid marks", text.Text);

        // Leaves only the text selected, which is what the edit item acts on.
        app.Drawing.Selected.RemoveOthers(text);
        app.Click("_menuEditObject", Typed("Wet road"));
        Assert.Equal("Wet road", text.Text);
        // An edit counts as a change, so Save is enabled.
        Assert.True(app.Item("_menuSave").Enabled);

        // A double click (click count 2) at the text's centre opens the same text editor, answered
        // with "Ice".
        app.Answer(() => app.Mouse("OnMouseDoubleClick", MouseButtons.Left, Centre(text), 2), Typed("Ice"));
        Assert.Equal("Ice", text.Text);
    }

    [Fact]
    public void ImportScalesPictureDownToFit200By150()
    {
        var folder = App.NewFolder();
        var file = Path.Combine(folder, "photo.png");
        using (var photo = new Bitmap(400, 400))
        {
            photo.Save(file);
        }
        using var app = new App();
        // A file that is not a picture adds nothing. Mono's file dialog opens next in the folder of
        // the last file, and can lock up on a file there that looks like a picture, so it goes.
        var notPicture = Path.Combine(App.NewFolder(), "notpic.png");
        File.WriteAllText(notPicture, "not a picture");
        // App.Ok closes the error message that follows the failed import.
        app.Click("_menuImportImage", app.ChooseFile("_importImageDialog", notPicture), App.Ok);
        File.Delete(notPicture);
        Assert.StartsWith(CrashDraw.Properties.Resources.ErrorImportImage, Assert.Single(app.Messages));
        Assert.Equal(1u, app.Drawing.Objects.Count);

        app.Click("_menuImportImage", app.ChooseFile("_importImageDialog", file));
        var imported = Assert.IsType<ImportedDrawingObject>(Last(app));
        // 400 by 400 is scaled by the smaller of 200/400 and 150/400, which is 0.375, giving 150
        // by 150 and keeping the aspect ratio.
        Assert.Equal(new Size(150, 150), imported.Size);
    }

    [Fact]
    public void CutCopyAndPasteMoveObjectsPicturesAndText()
    {
        using var app = new App();
        var (car, _) = AddCarAndRoad(app);
        // Walks the menu tree depth first, each item before the items under it, so every nested
        // item is reached.
        static IEnumerable<ToolStripMenuItem> All(ToolStripItemCollection items) =>
            items.OfType<ToolStripMenuItem>().SelectMany(i => All(i.DropDownItems).Prepend(i));
        var shortcuts = All(App.Get<MenuStrip>(app.Main, "_menu").Items).Select(i => i.ShortcutKeys).Where(k => k != Keys.None).ToList();
        // No two menu items may share a shortcut key. Items without a shortcut are left out first.
        Assert.Equal(shortcuts.Count, shortcuts.Distinct().Count());

        app.Drawing.Selected.RemoveOthers(car);
        app.Click("_menuCopy");
        app.Click("_menuPaste");
        var pasted = Last(app);
        // Arrow, road, car and the pasted copy make 4.
        Assert.Equal(4u, app.Drawing.Objects.Count);
        Assert.NotSame(car, pasted);
        // The pasted copy becomes the only selection, so the cut below removes the copy.
        Assert.True(app.Drawing.Selected.ContainsOnly(pasted));

        app.Click("_menuCut");
        Assert.Equal(3u, app.Drawing.Objects.Count);
        app.Click("_menuPaste");
        // Pasting what was cut brings back an object named Car.
        Assert.Equal("Car", Last(app).Name);

        app.Click("_menuCopyAll");
        app.Click("_menuPaste");
        // Copy All puts a picture of the whole drawing on the clipboard. Pasted, it becomes an
        // imported picture scaled to fit 200 by 150.
        Assert.Equal(new Size(200, 150), Assert.IsType<ImportedDrawingObject>(Last(app)).Size);

        var text = Path.Combine(App.NewFolder(), "text.txt");
        File.WriteAllText(text, "Crosswalk");
        OtherProgramCopies(text);
        app.Click("_menuPaste");
        // Text copied by another program pastes as a text object.
        Assert.Equal("Crosswalk", Assert.IsType<TextArea>(Last(app)).Text);
    }

    /// <summary>
    /// Another program's copy: xclip puts the file on the X clipboard, as the type given.
    /// </summary>
    private static void OtherProgramCopies(string file, string type = "UTF8_STRING")
    {
        // -selection clipboard targets the clipboard rather than the primary selection, -t sets
        // the type offered, and -i reads the file. Output is redirected so it does not mix into
        // the test output.
        var start = new System.Diagnostics.ProcessStartInfo("xclip", $"-selection clipboard -t {type} -i \"{file}\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using (var xclip = System.Diagnostics.Process.Start(start)!)
        {
            xclip.WaitForExit();
        }
        // The window reads the clipboard twice a second.
        App.Wait(700);
    }

    [Fact]
    public void PasteTakesWhatAnotherProgramCopiedLast()
    {
        var folder = App.NewFolder();
        var text = Path.Combine(folder, "text.txt");
        File.WriteAllText(text, "Skid 12m");
        var picture = Path.Combine(folder, "picture.png");
        using (var b = new Bitmap(40, 30)) b.Save(picture);
        using var app = new App();

        // Mono can't read another program's picture, so there is nothing to paste.
        OtherProgramCopies(picture, "image/png");
        // An unreadable picture leaves nothing to paste, so the item is off and Paste reports
        // false.
        Assert.False(app.Item("_menuPaste").Enabled);
        Assert.False(app.Drawing.Paste());
        OtherProgramCopies(text);
        // After the text copy, the poll finds something to paste and turns the item on.
        Assert.True(app.Item("_menuPaste").Enabled);
        app.Click("_menuPaste");
        Assert.Equal("Skid 12m", Assert.IsType<TextArea>(Last(app)).Text);

        app.Click("_menuCopyAll");
        OtherProgramCopies(text);
        app.Click("_menuPaste");
        // The later text replaces the Copy All picture. Arrow plus two texts make 3, and no
        // picture was pasted.
        Assert.Equal(3u, app.Drawing.Objects.Count);
        Assert.IsType<TextArea>(Last(app));
    }

    [Fact]
    public void DuplicateCopiesSelectionBesideItOrSaysThereIsNoRoom()
    {
        using var app = new App();
        var (car, _) = AddCarAndRoad(app);
        app.Drawing.Selected.RemoveOthers(car);
        app.Click("_menuDuplicateObjectRight");
        // A right duplicate is placed one width to the right of the car.
        Assert.Equal(car.Location.OffsetX(car.Size.Width).ToString(), Last(app).Location.ToString());
        app.Click("_menuDuplicateObjectDown");
        // The down duplicate sits at the car's location shifted by one width and one height. It
        // was made below the right copy, which had become the selection.
        Assert.Equal(car.Location.Offset(car.Size.Width, car.Size.Height).ToString(), Last(app).Location.ToString());

        var count = app.Drawing.Objects.Count;
        // At x 750 there is no room for a copy to the right.
        car.Location = new Location(750, 0);
        app.Drawing.Selected.RemoveOthers(car);
        // App.Ok closes the no-room message. The object count must not change.
        app.Click("_menuDuplicateObjectRight", App.Ok);
        Assert.Equal(count, app.Drawing.Objects.Count);
        Assert.Equal(CrashDraw.Properties.Resources.ErrorDuplicateObjectSpace, Assert.Single(app.Messages));
    }

    [Fact]
    public void SelectAllTakesEveryObjectOrAllButRoadsOrOneFolder()
    {
        using var app = new App();
        var (car, road) = AddCarAndRoad(app);
        app.Click("_menuSelectAll");
        // Arrow, car and road make 3.
        Assert.Equal(3u, app.Drawing.Selected.Count);
        app.Click("_menuSelectAllNonRoads");
        Assert.False(app.Drawing.Selected.Contains(road));
        // Without the road, 2 remain: arrow and car.
        Assert.Equal(2u, app.Drawing.Selected.Count);
        var vehicles = ((ToolStripMenuItem)app.Item("_menuSelectAllType")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Vehicles...");
        vehicles.PerformClick();
        // The Vehicles folder holds the car but not the arrow.
        Assert.True(app.Drawing.Selected.ContainsOnly(car));
    }

    [Fact]
    public void EditReplacesSelectedObjectWhereItStood()
    {
        using var app = new App();
        var (car, _) = AddCarAndRoad(app);
        app.Drawing.Selected.RemoveOthers(car);
        app.Click("_menuEditObject", dialog =>
        {
            // Choosing Truck makes the edit replace the car with a new object rather than change
            // it.
            App.Get<ComboBox>(dialog, "_objectName").SelectedItem = "Truck";
            App.Ok(dialog);
        });
        Assert.False(app.Drawing.Objects.Contains(car));
        var truck = app.Drawing.Objects.Find("Truck")!;
        // The replacement keeps the old location, compared as text.
        Assert.Equal(car.Location.ToString(), truck.Location.ToString());

        // A picture has no library folder, so the next Add New... opens on the one used before.
        using var photo = new Bitmap(30, 20);
        var picture = ImportedDrawingObject.Create(photo);
        app.Drawing.Objects.Add(picture);
        app.Drawing.Selected.RemoveOthers(picture);
        app.Click("_menuEditObject", App.Ok);
        // The default of this dialog shows which folder it opened on.
        app.Click("_menuAddObject", App.Ok);
        Assert.Equal("Car", Last(app).Name);
    }

    [Fact]
    public void RemoveTakesSelectionAwayOnlyWhenConfirmed()
    {
        using var app = new App();
        var (car, _) = AddCarAndRoad(app);
        app.Drawing.Selected.RemoveOthers(car);
        // No keeps the car, and Yes removes it. Each attempt asks once.
        app.Click("_menuRemoveObject", App.Reply(DialogResult.No));
        Assert.True(app.Drawing.Objects.Contains(car));
        app.Click("_menuRemoveObject", App.Reply(DialogResult.Yes));
        Assert.False(app.Drawing.Objects.Contains(car));
        Assert.Equal(new[] { Resources().PromptRemove, Resources().PromptRemove }, app.Messages);
    }

    [Fact]
    public void SendToBackAndBringToFrontKeepRoadsUnderOtherObjects()
    {
        using var app = new App();
        var (car, road) = AddCarAndRoad(app);
        // The road was added last but comes first, so roads stay under everything else.
        Assert.Equal(new[] { "Straight", "North", "Car" }, app.Drawing.Objects.ToArray().Select(o => o.Name));
        app.Drawing.Selected.RemoveOthers(car);
        app.Click("_menuSendToBack");
        // Sending the car back puts it before the arrow but still after the road.
        Assert.Equal(new[] { "Straight", "Car", "North" }, app.Drawing.Objects.ToArray().Select(o => o.Name));
        app.Drawing.Selected.RemoveOthers(road);
        app.Click("_menuBringToFront");
        // Bringing the road to the front still leaves it first in Objects.
        Assert.Same(road, app.Drawing.Objects.GetFirstObject());
    }

    [Fact]
    public void PanelUnderCanvasRotatesAndScalesSelectionAboutItsCentre()
    {
        using var app = new App();
        var (car, _) = AddCarAndRoad(app);
        app.Drawing.Selected.RemoveOthers(car);
        var panel = App.Get<CrashDraw.Controls.RotationAndScalingPanel>(app.Main, "_rotationAndScaling");
        // Setting the slider applies at once. At 90 degrees the 40 by 90 car becomes 90 by 40
        // about the same centre.
        App.Get<TrackBar>(panel, "_rotation").Value = 90;
        Assert.Equal(90, car.Rotation.Value);
        Assert.Equal(new Size(90, 40), car.Size);
        Assert.Equal(new Point(400, 300), Centre(car));

        // The degrees180 button is found by name in the panel's controls. App.Call runs its
        // protected OnClick.
        App.Call(panel.Controls["degrees180"], "OnClick", EventArgs.Empty);
        Assert.Equal(180, car.Rotation.Value);
        // The rotation reset button sets the rotation back to 0.
        App.Get<Button>(panel, "_rotationButton").PerformClick();
        Assert.Equal(0, car.Rotation.Value);

        // At 50 percent, 40 by 90 becomes 20 by 45, and the centre stays at (400, 300).
        App.Get<TrackBar>(panel, "_scale").Value = 50;
        Assert.Equal(new Size(20, 45), car.Size);
        Assert.Equal(new Point(400, 300), Centre(car));
        // The scale reset button sets the scale back to 100.
        App.Get<Button>(panel, "_scaleButton").PerformClick();
        Assert.Equal(100, car.Scale.Value);

        // A held key repeats KeyDown but sends one KeyUp, which gives back the outline and the
        // other slider.
        var rotation = App.Get<TrackBar>(panel, "_rotation");
        // Three KeyDown calls stand in for a held key's repeats.
        for (var repeat = 0; repeat < 3; repeat++)
        {
            App.Call(rotation, "OnKeyDown", new KeyEventArgs(Keys.Right));
        }
        App.Call(rotation, "OnKeyUp", new KeyEventArgs(Keys.Right));
        Assert.False(app.Drawing.SuspendSelectedHighlights);
        Assert.True(App.Get<TrackBar>(panel, "_scale").Enabled);
    }

    [Fact]
    public void CanvasSelectsByClickAndRubberBandAndMovesByDragAndArrowKeys()
    {
        using var app = new App();
        var (car, road) = AddCarAndRoad(app);
        // A click on the car's centre selects only the car.
        app.Mouse("OnMouseClick", MouseButtons.Left, Centre(car));
        Assert.True(app.Drawing.Selected.ContainsOnly(car));
        // Down, click and up at an empty point, like a real click, clear the selection.
        app.Mouse("OnMouseDown", MouseButtons.Left, new Point(300, 450));
        app.Mouse("OnMouseClick", MouseButtons.Left, new Point(300, 450));
        app.Mouse("OnMouseUp", MouseButtons.Left, new Point(300, 450));
        Assert.False(app.Drawing.Selected.HasData);

        // A band dragged from (700, 590) up and left to (200, 200) encloses the car (380 to 420 by
        // 255 to 345) but not the road at y 100 or the arrow.
        app.Mouse("OnMouseDown", MouseButtons.Left, new Point(700, 590));
        app.Mouse("OnMouseMove", MouseButtons.Left, new Point(200, 200));
        app.Mouse("OnMouseClick", MouseButtons.Left, new Point(200, 200));
        app.Mouse("OnMouseUp", MouseButtons.Left, new Point(200, 200));
        Assert.True(app.Drawing.Selected.ContainsOnly(car));

        var before = car.Location;
        app.Mouse("OnMouseDown", MouseButtons.Left, Centre(car));
        // The first move at the press point starts the drag with no offset.
        app.Mouse("OnMouseMove", MouseButtons.Left, Centre(car));
        app.Mouse("OnMouseMove", MouseButtons.Left, new Point(430, 320));
        app.Mouse("OnMouseClick", MouseButtons.Left, new Point(430, 320));
        app.Mouse("OnMouseUp", MouseButtons.Left, new Point(430, 320));
        // Moving from (400, 300) to (430, 320) shifts the car by (30, 20).
        Assert.Equal(before.Offset(30, 20).ToString(), car.Location.ToString());

        // One Left arrow press moves the selection one pixel, from 30 to 29.
        App.Call(app.Canvas, "OnKeyDown", new KeyEventArgs(Keys.Left));
        App.Call(app.Canvas, "OnKeyUp", new KeyEventArgs(Keys.Left));
        Assert.Equal(before.Offset(29, 20).ToString(), car.Location.ToString());

        // A right click on the road selects it and opens the edit menu, whose Edit item is shown.
        app.Mouse("OnMouseClick", MouseButtons.Right, Centre(road));
        Assert.True(app.Drawing.Selected.ContainsOnly(road));
        Assert.True(app.Canvas.EditContextMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit").Visible);
        app.Canvas.EditContextMenu.Close();
    }

    [Fact]
    public void VehicleOptionsAndGhostRenderingFollowEditor()
    {
        using var app = new App();
        // Starts true so that the false asserted below can only come from the dialog.
        var ghostButtonAtOpen = true;
        app.Click("_menuAddObject", dialog =>
        {
            var options = App.Get<CrashDraw.Controls.VehicleOptionsPanel>(dialog, "_vehicleOptionsPanel");
            ghostButtonAtOpen = App.Get<Button>(options, "_ghostButton").Enabled;
            // Index 2 gives vehicle number 3.
            App.Get<ComboBox>(options, "_number").SelectedIndex = 2;
            App.Get<RadioButton>(options, "_witness").Checked = true;
            App.Get<CheckBox>(options, "_underline").Checked = true;
            App.Get<CheckBox>(options, "_ghosted").Checked = true;
            // Once Ghosted is ticked, the ghost button opens its own dialog. Brightness 60 is set
            // there.
            app.Answer(() => App.Get<Button>(options, "_ghostButton").PerformClick(), ghost =>
            {
                App.Get<TrackBar>(App.Get<CrashDraw.Controls.GhostControlsPanel>(ghost, "_controls"), "_brightness").Value = 60;
                App.Ok(ghost);
            });
            App.Ok(dialog);
        });
        Assert.False(ghostButtonAtOpen);
        var vehicle = Assert.IsType<Vehicle>(Last(app));
        Assert.Equal((VehicleInvolvements.Witness, 3, true, true, 60),
            (vehicle.Involvement, (int)vehicle.Number.Value, vehicle.UnderlineNumber, vehicle.Ghost, (int)vehicle.GhostColorCorrections.Brightness.Value));

        using var witness = Picture(vehicle);
        vehicle.Involvement = VehicleInvolvements.HitAndRun;
        using var hitAndRun = Picture(vehicle);
        // Witness and hit-and-run must render differently.
        Assert.NotEqual(Pixels(witness), Pixels(hitAndRun));
    }

    private static Bitmap Picture(DrawingObject o)
    {
        Bitmap? copy = null;
        // The copy is taken inside the callback and returned. The caller owns and disposes it.
        o.UseImage(image => copy = new Bitmap(image));
        return copy!;
    }

    private static string Pixels(Bitmap b) =>
        string.Concat(Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width).ToArgb().ToString("x")));

    [Fact]
    public void ConfigurationEditorRefusesSmallCanvasAndKeepsSettingsForNextRun()
    {
        var folder = App.NewFolder();
        var small = Path.Combine(folder, "small.png");
        var large = Path.Combine(folder, "large.png");
        using (var b = new Bitmap(300, 200)) b.Save(small);
        using (var b = new Bitmap(640, 480)) b.Save(large);

        using (var app = new App())
        {
            app.Click("_menuConfiguration", dialog =>
            {
                var chooser = dialog.Controls.Find("canvasButton", true).Single();
                var fileDialog = App.Get<OpenFileDialog>(dialog, "_canvasFileDialog");
                // The 300 by 200 picture is refused. App.Ok closes the message, which names the
                // 400 by 300 minimum as asserted below.
                app.Answer(() => App.Call(chooser, "OnClick", EventArgs.Empty), App.ChooseFile(fileDialog, small), App.Ok);
                // The 640 by 480 picture is accepted and sizes the canvas.
                app.Answer(() => App.Call(chooser, "OnClick", EventArgs.Empty), App.ChooseFile(fileDialog, large));
                App.Get<CheckBox>(dialog, "_canvasBorder").Checked = false;
                App.Get<TrackBar>(dialog, "_scale").Value = 150;
                App.Get<RadioButton>(dialog, "_south").Checked = true;
                App.Get<Label>(dialog, "_roadColor").BackColor = Color.Yellow;
                App.Ok(dialog);
            });
            Assert.Equal(string.Format(CrashDraw.Properties.Resources.ErrorCanvasImageTooSmallFormat, 400, 300), Assert.Single(app.Messages));
            Assert.Equal(new Size(640, 480), app.Canvas.Size);
        }

        using var next = new App(keepSettings: true);
        var c = Program.Configuration;
        Assert.Equal((large, false, 150, DrawingOrientations.South, Color.Yellow.ToArgb()),
            (c.CanvasFileName, c.CanvasBorder, (int)c.DrawingScale.Value, c.DrawingOrientation, c.RoadColor.ToArgb()));
        Assert.Equal(new Size(640, 480), next.Canvas.Size);
        // The orientation set to South decides the arrow of the new drawing.
        Assert.Equal("South", next.Drawing.Objects.GetFirstObject()!.Name);
    }

    [Fact]
    public void QuickObjectCreatorCopiesPictureOfChosenObject()
    {
        // Started with the QuickSwitch argument, the app opens the object editor as its window
        // instead of the main drawing window.
        using var app = new App(Program.QuickSwitch);
        var creator = Assert.IsType<DrawingObjectEditorForm>(app.Window);
        App.Get<Button>(creator, "_copyToClipboardButton").PerformClick();
        using var copied = ClipboardManager.GetImage();
        // The copied picture has the size of the object being edited.
        Assert.Equal(creator.Object.Size, copied.Size);
    }

    /// <summary>
    /// Both prompt texts are read from the program's resources so the expected messages match
    /// exactly.
    /// </summary>
    private static (string PromptSave, string PromptRemove) Resources() =>
        (CrashDraw.Properties.Resources.PromptSave, CrashDraw.Properties.Resources.PromptRemove);
}
