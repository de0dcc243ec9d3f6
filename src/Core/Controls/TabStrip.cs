/*
 * Draws a row of named tabs centred horizontally and selects a tab on left click. Changing the
 * active tab at run time shows the parent control paired with that tab by index, hides the other
 * paired controls and raises ActiveTabChanged. RecalcLayout stores the left edge in TabLeft.
 * GetTabArea derives each tab's rectangle from TabLeft, and both painting and hit testing use that
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Core.Extensions;

namespace Core.Controls;

public class TabStrip: SmallLabel
{
  private string[] _tabs
  ;
  private int _activeTab = -1
  ,           _edgeOffset = 4
  ,           _tabWidth = 150
  ;

  static TabStrip()
  {
    Format = new StringFormat(StringFormat.GenericTypographic) 
    {
      Alignment = StringAlignment.Center,
      LineAlignment = StringAlignment.Center,
      Trimming = StringTrimming.EllipsisCharacter
    };
  }

  public TabStrip()
  {
    // The default width fits two tabs, and MinimumSize keeps the control from shrinking below 300
    // by 30 unless MinimumSize is changed.
    Size = new Size(TabWidth * 2, 30);
    MinimumSize = Size;
  }

  [DefaultValue(-1)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public int ActiveTab
  {
    get => _activeTab;
    set 
    {
      // Clamped to -1..TabCount - 1, where -1 means no tab is active.
      var corrected = new Patterns.CorrectedRange<int>(-1, TabCount - 1, value);
      if (Utility.SetValue(ref _activeTab, corrected.Value))
      {
        // Outside run mode only the repaint below happens, with no visibility changes and no
        // event.
        if (Constants.IsRunMode)
        {
          if (Parent != null && AutoControls!.IsValid())
          {
            // Entry i of AutoControls pairs with tab i. The control at the active index is shown
            // and focused if it is a tab stop, and every other one is hidden.
            AutoControls!.Enum((name, index) => 
            {
               var control = GetAutoControl(name);
               if (index == _activeTab)
               {
                 control.Visible = true;
                 if (control.TabStop)
                   control.Focus();
               }
               else
               {
                 control.Visible = false;
               }
            });
          }
          ActiveTabChanged?.Invoke(this);
        }
        Refresh();
      }
    }
  }
  public event Action<TabStrip>? ActiveTabChanged
  ;
  public string[]? AutoControls { get; set; }

  [Browsable(false)]
  [DefaultValue(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public override bool AutoSize { get => false; set {} }

  [DefaultValue(4)]
  public int EdgeOffset
  {
    get => _edgeOffset;
    set 
    {
      // Clamped to 2..8 pixels, the size of the bevelled corners and of the drop of inactive tabs.
      var corrected = new Patterns.CorrectedRange<int>(2, 8, value);
      if (Utility.SetValue(ref _edgeOffset, corrected.Value))
        Refresh();
    }
  }

  public Control GetAutoControl(string name)
  {
    Control? result = null;
    // Finds the name in AutoControls, then fetches the parent's control by that name; the callback
    // returns false once a control is found. The result is null when the name is absent.
    AutoControls!.Enum((testName, index) =>
    {
       if (testName == name)
       {
         result = Parent!.Controls[AutoControls![index]];
       }
       return result == null;
    });
    return result!;
  }

  /// <summary>
  /// For example, with TabLeft 50 and TabWidth 150, tab 1 starts at x 200. Inactive tabs start
  /// EdgeOffset pixels lower, so the active tab stands taller.
  /// </summary>
  private Rectangle GetTabArea(int index) =>
    new Rectangle(
      TabLeft + index * TabWidth, 
      index == ActiveTab ? 0 : EdgeOffset, 
      TabWidth, 
      Height
    );

  public static StringFormat Format { get; }

  protected override void OnMouseClick(MouseEventArgs e)
  {
    if (e.Button == MouseButtons.Left)
    {
      for (int i = 0; i < TabCount; i++)
      {
        if (GetTabArea(i).Contains(e.Location))
        {
          ActiveTab = i;
          break;
        }
      }
    }
    base.OnMouseClick(e);
  }

  protected override void OnPaintBackground(PaintEventArgs e)
  {
    base.OnPaintBackground(e);
    if (TabCount > 0)
    {
      var g = e.Graphics;
      var rect = ClientRectangle;
      Tabs!.Enum((name, index) => 
      {
           var area = GetTabArea((int)index);
           // Outline of one tab with bevelled top corners, left open at the bottom.
           var points = new[]
           {
             new Point(area.Left, area.Bottom),
             new Point(area.Left, area.Top + EdgeOffset),
             new Point(area.Left + EdgeOffset, area.Top),
             new Point(area.Left + TabWidth - EdgeOffset, area.Top),
             new Point(area.Left + TabWidth, area.Top + EdgeOffset),
             new Point(area.Left + TabWidth, area.Bottom)
           };
           g.DrawLines(Pens.Black, points);
           g.DrawString(name, index == ActiveTab ? SharedFontLarge : SharedFontSmall, Brushes.Black, area, Format);
      });
      // The baseline is drawn on both sides of the active tab but not beneath it, so that tab
      // looks joined to the area below.
      if (ActiveTab != -1)
      {
        var area = GetTabArea(ActiveTab);
        g.DrawLine(Pens.Black, 0, rect.Bottom - 1, area.Left, rect.Bottom - 1);
        g.DrawLine(Pens.Black, area.Right, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
      }
    }
  }

  protected override void OnSizeChanged(EventArgs e)
  {
    RecalcLayout(false);
    base.OnSizeChanged(e);
  }

  private void RecalcLayout(bool refresh = true)
  {
    // Centres the tabs. For example, a 400 pixel width with two 150 pixel tabs gives 200 - 150 =
    // 50.
    TabLeft = ClientRectangle.HalfWidth() - (TabCount * TabWidth).Half();
    if (refresh)
      Refresh();
  }

  public void SetAutoControls(IEnumerable<Control> controls)
  {
    var names = new string[controls.Count()];
    controls.Enum((c, index) => 
    {
      names[index] = c.Name;
    });
    AutoControls = names;
  }

  private int TabLeft { get; set; }

  public string[]? Tabs
  {
    get => _tabs;
    set 
    {
      _tabs = value;
      RecalcLayout(false);
      // If the new list no longer reaches the active index, the first tab becomes active, or -1
      // when the list is empty.
      if (ActiveTab > TabCount - 1)
      {
        ActiveTab = TabCount > 0 ? 0 : -1;
      }
      Refresh();
    }
  }

  private int TabCount => _tabs == null ? 0 : _tabs.Length;

  [DefaultValue(150)]
  public int TabWidth
  {
    get => _tabWidth;
    set 
    {
      // Clamped to 50..500. A change recomputes TabLeft and repaints.
      var corrected = new Patterns.CorrectedRange<int>(50, 500, value);
      if (Utility.SetValue(ref _tabWidth, corrected.Value))
        RecalcLayout();
    }
  }

  /// <summary>
  /// Always empty and the setter ignores input, so captions come only from Tabs.
  /// </summary>
  [Browsable(false)]
  [DefaultValue(null)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public override string? Text { get => string.Empty; set {} }
}
