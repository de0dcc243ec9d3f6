[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests
{
    [Fact]
    public void Starts()
    {
        var form = CrashDraw.Program.CreateWindow(new string[0]);
        form.Show();
        Application.DoEvents();
        Assert.Equal(1u, CrashDraw.Program.ActiveDrawing.Objects.Count);
        Core.ClipboardManager.Copy(new Bitmap(10, 10));
        Assert.True(Core.ClipboardManager.HasImage);
        form.Dispose();
    }
}
