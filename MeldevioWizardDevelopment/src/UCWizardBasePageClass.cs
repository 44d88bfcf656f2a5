using System.Windows.Forms;

namespace Meldevio.Wizard.Development {
    /// <summary>
    /// Base class of the wizard pages: the UserControls placed on the container's TabPages and
    /// attached to the wizard nodes through their Tag.
    /// </summary>
    public class UCWizardBasePageClass : UserControl {
    }
}
