using System;
using Meldevio.Utilities;

namespace MeldevioService_Installer
{
    /// <summary>
    /// The settings in UserId.Sys (ConnectionDataClass), plus [MeldevioService] UpdateLocation:
    /// the folder holding a newer version of the service. A failure to read is logged.
    /// </summary>
    public class ConnectionDataClass_ServiceInstaller : ConnectionDataClass
    {
        public string mUpdateLocation = "";
        private LogClass_ServiceInstaller mLog;

        public ConnectionDataClass_ServiceInstaller(LogClass_ServiceInstaller log) : base(log)
        {
            mLog = log;
        }

        public new void GetConnectionData()
        {
            try
            {
                base.GetConnectionData();
                mUpdateLocation = GetValue(ReadIniFile(GetIniFileName()), "MeldevioService", "UpdateLocation");
            }
            catch (Exception ex)
            {
                mLog.Write("MeldevioService_Installer.ConnectionDataClass_ServiceInstaller.GetConnectionData(), " + ex.Message, false);
                throw;
            }
        }
    }
}
