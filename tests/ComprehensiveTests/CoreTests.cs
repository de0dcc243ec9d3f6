using System.Drawing.Drawing2D;
using System.Text;
using Core;
using Core.Collections;
using Core.DragDrop;
using Core.Exceptions;
using Core.Extensions;
using Core.IO;
using Core.Models;
using Core.Networking;
using Core.Patterns;
using Core.Text;
using Location = Core.Drawing.Location;

/// <summary>
/// The rules of the Core library.
/// </summary>
public class CoreTests
{
    [Fact]
    public void CorrectedRangeClampsIntoRangeAndComparesByValue()
    {
        // Arguments are minimum, maximum and value: 9 clamps down to 5 and -3 up to -1.
        Assert.Equal(5, new CorrectedRange<int>(-1, 5, 9).Value);
        Assert.Equal(-1, new CorrectedRange<int>(-1, 5, -3).Value);
        Assert.Equal(2, new CorrectedRange<int>(new CorrectedRange<int>(-1, 5, 2)).Value);
        Assert.True(new CorrectedRange<int>(0, 9, 4) == new CorrectedRange<int>(0, 9, 4));
        Assert.True(new CorrectedRange<int>(0, 9, 4) != new CorrectedRange<int>(0, 9, 5));
        Assert.True(new CorrectedRange<int>(0, 9, 4) != null);
        Assert.True((CorrectedRange<int>?)null == null);
        var value = new CorrectedRange<int>(0, 9, 4);
        // SetValue reports no change for a different instance that holds equal values.
        Assert.False(Utility.SetValue(ref value, new CorrectedRange<int>(0, 9, 4)));
    }

    [Fact]
    public void ChangedEventBaseRaisesOneEventForSuspendedBurst()
    {
        var changes = 0;
        var source = new ChangedEventBase();
        source.Changed += sender => changes++;
        source.FireChanged();
        Assert.Equal(1, changes);
        // Fires inside nested suspensions are held and raised once, when the outermost suspension
        // ends: the count goes from 1 to 2, not 3.
        source.SuspendChangeWhile(() =>
        {
            source.SuspendChangeWhile(() => source.FireChanged());
            source.FireChanged();
            Assert.Equal(1, changes);
        });
        Assert.Equal(2, changes);
        // A suspension with no fire inside raises nothing.
        source.SuspendChangeWhile(() => { });
        Assert.Equal(2, changes);
        // The exception passes through, and the suspension is still lifted afterwards.
        Assert.Throws<InvalidOperationException>(() => source.SuspendChangeWhile(() => throw new InvalidOperationException()));
        Assert.False(source.SuspendChange);
    }

    [Fact]
    public void BalancedCountNeverGoesBelowZero()
    {
        var count = new BalancedCount();
        // Change(true) returns the new count, so 1 + 2 - 1 = 2.
        Assert.Equal(2u, count.Change(true) + count.Change(true) - 1);
        Assert.Equal(1u, count.Decrement());
        count.Decrement();
        // Decrementing at zero throws rather than wrapping the unsigned count.
        Assert.Throws<InvalidOperationException>(() => count.Decrement());
        Assert.True(count.IsZero);
    }

    [Fact]
    public void ErrorsListNewestFirstAndShowAppExceptionMessages()
    {
        var errors = new Errors();
        var added = new List<string>();
        errors.Added += (message, exception) => added.Add(message);
        // With no errors the text is null, not empty.
        Assert.Null(errors.ToString());
        errors.Add("first");
        errors.Add("second", new AppException("shown instead"));
        // Entries are newest first by default and separated by a blank line. An AppException's
        // message replaces the text it was added with.
        Assert.Equal("shown instead\r\n\r\nfirst", errors.ToString());
        // Added gets the text as given, in the order of adding.
        Assert.Equal(new[] { "first", "second" }, added);
        errors.Enum((message, exception) => Assert.Null(exception));

        var inOrder = new Errors { ReverseOrder = false };
        inOrder.Add(new InvalidOperationException("one"));
        inOrder.Add("two");
        Assert.Equal("one\r\n\r\ntwo", inOrder.ToString());
        // The errors form refuses an empty list.
        Assert.Throws<InvalidOperationException>(() => new Core.Forms.ErrorsForm(new Errors()));
    }

