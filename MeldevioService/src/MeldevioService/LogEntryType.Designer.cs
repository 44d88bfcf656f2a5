using System.ServiceProcess;

using Microsoft.Win32.SafeHandles;
using MeldevioService_Installer;
using System;
using System.Threading;
using ConnectionPool = Meldevio.ConnectionPool;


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
    
    /// <summary>
    /// The service, named by [MeldevioService] ServiceName in UserId.Sys. Starting it starts the
    /// polling (MainClass), stopping it stops the polling.
    /// </summary>
    public class ServiceMain : ServiceBase
    {
        public MainClass mainClass;

        public ServiceMain()
        {
            ConnectionPool.ConnectionPool.connectionData.GetConnectionData();
            ServiceName = ConnectionPool.ConnectionPool.connectionData.mServiceName;
        }

        protected override void OnStart(string[] args)
        {
            MainClass.LogMeldevioService.Write(string.Format("MeldevioService.ServiceMain.OnStart(), service '{0}' starting from {1}.", ServiceName, InstallInfoClass.ServiceStartPath), false);
            // The constructor loads the data and starts the timer and the event thread.
            mainClass = new MainClass();
        }

        protected override void OnStop()
        {
            MainClass.LogMeldevioService.Write("MeldevioService.ServiceMain.OnStop(), service stopping.", false);
            if (mainClass != null)
                mainClass.StopPolling();
        }
    }

    /// <summary>
    /// A named auto-reset event, initially not signalled: any process opening the same name can
    /// Set it to wake the thread waiting in WaitForEvent.
    /// </summary>
    public class Named_Event
    {
        public const int INFINITE = Timeout.Infinite;

        private EventWaitHandle mEvent;
        private SafeWaitHandle mSafeHandle;
        public IntPtr _Handle;

        public Named_Event(string name, bool initialState)
        {
            mEvent = new EventWaitHandle(initialState, EventResetMode.AutoReset, name);
            mSafeHandle = mEvent.SafeWaitHandle;
            _Handle = mSafeHandle.DangerousGetHandle();
        }

        public void Set()
        {
            mEvent.Set();
        }

        /// <summary>
        /// True when the event was signalled within the timeout (milliseconds, INFINITE to wait
        /// without end).
        /// </summary>
        public bool WaitForEvent(int timeout)
        {
            return mEvent.WaitOne(timeout);
        }
    }
}
