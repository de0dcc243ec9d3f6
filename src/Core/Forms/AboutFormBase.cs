namespace Core.Forms;

/// <summary>
/// Base of a program's About dialog.
/// </summary>
public class AboutFormBase : ModalForm
{
}
