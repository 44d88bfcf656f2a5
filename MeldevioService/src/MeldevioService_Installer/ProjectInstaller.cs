using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.ServiceProcess;

namespace MeldevioService_Installer
{
    /// <summary>
    /// Run by ManagedInstallerClass.InstallHelper (SelfInstaller): registers the service under the
    /// name in UserId.Sys, started automatically as LocalSystem, or removes it.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller mProcessInstaller = new ServiceProcessInstaller();
        private ServiceInstaller mServiceInstaller = new ServiceInstaller();

        public ProjectInstaller()
        {
            var logger = new LogClass_ServiceInstaller(Path.Combine(InstallInfoClass.ServiceStartPath, @"Logs\MeldevioService"), "MeldevioService_Install");
            var connectionDataClass = new ConnectionDataClass_ServiceInstaller(logger);
            connectionDataClass.GetConnectionData();

            mProcessInstaller.Account = ServiceAccount.LocalSystem;
            mServiceInstaller.ServiceName = connectionDataClass.mServiceName;
            mServiceInstaller.DisplayName = connectionDataClass.mServiceName;
            mServiceInstaller.StartType = ServiceStartMode.Automatic;
            Installers.Add(mProcessInstaller);
            Installers.Add(mServiceInstaller);
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            // Started without arguments the program installs itself, so the service's command line
            // carries one.
            Context.Parameters["assemblypath"] = "\"" + Context.Parameters["assemblypath"] + "\" run";
            base.OnBeforeInstall(savedState);
        }
    }
}
