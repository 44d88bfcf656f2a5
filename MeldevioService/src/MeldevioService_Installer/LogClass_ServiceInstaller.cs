namespace MeldevioService_Installer
{
    /// <summary>
    /// The service's log, for the installer and the updater.
    /// </summary>
    public class LogClass_ServiceInstaller : MeldevioService.LogClass
    {
        public LogClass_ServiceInstaller(string logPath, string baseName) : base(logPath, baseName)
        {
        }
    }
}
