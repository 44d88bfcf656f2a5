/*
 * Installs or removes the executing assembly as a Windows service through ManagedInstallerClass,
 * talking to the user through message boxes. Before installing, Install reads a configured service
 * name and checks whether a service with that name already exists, ignoring case. If one does, the
 * user is asked to uninstall it first; declining, or a failed uninstall, throws an exception that
 * Install catches. Install and Uninstall report failure by returning false rather than throwing.
 */
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ServiceProcess = System.ServiceProcess;

namespace MeldevioService_Installer
{
    public static class SelfInstaller
    {
        /// <summary>
        /// Location is the file path of the assembly containing this class, which InstallHelper
        /// uses to find the installer components to run.
        /// </summary>
        private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// Check if there's an existing service installed
        /// </summary>
        private static bool DoUninstallService()
        {
            var logger = new LogClass_ServiceInstaller(Path.Combine(InstallInfoClass.ServiceStartPath, @"Logs\MeldevioService"), "MeldevioService_Install");
            var connectionDataClass = new ConnectionDataClass_ServiceInstaller(logger);
            connectionDataClass.GetConnectionData();

            // An empty configured name means there is nothing to compare against, so installation
            // goes ahead as if no old service existed.
            if (connectionDataClass.mServiceName == "") return false;

            var name = connectionDataClass.mServiceName;
            if (IsServiceInstalled(name))
            {
                DialogResult res = MessageBox.Show("It seems that a service named: '" + name + "' allready is installed." +
                                                                   "\r\nYou must uninstall the old service first, before installing a new one. Uninstall?",
                                                   @"Information", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (res == DialogResult.No)
                {
                    // This exception reaches the catch in Install, which turns it into a false
                    // result.
                    throw new System.Exception("Aborting the installation.");
                }

                if (Uninstall())
                    MessageBox.Show(@"Service uninstalled successfully!", @"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {
                    MessageBox.Show(@"An error occured while attempting to uninstall the service!", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new System.Exception("Aborting the installation.");
                }

                // True tells Install that an existing service was found and removed.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Install MeldevioService
        /// </summary>
        public static bool Install()
        {
            try
            {
                foreach (Form openForm in Application.OpenForms)
                    openForm.Cursor = Cursors.WaitCursor;

                if (!DoUninstallService())
                {
                    ManagedInstallerClass.InstallHelper(new[] { _exePath });
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uninstall MeldevioService
        /// </summary>
        public static bool Uninstall()
        {
            try
            {
                // The "/u" switch makes InstallHelper run the uninstall action on the same
                // assembly; any exception it throws becomes a false result.
                ManagedInstallerClass.InstallHelper(new[] { "/u", _exePath });
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if MeldevioService is installed
        /// </summary>
        public static bool IsServiceInstalled(string serviceName)
        {
            try
            {
                ServiceProcess.ServiceController[] serviceController = ServiceProcess.ServiceController.GetServices();
                foreach (ServiceProcess.ServiceController sc in serviceController)
                {
                    // The comparison ignores case, so a configured "Meldevio" matches an installed
                    // "MELDEVIO".
                    if (sc.ServiceName.ToLower() == serviceName.ToLower()) return true;
                }
            }
            catch (System.Exception ex)
            {
                // After the error is shown, the method falls through and reports the service as
                // not installed.
                MessageBox.Show(ex.Message);
            }

            return false;
        }
    }
}
