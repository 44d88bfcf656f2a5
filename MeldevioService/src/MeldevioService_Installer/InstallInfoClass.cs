using System;
using System.IO;
using System.Reflection;

namespace MeldevioService_Installer
{
    public static class InstallInfoClass
    {
        /// <summary>
        /// The folder of the service program: that of the entry assembly (a service does not start
        /// in its own folder), or the application base when there is none.
        /// </summary>
        public static readonly string ServiceStartPath = Assembly.GetEntryAssembly() != null ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : AppDomain.CurrentDomain.BaseDirectory;
    }
}
