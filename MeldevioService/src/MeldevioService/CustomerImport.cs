using System;
using MeldevioService_Installer;
using ConnectionPool = Meldevio.ConnectionPool;

namespace MeldevioService
{
    /// <summary>
    /// Imports customers with the HOTELSETUP CustomerImportProfileID profile through the native
    /// MeldevioIntf.dll in the service's folder; the import's outcome text is logged.
    /// </summary>
    public class CustomerImport
    {
        public CustomerImport()
        {
            ConnectionPool.ConnectionPool.CreateDatabaseConnection();
            HOTELSETUP item = MeldevioDBClass.GetHotelSetupItem(new DataClassMeldevioDataContext(ConnectionPool.ConnectionPool.dbConnection), "CustomerImportProfileID");
            string profile = item != null ? item.KeyValue : "";
            MainClass.LogMeldevioService.Write(string.Format("MeldevioService.CustomerImport, importing customers with profile {0}.", profile), false);
            PiccasoIntfDllClass.Initialize(InstallInfoClass.ServiceStartPath);
            string result = PiccasoIntfDllClass.PifImportCustomers(profile);
            MainClass.LogMeldevioService.Write(string.Format("MeldevioService.CustomerImport, customer import done: {0}", result), false);
        }
    }
}
