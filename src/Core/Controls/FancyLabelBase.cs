using Core.Extensions;
using System.Drawing.Drawing2D;

namespace Core.Controls;

/// <summary>
/// A label painted with a vertical gradient from its top colour to its bottom colour; large
/// labels use the large shared font and small ones the small shared font.
/// </summary>
public class FancyLabelBase : Label
{
    protected FancyLabelBase(Color textColor, Color topColor, Color bottomColor, bool large)
    {
        TopColor = topColor;
        BottomColor = bottomColor;
        ForeColor = textColor;
        Font = large ? SharedFontLarge : SharedFontSmall;
        TextAlign = ContentAlignment.MiddleLeft;
        SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
    }

    private Color BottomColor { get; }

    private Color TopColor { get; }

    public static Font SharedFontLarge { get; } = new("Segoe UI", 9.75f, FontStyle.Bold);

    public static Font SharedFontSmall { get; } = new("Segoe UI", 9f, FontStyle.Regular);

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        if (ClientRectangle.IsValid())
        {
            using var brush = new LinearGradientBrush(ClientRectangle, TopColor, BottomColor, 90f);
            e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
