using System.Windows.Forms;

namespace MisDetailViewer
{
    /// <summary>
    /// The package popup of the MIS grid: the package rows sharing a row's ProductWareLinkNumber,
    /// with the total of the package column (whose field the form chooses) in the footer.
    /// </summary>
    public partial class UserControlMisDetailPackage : UserControl
    {
        public UserControlMisDetailPackage()
        {
            InitializeComponent();
        }
    }
}
