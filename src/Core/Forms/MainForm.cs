namespace Core.Forms;

/// <summary>
/// Base of a program's main window.
/// </summary>
public class MainForm : BaseForm
{
}
