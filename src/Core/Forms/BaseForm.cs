using Core.Extensions;

namespace Core.Forms;

/// <summary>
/// Base of the program's forms: message boxes, error display and the wait cursor.
/// </summary>
public class BaseForm : Form
{
    /// <summary>
    /// Moves the form to the middle of its screen's working area when none of it shows there.
    /// </summary>
    public void EnsureVisible()
    {
        var area = Screen.GetWorkingArea(this);
        if (!area.IntersectsWith(Bounds))
        {
            Location = new Point(area.Left + (area.Width - Width).Half(), area.Top + (area.Height - Height).Half());
        }
    }

    /// <summary>
    /// The control's text, trimmed when asked; null when nothing is left.
    /// </summary>
    public string? GetText(Control control, bool trim)
    {
        var text = control.Text;
        return Utility.StringOrNull(ref text, trim) ? text : null;
    }

    public void ShowError(string message, string? caption = null) =>
        ShowMessageBox(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

    /// <summary>
    /// Shows message with the exception's message below it, or with all its details when
    /// includeDetails is set. With close the box has only an OK button; otherwise it offers Retry
    /// and Cancel, and the answer is returned.
    /// </summary>
    public DialogResult ShowException(Exception exception, string message, string? caption = null, bool close = false, bool includeDetails = false) =>
        ShowMessageBox($"{message}\r\n\r\n{(includeDetails ? exception.ToString() : exception.Message)}", caption,
            close ? MessageBoxButtons.OK : MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);

    public DialogResult ShowMessageBox(string message, string? caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information) =>
        MessageBox.Show(this, message, caption ?? AppInfo.Title, buttons, icon);

    /// <summary>
    /// Shows the wait cursor while callback runs; what callback throws is passed on.
    /// </summary>
    public void ShowWaitCursor(Action callback)
    {
        var previous = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            callback();
        }
        finally
        {
            Cursor.Current = previous;
        }
    }
}
