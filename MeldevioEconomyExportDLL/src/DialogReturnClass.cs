/*
 * Carries a dialog's string result together with how the dialog closed.
 */
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    public class DialogReturnClass
    {
        public string Result;
        public DialogResult DialogResult;
    }
}
