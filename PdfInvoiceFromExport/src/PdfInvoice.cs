/*
 * Writes one invoice PDF per row of exported CSV files by calling a native library that is loaded
 * at run time. Execute reads column indexes, the library path and the output folder from template
 * items and checks them, then loads the library and walks every line of every file. Each row that
 * names a .pdf file goes to one of two native exports. The bill-number export is used when the
 * template keys invoices by bill and hotel number, and the other when it keys them by invoice
 * primary key. LibHandle holds the loaded module for LoadPdfFunctionFromStdDll, the two call
 * wrappers and FreePdfStdDll, so loading must come before any row and the release runs in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Meldevio.Economy.ExportDLL;
using System.Text.RegularExpressions;
using System.IO;

namespace PdfInvoiceFromExport
{
    public class PdfInvoice : AppsBaseClass
    {

        /// <summary>
        /// The handle of the loaded PDF library
        /// </summary>
        private int LibHandle = 0;

        /// <summary>
        /// Signature of the library's Invoice2Device export. The status comes back through the out
        /// parameter, and the path is marshalled as a BSTR rather than an ANSI string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private delegate int Invoice2Device(
                                           out int AStatusCode,
                            int APkInvoice, // Inv.Invoice primary key
            int AFileType,
                                [MarshalAs(UnmanagedType.BStr)]
                        string APath);

        /// <summary>
        /// Same shape as Invoice2Device, but it names the invoice by a bill number and hotel number
        /// pair instead of one key.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private delegate int Invoice2DeviceOld(
                                           out int AStatusCode,
         int ABillNumber, // BillNumber in Meldevio
         int AHotelNumber,
            int AFileType,
                                [MarshalAs(UnmanagedType.BStr)]
                        string APath);

        /// <summary>
        /// Returns 0 on failure, which LoadPdfFunctionFromStdDll turns into an exception.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern int LoadLibrary(
            [MarshalAs(UnmanagedType.LPStr)]string lpLibFileName);

        [DllImport("kernel32.dll")]
        static extern IntPtr GetProcAddress(int hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);

        [DllImport("kernel32.dll")]
        static extern bool FreeLibrary(int hModule);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibraryAndExitThread")]
        static extern bool FreeLibraryAndExitThread(int hModule, int dwExitCode);

        /// <summary>
        /// These settings are the App's own items shown in the user interface. Execute never reads
        /// them. It reads the template items by name instead.
        /// </summary>
        public override List<UserInterfaceItemClass> UserInterfaceItems
        {
            // Builds a new list on each get, so changes made to a returned list are not kept.
            // Every item starts with its UserValue equal to its DefaultValue.
            get
            {
                List<UserInterfaceItemClass> Temp = new List<UserInterfaceItemClass> {         
                new UserInterfaceItemClass() {  Name = "Agreement Number", ID = "040A6E3D-EEF6-4987-A46A-C7E2D36F777D", Type =  UserInterfaceItemType.Int,UserValue= Convert.ToString(0),	DefaultValue = Convert.ToString(0), Group = "E-conomic app",Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.App},
                new UserInterfaceItemClass() {  Name = "User Name", ID = "33701C3C-98D7-4D01-A475-FE323E7F094E", Type =  UserInterfaceItemType.String,UserValue= "",	DefaultValue = "", Group = "E-conomic app",Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.App},
                new UserInterfaceItemClass() {  Name = "Password", ID = "336E5464-2624-4323-ACD8-0592D5941FFC", Type =  UserInterfaceItemType.Password,UserValue= "",	DefaultValue = "", Group = "E-conomic app",Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.App},
                new UserInterfaceItemClass() {  Name = "Cashbook bookkeeping name", ID = "BF664E73-B1C9-4B63-9762-255221846AB4", Type =  UserInterfaceItemType.String,UserValue= "Daglig",	DefaultValue = "Daglig", Group = "E-conomic app",Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.App},
                new UserInterfaceItemClass() {  Name = "Cashbook invoice name", ID = "BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E", Type =  UserInterfaceItemType.String,UserValue= "Daglig",	DefaultValue = "Daglig", Group = "E-conomic app",Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.App}
            };
                return Temp;
            }
        }

        public override void Execute(EconomyExportBase eeb, List<string> fileList)
        {
            // Splits on a comma only when an even number of quotes follows it, so commas inside
            // quoted fields are kept. For a,"b,c",d.pdf the first comma has two quotes after it
            // and splits. The second has one and does not. The third has none and splits, giving
            // a, "b,c" and d.pdf before the quotes are stripped.
            Regex CSVParser = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))", RegexOptions.Compiled);

     

            // Mode flags and column items are looked up by name in the export's template. Only
            // each flag's DefaultValue is compared below, so a user value on a flag has no effect.
            UserInterfaceItemClass UsesBillNumber = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("UseBillNumber");
            UserInterfaceItemClass usepkInvoice = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("UsePkInvoice");
            UserInterfaceItemClass pkInvoiceColoumn = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("PkInvoiceColoumn");
            // Column numbers are zero-based indexes into the split row. -1 marks a column that has
            // not been configured.
            int PkInvoiceColoumnNumber = -1;
            if (usepkInvoice.DefaultValue.ToLower() == "true" && pkInvoiceColoumn != null)
            {
                try
                {
                    // The template default is parsed first, and a non-blank user value replaces
                    // it. Either failing to parse becomes the exception below.
                    PkInvoiceColoumnNumber = int.Parse(pkInvoiceColoumn.DefaultValue.Trim());
                    if (pkInvoiceColoumn.UserValue.Trim() != "")
                    {
                        PkInvoiceColoumnNumber = int.Parse(pkInvoiceColoumn.UserValue.Trim());
                    }
                }
                catch
                {
                    throw new Exception(("Coloumnnumber for PkInvoiceColoumn is missing or is not a integer."));
                }
            }

            UserInterfaceItemClass BillNumberColoumn = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("BillNumberColoumn");
            int BillNumberColoumnNumber = -1;
            // The bill number and hotel number columns are read only in bill-number mode. In the
            // other mode both stay at -1, which the check further down allows.
            if (UsesBillNumber.DefaultValue.ToLower() == "true" && BillNumberColoumn != null)
            {
                try
                {
                    BillNumberColoumnNumber = int.Parse(BillNumberColoumn.DefaultValue.Trim());
                    if (BillNumberColoumn.UserValue.Trim() != "")
                    {
                        BillNumberColoumnNumber = int.Parse(BillNumberColoumn.UserValue.Trim());
                    }
                }
                catch
                {
                    throw new Exception(("Coloumnnumber for BillNumber is missing or is not a integer."));
                }

            }

            int HotelNumberColoumnNumber = -1;
            UserInterfaceItemClass HotelNumberColoumn = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("HotelNumberColoumn");
            if (UsesBillNumber.DefaultValue.ToLower() == "true" && HotelNumberColoumn != null)
            {
                try
                {
                    HotelNumberColoumnNumber = int.Parse(HotelNumberColoumn.DefaultValue.Trim());
                    if (HotelNumberColoumn.UserValue.Trim() != "")
                    {
                        HotelNumberColoumnNumber = int.Parse(HotelNumberColoumn.UserValue.Trim());
                    }
                }
                catch
                {
                    throw new Exception(("Coloumnnumber for HotelNumber is missing or is not a integer."));
                }
            }

            // Bill-number mode needs both columns. A missing template item leaves its index at -1,
            // so an absent item also stops the run here.
            if (UsesBillNumber.DefaultValue.ToLower() == "true" && (HotelNumberColoumnNumber == -1 || BillNumberColoumnNumber == -1))
            {
                   throw new Exception("UseBillNumber is true in template, but HotelNumberColumn or BillNumberColumn is not defined correct in template.");
            }

            if (usepkInvoice.DefaultValue.ToLower() == "true" && PkInvoiceColoumnNumber == -1)
            {
                    throw new Exception("UsePkInvoice is true int template, but PkInvoiceColumn is not defined correct in template.");
            }

         

            // The library path and the output folder both follow the same rule: template default
            // first, replaced by a non-blank user value.
            UserInterfaceItemClass PdfDllToLoad = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("PdfDllToLoad");
            if (PdfDllToLoad == null)
            {
                throw new Exception(("PdfDllToLoad is missing in template"));
            }
            string dllToLoad = PdfDllToLoad.DefaultValue;
            if (PdfDllToLoad.UserValue.Trim() != "")
            {
                dllToLoad = PdfDllToLoad.UserValue;
            }
            
            
            
            UserInterfaceItemClass InvoicePdfPath = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("InvoicePdfPath");
            if (InvoicePdfPath == null)
            {
                throw new Exception(("InvoicePdfPath is missing in template"));
            }
            string rootPath = "";
            rootPath = InvoicePdfPath.DefaultValue;
            if (InvoicePdfPath.UserValue.Trim() != "")
            {
                rootPath = InvoicePdfPath.UserValue;
            }
              
            // This check runs before the library is loaded, so a missing or empty folder fails
            // without touching native code.
            if (!Directory.Exists(rootPath))
            {
                throw new Exception(string.Format("Path {0} do not exists.",rootPath));
            }

       
            // The library is loaded once the output folder is checked, and the finally block
            // releases it on every path that gets this far, including an exception from any row.
            LoadPdfFunctionFromStdDll(dllToLoad);
            // Invoices the printer could not write; the others are still printed, then the run fails.
            List<string> failed = new List<string>();
            try
               {
               
                foreach (string file in fileList)
                {
                    foreach (string line in File.ReadLines(file))
                    {
                        // Quotes are removed only after splitting, because the split depends on
                        // them to tell separators from commas inside fields.
                        string[] column = CSVParser.Split(line);
                        for (int r = 0; r < column.Length; r++)
                        {
                            column[r] = column[r].Replace("\"", "");
                        }
                        // Takes the first field containing ".pdf" as the output file name. A row
                        // without one, such as a header line, names no invoice and is skipped.
                        var Filename = column.Where(x => x.Contains(".pdf")).FirstOrDefault()?.Replace("\"", "");
                        if (Filename == null) continue;
                        // The name found in the row is joined to the folder with a backslash. A
                        // folder of C:\Out and a field of 1001.pdf give C:\Out\1001.pdf.
                        Filename = rootPath + "\\" + Filename;
                        // Bill-number mode is tested first, so it wins when the template sets both
                        // flags.
                        if (UsesBillNumber.DefaultValue.ToLower() == "true")
                        {
                            // A non-numeric value or a column index past the row's end throws
                            // outside the inner try. That ends the whole run instead of being
                            // added to failed, and finally still frees the library.
                            int BillNumber = int.Parse(column[BillNumberColoumnNumber]);
                            int HotelNumber = int.Parse(column[HotelNumberColoumnNumber]);
                            try
                            {
                                // A failed invoice is counted so it does not stop the rest; the
                                // run fails after the last row.
                                CallInvoice2DeviceOld(BillNumber, HotelNumber, 7, Filename);
                            }
                            catch (Exception ex) { failed.Add(Filename + ": " + ex.Message); }
                        }
                        else if (usepkInvoice.DefaultValue.ToLower() == "true")
                        {
                            int pkInvoice = int.Parse(column[PkInvoiceColoumnNumber]);
                            try
                            {
                                CallInvoice2Device(pkInvoice, 7, Filename);
                            }
                            catch (Exception ex) { failed.Add(Filename + ": " + ex.Message); }
                        }
                        else
                        {
                            // This is reached only on the first row that names a .pdf file. A file
                            // without such rows finishes with no error even when neither flag is
                            // set.
                            throw new Exception("Neither UsePkInvoice or UseBillNumber is true. Pdf processing is stop.");
                        }
                    }
                }
                if (failed.Count > 0)
                {
                    // With two failures the message reads "2 invoice PDF(s) not written: a; b",
                    // where each entry is the full path and the native error text.
                    throw new Exception(string.Format("{0} invoice PDF(s) not written: {1}", failed.Count, string.Join("; ", failed)));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                FreePdfStdDll();
            }
        }
       
        private void LoadPdfFunctionFromStdDll(string pdfDllToLoad)
        {
            // An empty setting falls back to InterfaceMeldevio.dll, which File.Exists then looks up
            // relative to the current working directory.
            if (pdfDllToLoad == string.Empty) pdfDllToLoad = "InterfaceMeldevio.dll";
            // File.Exists needs a full path or one relative to the working directory. LoadLibrary
            // is therefore only tried on a file found that way, not through its own search path.
            if (!File.Exists(pdfDllToLoad))
            {
                throw new Exception(string.Format("{0} do not exists is missing in template", pdfDllToLoad));
            }
          
           LibHandle = LoadLibrary(pdfDllToLoad);
            if (LibHandle == 0) throw new Exception(string.Format("Could not load library {0}", pdfDllToLoad));
        }

        private void FreePdfStdDll()
        {
            try
            {
                bool notFreed;
                // Each successful FreeLibrary drops one load reference on the module. The loop
                // ends at the first call that returns false, once the handle no longer names a
                // loaded module.
                do
                {
                    notFreed = FreeLibrary(LibHandle);
                }
                while (notFreed);
                // Asks the runtime to release COM wrappers that are no longer used in the current
                // context. The empty catch keeps any error here from hiding an exception already
                // leaving Execute.
                Marshal.CleanupUnusedObjectsInCurrentContext();
            }
            catch{ }
            
        }

        /// <summary>
        /// Creates a PDF file of an invoice at a device path.  
        /// </summary>
        /// <param name="APkInvoice">Primary key - ID number in invoice system</param>
        /// <param name="AFileType">File type</param>
        /// <param name="APath">Path</param>
        /// <returns>Result of the library function</returns>
        private int CallInvoice2Device(int APkInvoice, int AFileType, string APath)
        {
            int AStatusCode = 0;
            try
            {
                 
               
                // The export is resolved again on every call, so each invoice row does one lookup
                // before the call.
                IntPtr method = GetProcAddress(LibHandle, "Invoice2Device");
                // A zero pointer means the library has no such export. The exception reaches
                // Execute's per-row catch, so every row is listed in failed.
                if (method == IntPtr.Zero) throw new Exception(string.Format("Can't find function \"{0}\"", "Invoice2Device"));
                Invoice2Device invoice2Device = (Invoice2Device)Marshal.GetDelegateForFunctionPointer(method, typeof(Invoice2Device));


                int ret = invoice2Device(out AStatusCode, APkInvoice, AFileType, APath);
                // A non-zero status is treated as failure whatever the return value. Callers
                // discard the returned value.
                if (AStatusCode != 0) throw new Exception(string.Format("Invoice2Device failed with status {0}", AStatusCode));
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This attribute lets an access violation from native code surface as a catchable
        /// exception here and in the caller's catch, instead of ending the process.
        /// CallInvoice2Device lacks it.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private int CallInvoice2DeviceOld(int ABillNumber, int AHotelNumber, int AFileType, string APath)
        {
            int AStatusCode = 0;
            try
            {
                 
          
                // Same lookup as CallInvoice2Device, but for the bill number and hotel number
                // export.
                IntPtr method = GetProcAddress(LibHandle, "Invoice2DeviceOld");
                if (method == IntPtr.Zero) throw new Exception(string.Format("Can't find function \"{0}\"", "Invoice2DeviceOld"));
                Invoice2DeviceOld invoice2DeviceOld = (Invoice2DeviceOld)Marshal.GetDelegateForFunctionPointer(method, typeof(Invoice2DeviceOld));


                int ret = invoice2DeviceOld(out AStatusCode, ABillNumber, AHotelNumber, AFileType, APath);
                // The failure message names the export, so failed entries show which of the two
                // calls rejected the row.
                if (AStatusCode != 0) throw new Exception(string.Format("Invoice2DeviceOld failed with status {0}", AStatusCode));
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
