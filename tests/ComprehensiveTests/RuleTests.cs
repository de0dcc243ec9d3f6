/*
 * Checks the drawing, library, canvas-image, save and settings rules by driving the real types
 * through xUnit. Most tests open an App in a using declaration, so it is disposed when the test
 * returns, and build objects from library pictures through the Library helper. Several expected
 * values come from the sizes those pictures give: the canvas test shows the car needs 540 by 90
 * when placed at 500,0, so it is 40 wide and 90 high. Each fresh drawing also holds a "North"
 * object, which shows up in the selection and saved-drawing tests.
 */
using Core.Drawing;
using CrashDraw;
using CrashDraw.Collections;
using CrashDraw.Domain;
using CrashDraw.DrawingObjects;
using CrashDraw.Models;

/// <summary>
/// The rules that the program's jobs rest on, with the program started as Main starts it.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Builds a drawing object from the library picture with this name, so the test gets whatever
    /// subclass that picture yields, such as Road for "Intersection".
    /// </summary>
    private static DrawingObject Library(string name) => DrawingObject.Create(Program.ImageLibrary.Get(name));

    [Fact]
    public void ListPlacesNextObjectOrGroupAtPendingLocationAndKeepsRoadsFirst()
    {
        using var app = new App();
        // With render-order sorting on, the road added after the car still ends up first in the
        // list.
        var list = new DrawingObjectList { SortByRenderOrder = true };
        var car = Library("Car");
        // The pending location applies to the next add only: the car lands at 100,50, and the road
        // after it keeps 0,0.
        list.AddAtLocation = new Location(100, 50);
        Assert.True(list.Add(car));
        // Adding an object that is already in the list is refused.
        Assert.False(list.Add(car));
        var road = Library("Straight");
        list.Add(road);
        Assert.Equal("100,50", car.Location.ToString());
        Assert.Equal("0,0", road.Location.ToString());
        Assert.Equal(new[] { road, car }, list.ToArray());

        var group = new DrawingObjectList();
        var first = Library("Truck");
        first.Location = new Location(20, 10);
        var second = Library("Motorcycle");
        second.Location = new Location(120, 30);
        group.Add(first);
        group.Add(second);
        // The group is moved as a whole: the first member goes to 300,200 and the second keeps its
        // offset of 100,20, landing at 400,220.
        list.AddAtLocation = new Location(300, 200);
        list.Add(group);
        Assert.Equal(("300,200", "400,220"), (first.Location.ToString(), second.Location.ToString()));
        Assert.Null(list.AddAtLocation);
        // The group's members are found one by one, by point and by name in any letter case; a
        // point over no object gives null.
        Assert.Same(first, list.Find(new Location(310, 210)));
        Assert.Same(second, list.Find("MOTORCYCLE"));
        Assert.Null(list.Find(new Location(790, 590)));
    }

    [Fact]
    public void ReplaceKeepsPlaceInListAndLocation()
    {
        using var app = new App();
        var list = new DrawingObjectList();
        var car = Library("Car");
        car.Location = new Location(30, 40);
        list.Add(car);
        list.Add(Library("Truck"));
        var motorcycle = Library("Motorcycle");
        // The new object takes the old one's slot and location; a second replace of the same car
        // fails because it is no longer listed.
        Assert.True(list.Replace(car, motorcycle));
        Assert.Same(motorcycle, list.GetFirstObject());
        Assert.Equal("30,40", motorcycle.Location.ToString());
        Assert.False(list.Replace(car, Library("Car")));
    }

    [Fact]
    public void SelectionDropsObjectsRemovedFromDrawing()
    {
        using var app = new App();
        var car = Library("Car");
        app.Drawing.Objects.Add(car);
        // SelectAll picks up both the car and the drawing's own "North" object.
        app.Drawing.SelectAll();
        app.Drawing.Objects.Remove(car);
        Assert.Equal(new[] { "North" }, app.Drawing.Selected.ToArray().Select(o => o.Name));
        app.Drawing.Objects.Clear();
        Assert.False(app.Drawing.Selected.HasData);
    }

    [Fact]
    public void AdjustLocationPushesObjectBackOntoCanvas()
    {
        using var app = new App();
        var car = Library("Car");
        // Pushed in from each edge it overlaps: 790 becomes 760 and -5 becomes 0, so the 40-wide
        // car ends at 800; -30 becomes 0 and 590 becomes 510 for its height of 90.
        car.Location = new Location(790, -5);
        car.AdjustLocation();
        Assert.Equal("760,0", car.Location.ToString());
        car.Location = new Location(-30, 590);
        car.AdjustLocation();
        Assert.Equal("0,510", car.Location.ToString());
    }

    [Fact]
    public void DuplicateMakesNoCopyWhenOneWouldLeaveCanvas()
    {
        using var app = new App();
        var car = Library("Car");
        car.Location = new Location(700, 0);
        var truck = Library("Truck");
        truck.Location = new Location(760, 0);
        app.Drawing.Objects.Add(car);
        app.Drawing.Objects.Add(truck);
        app.Drawing.Selected.Add(car);
        app.Drawing.Selected.Add(truck);
        // The car's copy at 740 fits and is added and selected, which brings the count to 4 with
        // North. The truck's copy would leave the canvas, so none is made and the call reports
        // false.
        Assert.False(app.Drawing.DuplicateRight());
        Assert.Equal(4u, app.Drawing.Objects.Count);
        Assert.Equal("740,0", app.Drawing.Selected.GetFirstObject()!.Location.ToString());
        Assert.True(app.Drawing.DuplicateDown());
    }

    [Theory]
    [InlineData("Vehicles/_Car-10,20,30,40.png", "Car", true, 30)]
    [InlineData("Roads/Bend-a,b,c,d.png", "Bend-a,b,c,d", false, 0)]
    [InlineData("Orientation/_North.png", "North", true, 0)]
    public void LibraryPictureNameGivesNameDefaultAndLabelArea(string path, string name, bool isDefault, int labelWidth)
    {
        var image = new ImageLibraryImage(path);
        Assert.Equal((name, isDefault, labelWidth), (image.Name, image.IsDefault, image.LabelArea.Width));
        // The special-folder flag is worked out from the folder part of the path.
        Assert.Equal(ImageLibrary.IsSpecialFolder(Path.GetDirectoryName(path)), image.SpecialFolder);
    }

    [Fact]
    public void LibraryFindsFoldersDefaultsAndMissingPictures()
    {
        using var app = new App();
        var library = Program.ImageLibrary;
        // Finds a picture's folder from its name, in any letter case.
        Assert.Equal("Roads", library.FindFolder("straight"));
        Assert.Equal("Car", library.GetDefault("Vehicles").Name);
        Assert.Equal(new[] { "Car", "Motorcycle", "Truck" }, library.GetImages("Vehicles").Select(i => i.Name));
        var missing = library.Get("Unicycle");
        Assert.True(missing.IsMissing);
        Assert.Equal(CrashDraw.Properties.Resources.MissingImageName, missing.Name);
        Assert.Equal(ImageLibrarySpecialFolders.Roads, ImageLibrary.IsSpecialFolder("ROADS"));
        Assert.IsType<Road>(Library("Intersection"));
    }

    [Fact]
    public void CanvasImageMustBeReadableAndLargeEnoughForDrawing()
    {
        using var app = new App();
        var folder = App.NewFolder();
        // Writes a blank PNG of the given size into the test folder and returns its path.
        string Picture(int width, int height)
        {
            var file = Path.Combine(folder, $"{width}x{height}.png");
            using var b = new Bitmap(width, height);
            b.Save(file);
            return file;
        }
        var text = Path.Combine(folder, "notes.png");
        // A text file with a .png name must be rejected as unsupported.
        File.WriteAllText(text, "not a picture");
        Assert.Equal(CrashDraw.Properties.Resources.ErrorCanvasImageNotSupported, Configuration.TestCanvasImageFile(text));
        // One pixel short of 400 by 300 fails, and the message names that minimum.
        Assert.Equal(string.Format(CrashDraw.Properties.Resources.ErrorCanvasImageTooSmallFormat, 400, 300), Configuration.TestCanvasImageFile(Picture(400, 299)));
        Assert.Null(Configuration.TestCanvasImageFile(Picture(400, 300)));
        var car = Library("Car");
        car.Location = new Location(500, 0);
        app.Drawing.Objects.Add(car);
        // The image must also hold the objects already drawn: the car at 500,0 needs 540 by 90.
        Assert.Equal(string.Format(CrashDraw.Properties.Resources.ErrorCanvasImageTooSmallForDrawingFormat, 540, 90), Configuration.TestCanvasImageFile(Picture(500, 300)));
        Assert.Throws<NotSupportedException>(() => Program.Configuration.LoadCanvasImageFile(text));
    }

    [Fact]
    public void SavedDrawingOpensWithEveryObjectAsItWas()
    {
        using var app = new App();
        var road = Library("Intersection");
        road.Rotation = new Rotation(90);
        road.Scale = new ImageScale(50);
        var vehicle = (Vehicle)Library("Truck");
        vehicle.Location = new Location(200, 100);
        vehicle.Involvement = VehicleInvolvements.HitAndRun;
        vehicle.Number = new VehicleNumber(4);
        vehicle.UnderlineNumber = vehicle.Ghost = true;
        vehicle.GhostColorCorrections = new GhostColorCorrections(new Percent0(1), new Percent0(2), new Percent0(3));
        var follower = (Vehicle)Library("Car");
        using var photo = new Bitmap(30, 20);
        // One object of each kind is saved, together with the drawing's "North" object.
        foreach (var o in new DrawingObject[] { road, vehicle, follower, TextArea.Create("Skid"), ImportedDrawingObject.Create(photo) })
        {
            app.Drawing.Objects.Add(o);
        }
        var file = Path.Combine(App.NewFolder(), "drawing.crashDrawing");
        app.Drawing.Save(file);

        var opened = new Drawing(file);
        // The reopened list is in render order, with the road first and the "North" object second.
        Assert.Equal(new[] { typeof(Road), typeof(DrawingObject), typeof(Vehicle), typeof(Vehicle), typeof(TextArea), typeof(ImportedDrawingObject) }, opened.Objects.ToArray().Select(o => o.GetType()));
        static string Json(DrawingObject o) => System.Text.Json.JsonSerializer.Serialize(o.ToModel());
        // Comparing the serialized models checks every saved property, not just the types.
        Assert.Equal(app.Drawing.Objects.ToArray().Select(Json), opened.Objects.ToArray().Select(Json));
        // Index 3 is the car, which was given no ghost corrections, so it must still have none.
        Assert.Null(((VehicleModel)opened.Objects.ToArray()[3].ToModel()).GhostColorCorrections);
        Assert.True(opened.Objects.SortByRenderOrder);
    }

    [Fact]
    public void SettingsThatCannotBeUsedGiveDefaults()
    {
        var configuration = new Configuration { CanvasBorder = false, DrawingOrientation = DrawingOrientations.None, RoadColor = Color.Blue };
        // Rebuilding a configuration from its model must give back the same settings.
        var copy = new Configuration(configuration.ToModel());
        Assert.Equal(System.Text.Json.JsonSerializer.Serialize(configuration.ToModel()), System.Text.Json.JsonSerializer.Serialize(copy.ToModel()));

        // "Upward" is not a valid orientation, so loading falls back to North, and the missing
        // border setting reads as true.
        File.WriteAllText(Program.ConfigurationFileName, "{\"DrawingOrientation\":\"Upward\"}");
        using var app = new App(keepSettings: true);
        Assert.Equal(DrawingOrientations.North, Program.Configuration.DrawingOrientation);
        Assert.True(Program.Configuration.CanvasBorder);
    }

    [Fact]
    public void TextIsCutTo40CharactersAndEmptyTextReadsText()
    {
        using var app = new App();
        // Text longer than 40 characters is cut to 40.
        Assert.Equal(40, TextArea.Create(new string('x', 50)).Text.Length);
        var text = TextArea.Create("a");
        // Setting null text makes the area read "Text".
        text.Text = null!;
        Assert.Equal("Text", text.Text);
    }
}
