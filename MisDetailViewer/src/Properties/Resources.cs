using System.Drawing;
using System.Resources;

namespace MisDetailViewer.Properties
{
    /// <summary>
    /// The images of the form's buttons, kept in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MisDetailViewer.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap refresh
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh"); }
        }

        internal static Bitmap form_yellow_edit
        {
            get { return (Bitmap)ResourceManager.GetObject("form_yellow_edit"); }
        }
    }
}
