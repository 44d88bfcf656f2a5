using System.ServiceProcess;

using Microsoft.Win32.SafeHandles;
using CommonLibrary.Database.Logic.SystemMX;
using MeldevioService_Installer;


namespace MeldevioService
{
    public enum LogEntryType
    {
        letNone = 0,
        letInfo = 1,
        letDebug = 2,
        letWarning = 3,
        letError = 4
    };
    
}