    [Fact]
    public void EnumerationHelpersWalkInclusiveRangesAndStopEarly()
    {
        var numbers = Enumerable.Range(0, 10);
        var seen = new List<int>();
        // Both bounds are inclusive, so 2 to 4 yields three items.
        IEnumerableExtension.Enum(numbers, n => seen.Add(n), 2, 4);
        Assert.Equal(new[] { 2, 3, 4 }, seen);
        // Enum returns false as soon as the callback does, and true only after every item.
        Assert.False(IEnumerableExtension.Enum(numbers, n => n < 3));
        Assert.True(IEnumerableExtension.Enum(numbers, n => true));
        Assert.Equal(7, IEnumerableExtension.AtIndex(numbers, 7));
        // An index past the end gives the default, 0 here, instead of throwing.
        Assert.Equal(0, IEnumerableExtension.AtIndex(numbers, 10));
        Assert.Equal(9, IEnumerableExtension.Last(numbers));
        Assert.Equal(10, IEnumerableExtension.Count((System.Collections.IEnumerable)numbers));
        Assert.False(IEnumerableExtension.IsValid(new int[0]));
        Assert.True(IEnumerableExtension.Contains(numbers, 5));

        Assert.Equal("b,", IEnumerableExtension.ToSeparatedString(new object?[] { "a", null, "b", "A" }, ",", true, false, "a"));
        // A string is split on whitespace, and the trailing tab adds no empty item.
        Assert.Equal("a;b", IEnumerableExtension.ToSeparatedString("a b\t", ";", false, true));
        // An empty sequence gives null, not an empty string.
        Assert.Null(IEnumerableExtension.ToSeparatedString(new string[0]));
        Assert.Equal("$X,$Y", new[] { "X", "Y" }.ToDatabaseParameters());
    }

    [Fact]
    public void TextConversionsKeepTheirDocumentedRules()
    {
        // Only leading digits count, so 223.9 gives 223. ".22" has none and falls back to the
        // default 5.
        Assert.Equal(223, "223.9".ToNumber(0));
        Assert.Equal(5, ".22".ToNumber(5));
        Assert.Equal(7, "abc".ToNumber(7));
        Assert.Equal(1.5, "1.5".ToNumber(0.0));
        Assert.Equal("ab", "a1b".GetLetters());
        Assert.Equal("a", "a1b".GetLetters(stopAtFirstNonLetter: true));
        Assert.Equal("b", "a1b".GetLetters(1));
        // Only the first decimal point is kept: 1.2.3 gives 1.23.
        Assert.Equal("1.23", "1.2.3".GetNumbers(allowDecimal: true));
        Assert.Null("abc".GetNumbers());
        Assert.Equal(DateTime.MinValue, "junk".ToDateTime(throwException: false));
        // Bad text throws the base Exception type, which is matched exactly here.
        Assert.Throws<Exception>(() => "junk".ToDateTime());
        Assert.Equal(new DateTime(2026, 1, 2), "2026-01-02".ToDateTime());
        Assert.Equal("12.3", 12.30.ToStringEx(2));
        // A value that rounds to zero prints as 0, not 0.000.
        Assert.Equal("0", 0.0000000000001.ToStringEx(3));
        Assert.Equal(("0.5", "0"), (0.5.ToStringEx(2), 0.0001.ToStringEx(2)));
        Assert.Null(double.NaN.ToStringEx(2));
        // Both infinities count as close, while NaN is close to nothing.
        Assert.True(double.PositiveInfinity.AreClose(double.NegativeInfinity));
        Assert.False(1d.AreClose(double.NaN));
        // Halves round away from zero, so -2.5 gives -3 where Math.Round's default gives -2.
        Assert.Equal(-3d, (-2.5).RoundEx());
        // 300 is out of range for byte, so the fallback 9 is returned instead of a wrapped value.
        Assert.Equal((byte)9, 300.0.RoundToInteger<byte>(9));
        Assert.Equal(3, 7.Half());
        // Half truncates toward zero, so -7 gives -3, not -4.
        Assert.Equal(-3, (-7).Half());
        // The teens take th, so 11 and 212 do while 21 takes st. 0 and 111 also take th.
        Assert.Equal(new[] { "st", "nd", "rd", "th", "th", "st", "th", "th", "th" }, new ulong[] { 1, 2, 3, 4, 11, 21, 0, 111, 212 }.Select(n => n.Suffix()));
        Assert.Equal(int.MaxValue, uint.MaxValue.SafeInt());
        Assert.True(Color.WhiteSmoke.IsSame(Color.FromArgb(Color.WhiteSmoke.ToArgb())));
    }

