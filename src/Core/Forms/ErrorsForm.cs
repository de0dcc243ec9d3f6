/*
 * Shows a non-empty Errors collection as one list row per message, adding a column of exception
 * messages when any entry carries an exception. Double-clicking a row opens details for that
 * entry.
 */
namespace Core.Forms
{
    public partial class ErrorsForm : Core.Forms.ModalForm
    {
        public ErrorsForm()
            => InitializeComponent();

        public ErrorsForm(Core.Collections.Errors errors, bool includeExceptions = true) : this()
        {
            // The designed size is captured before any rows are added, so it becomes the smallest
            // size the user can shrink the window to.
            MinimumSize = Size;

            if (!errors.HasErrors)
            {
                throw new System.InvalidOperationException();
            }

            if (includeExceptions)
            {
                // The parameter is reused as a flag. It ends up true only if some entry has a
                // non-null exception, and the callback returns false as soon as one is found.
                includeExceptions = false;
                errors.Enum((message, exception) =>
                {
                    if (exception != null)
                    {
                        includeExceptions = true;
                    }

                    return !includeExceptions;
                });
            }

            if (!includeExceptions)
            {
                // Index 1 is the "Additional Details" column, so when no entry has an exception
                // only the message column remains.
                _errors.Columns.RemoveAt(1);
            }

            var items = _errors.Items;

            errors.Enum((message, exception) =>
            {
                var item = items.Add(message);
                if (includeExceptions && exception != null)
                {
                    item.SubItems.Add(exception.Message);
                    // Storing the exception on the row lets ShowDetails choose between the
                    // exception view and the plain message view.
                    item.Tag = exception;
                }
            });

            _errors.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        private void ShowDetails(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var item = _errors.GetItemAt(e.Location.X, e.Location.Y);
            if (item == null)
            {
                return;
            }

            string message = item.Text;

            if (item.Tag is System.Exception exception)
            {
                ShowException(exception, message, null, true, true);
                return;
            }
            
            ShowError(message, null);
        }
    }
}
