using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Meldevio.Utilities;
using System.IO;
using System.Security.Principal;

namespace MeldevioService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
 
        static void Main(string[] args)
        {
            // No arguments means install. Exactly one argument of the form "/word" selects install
            // or uninstall, and any other "/word" does nothing. Every other argument list runs the
            // service itself.
            if (args != null && args.Length == 0)
            {
                // no command line arguments passed, handle as install
                MeldevioService_Installer.SelfInstaller.Install();
            }
            else if (args != null && args.Length == 1 &&
                    args[0].Length > 1 && args[0][0] == '/')
            {
                Application.UseWaitCursor = true;
                // install argument given, pass to SelfInstaller
                switch (args[0].Substring(1).ToLower())
                {
                    case "install":
                        MeldevioService_Installer.SelfInstaller.Install();
                        break;
                    case "uninstall":
                        MeldevioService_Installer.SelfInstaller.Uninstall();
                        break;
                }
            }
            else
            {
                // Full service
                ServiceMain thisService;

                 // widen the scope to respond to calls from outside code.
                ServiceBase[] ServicesToRun = new ServiceBase[] { thisService = new ServiceMain() };
                // Blocks until the service stops; the polling thread is then stopped so it does
                // not keep the process alive.
                ServiceBase.Run(ServicesToRun);

                if (thisService.mainClass != null)
                {
                    thisService.mainClass.StopPolling();
                }
            }
        }
    }

    public static class PiccasoIntfDllClass
    {
        private static IntPtr mDLL;


        public static void Initialize(string path)
        {
            // The native library is loaded only once per process; later calls keep the first
            // handle.
            if (mDLL == IntPtr.Zero)
                mDLL = DynWin32DllImport.LoadWin32Library(Path.Combine(path, "MeldevioIntf.dll"));
        }
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate string PifCustomerImportDelegate(string Profile);
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate string PifGetDefaultHotelSetupSettingDelegate(string SearchKey);

        /// <summary>
        /// Resolves the export on every call. Initialize must have run first so mDLL refers to the
        /// loaded library.
        /// </summary>
        public static string PifGetDefaultHotelSetupSetting(string SearchKey)
        {
            const string functionName = "PifGetDefaultHotelSetupSetting";
            IntPtr dllProcAddress = DynWin32DllImport.GetDllProcAddress(mDLL, functionName);
            PifGetDefaultHotelSetupSettingDelegate func = (PifGetDefaultHotelSetupSettingDelegate)Marshal.GetDelegateForFunctionPointer(
              dllProcAddress, typeof(PifGetDefaultHotelSetupSettingDelegate));
            // The delegate is declared StdCall and Unicode, so the native export must use that
            // convention and take and return wide strings.
            return func(SearchKey);
        }
        public static string PifImportCustomers(string Profile)
        {
            const string functionName = "PifImportCustomers";
            IntPtr dllProcAddress = DynWin32DllImport.GetDllProcAddress(mDLL, functionName);
            PifCustomerImportDelegate func = (PifCustomerImportDelegate)Marshal.GetDelegateForFunctionPointer(
              dllProcAddress, typeof(PifCustomerImportDelegate));
            return func(Profile);
        }
    }

    public static class SelroTorDLLClass
    {
        private static System.Reflection.Assembly mAssembly;


        public static void Initialize(string path)
        {
            System.Security.Permissions.FileIOPermission f = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.PermissionState.Unrestricted);
            string[] s = f.GetPathList(System.Security.Permissions.FileIOPermissionAccess.Read);
            f.AllFiles = System.Security.Permissions.FileIOPermissionAccess.AllAccess;
            try
            {
                // A failed demand is written to the console only, and loading continues.
                f.Demand();
            }
            catch (System.Security.SecurityException SecE)
            {
                Console.WriteLine(SecE.Message);
            }

            // Loaded only once; a different path on later calls is ignored.
            if (mAssembly == null)
                mAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(path, "SelroTor.dll"));
        }


        /// <summary>
        /// Uses late binding by type name and method name, so SelroTor.dll must expose a static
        /// TemplateExecuterClass.ExecuteTemplate(string, int, DateTime). A failure is logged and
        /// thrown on to the caller.
        /// </summary>
        public static void ExecuteTemplate(string templateName, int templateExportNumber, DateTime timeToExecute)
        {
            try
            {
                Type _type;
                _type = mAssembly.GetType("Meldevio.Economy.ExportDLL.TemplateExecuterClass");
                Object obj = _type.InvokeMember("ExecuteTemplate",
                                                System.Reflection.BindingFlags.InvokeMethod,
                                                null,
                                                null,
                                                new Object[] { templateName, templateExportNumber, timeToExecute });
            }
            catch (Exception e)
            {
                MainClass.LogMeldevioService.Write("MeldevioService.SelroTorDLLClass.ExecuteTemplate(), " + e.Message, false);
                throw;
            }
        }
    }

    /// <summary>
    /// A thin wrapper for Win32 interop calls.
    /// </summary>

    public static class DynWin32DllImport
    {
        #region Consts
        const string kernel32 = "Kernel32";
        /// <summary>
        /// This flag makes dependencies resolve from the loaded DLL's own folder rather than the
        /// folder of the process.
        /// </summary>
        const int LOAD_WITH_ALTERED_SEARCH_PATH = 8;
        #endregion
        #region DllImport (only three)
        [DllImport(kernel32, SetLastError = true)]
        static extern IntPtr LoadLibraryEx(string dllFilePath, IntPtr hFile, uint dwFlags);
        
        [DllImport(kernel32, SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr dllPointer);
        
        [DllImport(kernel32, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        static extern IntPtr GetProcAddress(IntPtr dllPointer, string functionName);
        #endregion
        #region Win32 Interop Methods
        /// <summary>
        /// Loads a Win32 DLL (which can be unmanaged code or .NET).
        /// </summary>
        /// <param name="dllFilePath">The file path to the DLL (this can be any DLL).</param>
        /// <returns>The native pointer handle to the DLL.</returns>
        public static IntPtr LoadWin32Library(string dllFilePath)
        {
            IntPtr dllPointer = LoadLibraryEx(dllFilePath, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);
            
            // A zero handle becomes an exception carrying the Win32 error code, so callers never
            // get a null library handle.
            if (dllPointer == IntPtr.Zero)
            {
                int dllError = Marshal.GetLastWin32Error();
                throw new ApplicationException(string.Format("There was an error during dll loading : {0}, error - {1}", dllFilePath, dllError));
            }
            
            return dllPointer;
        }

        /// <summary>
        /// Retrieves the native pointer for a given function in a DLL.
        /// </summary>
        /// <param name="dllPointer">The pointer to the DLL.</param>
        /// <param name="functionName">The exported function name of which to obtain the pointer to.</param>
        /// <returns>The pointer to the exported function (cast the return value to a function delegate).</returns>
        public static IntPtr GetDllProcAddress(IntPtr dllPointer, string functionName)
        {
            // Returns IntPtr.Zero when the export is missing; callers receive that value
            // unchecked.
            IntPtr address = GetProcAddress(dllPointer, functionName);
            return address;
        }
        #endregion
    }
}