    [Fact]
    public void TimeSpanTextLeavesOutZeroPartsAndFoldsDays()
    {
        var span = new TimeSpan(1, 2, 3, 4, 500);
        Assert.Equal("1 Day, 2 Hours, 3 Minutes, 4.500 Seconds", span.ToStringEx());
        // With days left out, the day folds into hours: 24 + 2 = 26.
        Assert.Equal("26 hours; 3 minutes; 4 seconds", span.ToStringEx(includeDays: false, includeMilliseconds: false, lowercase: true, seperator: "; "));
        // Under a second, the milliseconds print without a leading 0.
        Assert.Equal(".500 Seconds", TimeSpan.FromMilliseconds(500).ToStringEx());
        // The 300 ms drop with milliseconds off, and the zero seconds are left out.
        Assert.Equal("1 Minute", new TimeSpan(0, 0, 1, 0, 300).ToStringEx(includeMilliseconds: false));
        Assert.Equal(Constants.NA, TimeSpan.Zero.ToStringEx());
    }

    [Fact]
    public void UtilityNormalisesStringsAndReportsChanges()
    {
        string? s = "  a ";
        // Trims and reports whether anything is left, and whitespace alone becomes null.
        Assert.True(Utility.StringOrNull(ref s));
        Assert.Equal("a", s);
        s = " \t";
        Assert.False(Utility.StringOrNull(ref s));
        Assert.Null(s);

        var replaced = new List<string>();
        var field = "old";
        // The callback gets the old value, and only when the value actually changes.
        Assert.False(Utility.SetValue(ref field, "old", replaced.Add));
        Assert.True(Utility.SetValue(ref field, "new", replaced.Add));
        Assert.Equal(new[] { "old" }, replaced);
        // With true the comparison ignores case, so NEW counts as unchanged.
        Assert.False(Utility.SetValue(ref field!, "NEW", true));

        // Try hands back the caught exception instead of throwing, and null on success.
        Assert.IsType<FormatException>(Utility.Try(() => int.Parse("x"), false));
        Assert.Null(Utility.Try(() => { }));
        var nonce = Utility.CreateNonce(128);
        Assert.Equal(128, nonce.Length);
        // The nonce holds only characters that need no URL escaping.
        Assert.Equal(nonce, Uri.EscapeDataString(nonce));
        // Strings pair up as key then value, and a key left without a value gets null.
        Assert.Equal(new Dictionary<string, string?> { ["a"] = "1", ["b"] = null }, Utility.StringsToDictionary(new[] { "a", "1", "b" }));
    }

    [Fact]
    public void CsvReaderSplitsOutsideQuotesAndKeepsHeaders()
    {
        var reader = new CsvFileReader();
        var rows = new List<string?[]>();
        using var stream = new MemoryStream(Encoding.UTF8.GetBytes("Name,Note\n\na,\"b,c\"\n\"\",d\nlast,row\n"));
        // The blank line is skipped and a quoted empty field reads as null. Returning false after
        // the second row stops parsing, so "last,row" is never read.
        reader.Parse(stream, true, row => { rows.Add(row); return rows.Count < 2; });
        Assert.Equal(new[] { "Name", "Note" }, reader.Headers);
        Assert.Equal(new[] { new[] { "a", "b,c" }, new string?[] { null, "d" } }, rows);
        // Header lookup ignores case, and a missing header gives -1.
        Assert.Equal(1, reader.GetHeaderIndex("NOTE"));
        Assert.Equal(-1, reader.GetHeaderIndex("Other"));
    }

