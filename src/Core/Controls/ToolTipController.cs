/*
 * Wraps a ToolTip bound to one owner control, showing text on request and hiding it when the
 * pointer leaves the owner.
 */
using System.Windows.Forms;

namespace Core.Controls;

public class ToolTipController
{
  public ToolTipController(Control owner, string title)
  {
    Owner = owner;
    ToolTip = new()
    {
      AutomaticDelay = 0,
      ToolTipIcon = ToolTipIcon.Info,
      ToolTipTitle = title,
      UseAnimation = false,
      UseFading = false
    };
    Owner.MouseLeave += (s,e) => Hide();
  }

  public void Hide()
  {
    ToolTip.Hide(Owner);
    // Clears every text registered with this ToolTip as well as hiding it.
    ToolTip.RemoveAll();
  }

  private Control Owner { get; }

  public void Show(string text)
  {
    // Show is called only when GetToolTip for Owner returns something other than text.
    if (ToolTip.GetToolTip(Owner) != text)
    {
      ToolTip.Show(text, Owner);
    }
  }

  public ToolTip ToolTip { get; }
}
