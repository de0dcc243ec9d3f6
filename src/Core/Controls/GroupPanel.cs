using System.ComponentModel;

namespace Core.Controls;

/// <summary>
/// A panel with a header band, 25 pixels high, that shows HeaderText; children start below it.
/// </summary>
public class GroupPanel : Panel
{
    public const int HeaderHeight = 25;

    private string? _headerText;

    public GroupPanel()
    {
        // ResizeRedraw repaints the whole control on resize, so the header band, which spans the
        // full client width, is redrawn at the new width.
        SetStyle(ControlStyles.ResizeRedraw, true);
    }

    [DefaultValue(null)]
    public string? HeaderText
    {
        get => _headerText;
        set
        {
            if (Utility.SetValue(ref _headerText, value))
            {
                Invalidate();
            }
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
        // At 90 degrees the gradient runs top to bottom, from the lighter blue to the darker one.
        using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(header, Color.FromArgb(89, 135, 214), Color.FromArgb(4, 57, 148), 90f))
        {
            e.Graphics.FillRectangle(brush, header);
        }
        TextRenderer.DrawText(e.Graphics, HeaderText, FancyLabelBase.SharedFontLarge, header, Color.White,
            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
    }
}