    public class Sample
    {
        public Color Color { get; set; }
        public double Value { get; set; }
    }

    [Fact]
    public void SerializerWritesColoursAlphaFirstAndBadNumbersAsZero()
    {
        var file = Path.Combine(App.NewFolder(), "sample.json");
        Serializer.ToFile(new Sample { Color = Color.FromArgb(128, 255, 0, 10), Value = double.NaN }, file);
        // Colours are written as "A,R,G,B" text.
        Assert.Contains("\"128,255,0,10\"", File.ReadAllText(file));
        var read = Serializer.FromFile<Sample>(file);
        Assert.Equal(Color.FromArgb(128, 255, 0, 10).ToArgb(), read.Color.ToArgb());
        // NaN is written so that it reads back as 0.
        Assert.Equal(0, read.Value);
        // A number given as a string is still read.
        Assert.Equal(2.5, Serializer.FromStream<Sample>(new MemoryStream(Encoding.UTF8.GetBytes("{\"Value\":\"2.5\"}"))).Value);
    }

    [Fact]
    public void ImagesTurnOntoTheirBoundingBoxAndScaleToFit()
    {
        using var image = new Bitmap(100, 40);
        // A 90 degree turn swaps width and height, 100x40 to 40x100, and the returned corners lie
        // inside the new box.
        using var turned = image.Rotate(90, out var corners, true, InterpolationMode.Bilinear);
        Assert.Equal(new Size(40, 100), turned.Size);
        Assert.All(corners, p => Assert.InRange(p.X, -0.01f, 40.01f));
        using var diagonal = new Bitmap(100, 100).Rotate(45, out _, false, InterpolationMode.Bilinear);
        // At 45 degrees the box grows to the diagonal: 100 × √2 ≈ 141.4, which comes out as 142.
        Assert.Equal(new Size(142, 142), diagonal.Size);
        Assert.Equal(new Size(200, 150), new Size(400, 300).Scale(new Size(200, 150)));
        // Fitting keeps the aspect ratio: 300x400 into 200x150 scales by 150/400 = 0.375, giving
        // 112.5, which is truncated to 112.
        Assert.Equal(new Size(112, 150), new Size(300, 400).Scale(new Size(200, 150)));
        Assert.Equal(new Size(50, 20), image.Size.ScalePercentage(50));
        using var scaled = image.Scale(new Size(10, 4), InterpolationMode.Bilinear);
        Assert.Equal(new Size(10, 4), scaled.Size);
        using var copied = image.ToBase64(System.Drawing.Imaging.ImageFormat.Png, 99).FromBase64();
        Assert.Equal(image.Size, copied.Size);
        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, ImageExtension.GetFormat("a.JPEG", System.Drawing.Imaging.ImageFormat.Png));
        // Inverted edges are swapped: left 7 and right 2 give x 2 and width 5.
        Assert.Equal(new Rectangle(2, 3, 5, 7), Rectangle.FromLTRB(7, 10, 2, 3).Normalize());
        // The corner is the centre minus half the size: 10 - 5 = 5 and 10 - 2 = 8.
        Assert.Equal(new Rectangle(5, 8, 10, 4), new Rectangle(0, 0, 10, 4).CenterAt(new Point(10, 10)));
    }

    [Fact]
    public void GhostColoursChangeBitmapInPlace()
    {
        using var image = new Bitmap(2, 2);
        using (var g = Graphics.FromImage(image)) g.Clear(Color.White);
        // The bitmap itself is changed, and alpha is left at 255.
        image.AdjustColors(1.1f, 0.44f, 1f);
        Assert.InRange(image.GetPixel(1, 1).R, 130, 145);
        Assert.Equal(255, image.GetPixel(1, 1).A);
    }

    private static void Raise(Control control, string method, EventArgs e) =>
        typeof(Control).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(control, new object[] { e });

    [Fact]
    public void KeyboardDragMovesOneStepInsideContainerAndCommitsOnKeyUp()
    {
        using var container = new Panel { Size = new Size(100, 100) };
        var drag = new KeyboardDragDrop(container, new Rectangle(0, 0, 10, 10));
        Location? committed = null;
        drag.Disposing += sender => committed = ((OperationBase)sender).Cancel ? null : ((OperationBase)sender).Offset;
        // At x 0, Left cannot move the rectangle out of the container.
        Raise(container, "OnKeyDown", new KeyEventArgs(Keys.Left));
        Raise(container, "OnKeyDown", new KeyEventArgs(Keys.Right | Keys.Shift));
        Raise(container, "OnKeyDown", new KeyEventArgs(Keys.Down));
        Raise(container, "OnKeyUp", new KeyEventArgs(Keys.Down));
        // The offset is committed on key up, when the operation disposes.
        Assert.Equal("0,1", committed?.ToString());

        var cancelled = new KeyboardDragDrop(container, new Rectangle(90, 90, 10, 10));
        // A 10-wide rectangle at 90 already touches the right edge at 100, so Right leaves the
        // offset at 0,0.
        Raise(container, "OnKeyDown", new KeyEventArgs(Keys.Right));
        Assert.Equal("0,0", cancelled.Offset.ToString());
        Raise(container, "OnKeyDown", new KeyEventArgs(Keys.Escape));
        Assert.True(cancelled.Cancel);
    }

    [Fact]
    public void MouseDragFollowsMouseAndEndsOnButtonUp()
    {
        using var form = new Form { ClientSize = new Size(200, 200) };
        var canvas = new Panel { Dock = DockStyle.Fill };
        form.Controls.Add(canvas);
        form.Show();
        var tracked = new List<string>();
        var drag = new MouseDragDrop(canvas, new Location(50, 50), new Rectangle(40, 40, 20, 20), new Bitmap(20, 20), (op, at) => tracked.Add(at.ToString()), new Bitmap(200, 200));
        var ended = false;
        drag.Disposing += sender => ended = !drag.Cancel;
        Raise(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 65, 45, 0));
        // The offset is the mouse minus the start point: 65 - 50 and 45 - 50.
        Assert.Equal("15,-5", drag.Offset.ToString());
        Raise(canvas, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 65, 45, 0));
        Assert.True(ended);
        // The callback gets the point where the button was released.
        Assert.Equal(new[] { "65,45" }, tracked);

        var band = new Rubberband(canvas, new Location(100, 100));
        Raise(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 80, 0));
        // Dragging up and left from 100,100 to 60,80 still yields a rectangle with positive size.
        Assert.Equal(new Rectangle(60, 80, 40, 20), band.LastRectangle);
        band.Dispose();
        // Disposing without a button up counts as cancelled.
        Assert.True(band.Cancel);
    }

    [Fact]
    public void DoubleBufferCopiesToTargetOnlyInsideItsRectangle()
    {
        using var target = new Bitmap(40, 40);
        using var g = Graphics.FromImage(target);
        using (var buffered = new Core.Drawing.DoubleBufferedGraphics(g, new Rectangle(10, 10, 20, 20)))
        {
            buffered.Graphics.Clear(Color.Red);
            // Drawing goes into the buffer, and the target is untouched until disposal.
            Assert.Equal(0, target.GetPixel(15, 15).A);
        }
        Assert.Equal(Color.Red.ToArgb(), target.GetPixel(15, 15).ToArgb());
        Assert.Equal(0, target.GetPixel(5, 5).A);
        using var direct = new Core.Drawing.DoubleBufferedGraphics(g, Rectangle.Empty);
        // An empty rectangle means no buffer, so drawing goes straight to the given Graphics.
        Assert.Same(g, direct.Graphics);
    }

    [Fact]
    public void UnitsAnglesAndCoordinatesConvert()
    {
        Assert.Equal(100, MathEx.FahrenheitToCelcius(212), 6);
        // The degrees' sign carries to the minutes: -10°30' is -10.5, not -9.5.
        Assert.Equal(-10.5, MathEx.DegreesMinutesSecondsToDecimal(-10, 30, 0));
        Assert.Equal(270, MathEx.NormalizeDegrees(-90));
        Assert.Equal(5, MathEx.NormalizeDegrees(725));
        Assert.Equal(0, MathEx.NormalizeDegrees(359.95));
        MathEx.PointOnCircle(0, 0, 10, 0, out var x, out var y);
        // Angle 0 points up, toward negative y, so radius 10 gives 0,-10.
        Assert.Equal((0, -10), (Math.Round(x, 6), Math.Round(y, 6)));
        // 1 mile in 1 minute is 60 mph, and a zero time gives 0 instead of dividing by zero.
        Assert.Equal(60, MathEx.DistanceToMilesPerHour(1, TimeSpan.FromMinutes(1)), 6);
        Assert.Equal(0, MathEx.DistanceToMilesPerHour(1, TimeSpan.Zero));
        Assert.Equal(5280, MathEx.MilesToFeet(1));

        // 0.2 degrees × 60 = 12 minutes, and the negative sign means south.
        Assert.Equal("0°12'00S", new Latitude(-0.2).ToDegreesMinutesSeconds());
        // Latitudes are clamped to 90.
        Assert.Equal(90, new Latitude(100).Value);
        Assert.Equal("Longitude: -73.5°", new Longitude(-73.5).ToString());
        var place = new LatitudeLongitude(40, -74);
        Assert.Equal(0, place.FeetBetween(new LatitudeLongitude(place)));
        // One degree of latitude is about 69 miles, roughly 364,000 feet.
        Assert.InRange(place.FeetBetween(new LatitudeLongitude(41, -74)), 360000, 370000);

        var area = Core.Drawing.LatitudeLongitudeArea.Create(new[] { new LatitudeLongitude(1, 1), new LatitudeLongitude(0.5, 1.5) }, 0);
        using var map = new Core.Drawing.MapImage(new Bitmap(1000, 1000), area);
        // Longitude 1 to 1.5 spans 1000 pixels, so 1.4 lies 0.4/0.5 = 0.8 across, at x 800.
        // Latitude 1 is the top edge, so y is 0.
        Assert.Equal(new Point(800, 0), map.GetPixelLocation(new LatitudeLongitude(1, 1.4)));
        map.InitializeCoordinates(new[] { new LatitudeLongitude(1, 1), new LatitudeLongitude(1, 1.001), new LatitudeLongitude(0.5, 1.5) });
        // The first two points are 0.001 apart, and three points give two rectangles here.
        Assert.Equal(2, map.Rectangles!.Count());
        Assert.Equal(3, map.Points!.Count());
    }

    [Fact]
    public void MinMaxAverageTracksBoundsAndRunningMean()
    {
        var values = new MinMaxAverage();
        // The first value is both the new minimum and the new maximum, and the flags are combined.
        Assert.Equal(MinMaxCalculator.AddDisposition.NewMinimum | MinMaxCalculator.AddDisposition.NewMaximum, values.Add(2));
        Assert.Equal(MinMaxCalculator.AddDisposition.NewMaximum, values.Add(4));
        Assert.Equal(MinMaxCalculator.AddDisposition.None, values.Add(3));
        Assert.Equal((2d, 4d, 3d), (values.Min, values.Max, values.Average));
    }

    [Fact]
    public void AsciiEncodingKeepsOneBytePerCharacter()
    {
        // The call returns how many singletons were created, 1 for this assembly.
        Assert.Equal(1, typeof(AsciiEncoding).Assembly.InitializeSingletons());
        var ascii = Singleton<AsciiEncoding>.Instance;
        // Each char maps to one byte by its code, so é stays 233 where Encoding.ASCII would give
        // ?.
        Assert.Equal(new byte[] { 65, 233 }, ascii.GetBytes("Aé"));
        Assert.Equal("Aé", ascii.GetString(new byte[] { 65, 233 }));
        Assert.Equal("bcd", ascii.GetString(Encoding.ASCII.GetBytes("abcde"), 1, 3, 2));
        // Empty bytes give null.
        Assert.Null(ascii.GetString(new byte[0]));
        Assert.True(AsciiEncoding.IsEncodingAscii("us-ASCII"));
        // A destination too small for the characters throws.
        Assert.Throws<ArgumentException>(() => ascii.GetBytes(new[] { 'a', 'b' }, 0, 2, new byte[1], 0));
    }

    [Fact]
    public void XmlSearchLooksAtChildrenBeforeGrandchildren()
    {
        var document = new System.Xml.XmlDocument();
        document.LoadXml("<root xmlns='urn:x'><a><speed>1</speed></a><speed>2</speed></root>");
        // Names match without case or namespace, and direct children are searched first, so 2 wins
        // over the nested 1.
        Assert.Equal(2, document.DocumentElement!.ChildNodeToNumber("SPEED", defaultValue: 0));
        Assert.Equal(7, document.DocumentElement.ChildNodeToNumber("none", defaultValue: 7));
        var added = document.DocumentElement.AddChildElement("note", "wet");
        // The new element takes its parent's namespace.
        Assert.Equal(("urn:x", "wet"), (added.NamespaceURI, document.DocumentElement.FindChildValue("note")));
    }

    [Fact]
    public void ParameterizedCommandNamesParametersAndTurnsBlankIntoNull()
    {
        using var command = new Core.Data.ParameterizedCommand<string, string>(new System.Data.SqlClient.SqlConnection(), "INSERT INTO {0} VALUES ({1})", "Crashes", new[] { "Place", "Time" });
        // {1} becomes the parameter names, each prefixed with $.
        Assert.Equal("INSERT INTO Crashes VALUES ($Place,$Time)", command.Command.CommandText);
        command.SetValue("Place", "  ");
        command.SetValue("Time", 5);
        // Blank text is stored as DBNull.
        Assert.Equal(DBNull.Value, ((System.Data.IDataParameter)command.Command.Parameters["$Place"]).Value);
        command.ClearValues();
        Assert.Equal(DBNull.Value, ((System.Data.IDataParameter)command.Command.Parameters["$Time"]).Value);
    }

    [Fact]
    public void OAuthScopesAndStateFollowTheirRules()
    {
        var token = new OAuthAccessToken { Scope = "read  write" };
        // The double space yields no empty scope.
        Assert.Equal(new[] { "read", "write" }, token.Scopes);
        Assert.True(token.HasScope("READ"));
        Assert.Equal("The required access right named 'delete' was not granted.",
            Assert.Throws<OAuthScopeNotAuthorizedException>(() => token.CheckScope(new[] { "read", "delete" })).Message);
        Assert.Contains("'ALL'", Assert.Throws<OAuthScopeNotAuthorizedException>(() => new OAuthAccessToken().CheckScope(new string[0])).Message);

        using var state = new OAuthState { PkceCodeVerifier = "short", PkceState = "short" };
        // Values that are too short are replaced: the verifier gets 128 characters and the state
        // 32.
        Assert.Equal((128, 32), (state.PkceCodeVerifier!.Length, state.PkceState.Length));
        // The challenge is base64url, with no +, / or padding.
        Assert.DoesNotMatch("[+/=]", state.PkceCodeChallenge);
        state.Save();
        // Not through AuthorizeFromQueryString: Mono's System.Web, once loaded, hides the
        // program's .config settings from ConfigurationManager, and other tests read them.
        OAuthAuthorizer.Authorize(state.PkceState, "granted");
        var restored = OAuthState.Restore()!;
        Assert.Equal(("granted", true, state.PkceCodeChallenge), (restored.AuthorizationCode, restored.IsAuthorized, restored.PkceCodeChallenge));
        OAuthAuthorizer.Authorize("other", "granted");
        // An unmatched state is recorded as denied.
        Assert.True(OAuthState.Restore()!.AuthorizationDenied);
        OAuthState.DeleteFile();
        Assert.Null(OAuthState.Restore());

        // The wait goes on while the file is missing for a poll, as while the other instance
        // saves it.
        using var authorizer = new OAuthAuthorizer("https://localhost/authorize?client_id=a", new Uri("https://localhost/token"), new[] { "read" });
        var polls = 0;
        Assert.True(authorizer.WaitForAuthorization(() =>
        {
            if (++polls == 1)
            {
                OAuthState.DeleteFile();
            }
            else
            {
                authorizer.State.Save();
                OAuthAuthorizer.Authorize(authorizer.State.PkceState, "granted");
            }
            return true;
        }));

        // The sign-in's link starts the program by its quoted path.
        Assert.True(WebHandlerRegistration.RegisterWebHandler());
        using (var command = Microsoft.Win32.Registry.CurrentUser.OpenSubKey($"SOFTWARE\\Classes\\{WebHandlerRegistration.ProtocolName}\\shell\\open\\command"))
        {
            Assert.Equal($"\"{Utility.GetApplicationExePath()}\" \"%1\"", command!.GetValue(""));
        }
        Assert.True(WebHandlerRegistration.UnregisterWebHandler());
    }

    [Fact]
    public void BingMapIsAskedForOverHttps()
    {
        var requestor = new WebRequestor();
        requestor.Requesting += (sender, client) => throw new AppException("No network in this test.");
        Assert.Null(requestor.GetBingMapImage("key", new Core.Drawing.LatitudeLongitudeArea(0, 0, 1, 1), new Size(100, 100)));
        Assert.Equal("https", requestor.Uri.Scheme);
    }

    private class Dialog : Core.Forms.ModalForm { }

    [Fact]
    public void ModalFormKeepsButtonsBottomRightAndReadsTrimmedText()
    {
        using var dialog = new Dialog { ClientSize = new Size(400, 300) };
        var ok = dialog.Controls.OfType<Button>().Single(b => b.Text == "OK");
        var cancel = dialog.Controls.OfType<Button>().Single(b => b.Text == "Cancel");
        Assert.Equal((168, 284, 260), (ok.Left, cancel.Left, ok.Top));
        dialog.ShowCancelButton = false;
        // Without Cancel, OK moves into Cancel's place.
        Assert.Equal(284, ok.Left);
        Assert.Equal("a b", dialog.GetText(new TextBox { Text = " a b " }, true));
        // Blank text reads as null.
        Assert.Null(dialog.GetText(new TextBox { Text = "  " }, true));
    }

    [Fact]
    public void ClipboardKeepsProgramDataUntilNextCopy()
    {
        var changes = 0;
        ClipboardManager.ChangedEvent.Changed += sender => changes++;
        using (var picture = new Bitmap(7, 3))
        {
            Assert.True(ClipboardManager.Copy(picture));
            ClipboardManager.AppData = "objects";
            Assert.Equal("objects", ClipboardManager.AppData);
            Assert.True(ClipboardManager.Copy(picture));
        }
        // A new copy clears the program data set before it.
        Assert.Null(ClipboardManager.AppData);
        using var pasted = ClipboardManager.GetImage();
        Assert.Equal(new Size(7, 3), pasted.Size);
        Assert.False(ClipboardManager.Copy(null));
        // Two copies and one AppData set make three changes, and the failed null copy raises none.
        Assert.Equal(3, changes);
    }

    [Fact]
    public void TabStripShowsOnFormAndClickedTabShowsOnlyItsPanel()
    {
        using var form = new Form();
        var one = new Panel { Name = "one" };
        var two = new Panel { Name = "two" };
        var strip = new Core.Controls.TabStrip { Width = 400, Tabs = new[] { "One", "Two" } };
        form.Controls.AddRange(new Control[] { strip, one, two });
        strip.SetAutoControls(new[] { one, two });
        form.Show();
        // Two tabs 150 wide, centred in 400: the second one spans x 200 to 350.
        Raise(strip, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 300, 10, 0));
        Assert.Equal((1, false, true), (strip.ActiveTab, one.Visible, two.Visible));
    }
}
