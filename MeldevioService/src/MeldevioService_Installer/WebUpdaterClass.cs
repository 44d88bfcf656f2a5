using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MeldevioService_Installer
{
    /// <summary>
    /// Updates the service from the folder named by [MeldevioService] UpdateLocation in UserId.Sys:
    /// when the MeldevioService.exe there has a higher version than the running one, every file of
    /// that folder (but UserId.Sys) is copied into the service's folder.
    /// </summary>
    public class WebUpdaterClass
    {
        public enum UpdateState
        {
            NoUpdateLocation,
            NoNewVersion,
            Updated,
            Failed
        }

        private LogClass_ServiceInstaller mLog;

        public WebUpdaterClass(LogClass_ServiceInstaller log)
        {
            mLog = log;
        }

        public UpdateState PerformWebUpdate()
        {
            try
            {
                var connectionDataClass = new ConnectionDataClass_ServiceInstaller(mLog);
                connectionDataClass.GetConnectionData();
                string location = connectionDataClass.mUpdateLocation;
                if (location == "")
                    return UpdateState.NoUpdateLocation;

                Version version = typeof(WebUpdaterClass).Assembly.GetName().Version;
                string newExe = Path.Combine(location, "MeldevioService.exe");
                Version newVersion = File.Exists(newExe) ? AssemblyName.GetAssemblyName(newExe).Version : null;
                if (newVersion == null || newVersion <= version)
                {
                    mLog.Write(string.Format("MeldevioService_Installer.WebUpdaterClass.PerformWebUpdate(), no newer version at '{0}'; version {1} stays.", location, version), false);
                    return UpdateState.NoNewVersion;
                }

                foreach (string file in Directory.GetFiles(location))
                {
                    if (string.Equals(Path.GetFileName(file), "UserId.Sys", StringComparison.OrdinalIgnoreCase))
                        continue;
                    string target = Path.Combine(InstallInfoClass.ServiceStartPath, Path.GetFileName(file));
                    // A running program's files can be renamed but not overwritten.
                    if (File.Exists(target))
                    {
                        File.Delete(target + ".old");
                        File.Move(target, target + ".old");
                    }
                    File.Copy(file, target);
                }
                mLog.Write(string.Format("MeldevioService_Installer.WebUpdaterClass.PerformWebUpdate(), updated from version {0} to {1} from '{2}'.", version, newVersion, location), false);
                return UpdateState.Updated;
            }
            catch (Exception ex)
            {
                mLog.Write("MeldevioService_Installer.WebUpdaterClass.PerformWebUpdate(), update failed: " + ex.Message, false);
                return UpdateState.Failed;
            }
        }

        /// <summary>
        /// Starts a process that stops this service and starts it again, which then runs the
        /// installed files: under Windows through the service manager, under mono-service by
        /// ending this process and running its command line again.
        /// </summary>
        public void RestartService()
        {
            var connectionDataClass = new ConnectionDataClass_ServiceInstaller(mLog);
            connectionDataClass.GetConnectionData();
            mLog.Write(string.Format("MeldevioService_Installer.WebUpdaterClass.RestartService(), restarting service '{0}'.", connectionDataClass.mServiceName), false);

            Process process = Process.GetCurrentProcess();
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string commandLine = string.Join(" ", new[] { process.MainModule.FileName }.Concat(Environment.GetCommandLineArgs()).Select(a => "'" + a + "'"));
                Process.Start(new ProcessStartInfo("/bin/sh", string.Format("-c \"kill {0}; while kill -0 {0} 2>/dev/null; do sleep 1; done; exec {1}\"", process.Id, commandLine)) { UseShellExecute = false });
            }
            else
            {
                Process.Start(new ProcessStartInfo("cmd.exe", string.Format("/c net stop \"{0}\" & net start \"{0}\"", connectionDataClass.mServiceName)) { UseShellExecute = false, CreateNoWindow = true });
            }
        }
    }
}
