/*
 * Exposes hotel setup data from a native library through P/Invoke. Two thin wrappers call
 * unmanaged functions. One wrapper returns a single setting for a search key. The other splits a
 * comma-separated list of search keys into HOTELSETUP objects. A third entry point for payment
 * info is public and called directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CommonLibrary.Database;

namespace Meldevio.Economy.ExportDLL
{
    public static class PicIntf
    {
        /// <summary>
        /// Strings are marshalled as UTF-16, and SetLastError lets callers read the native error
        /// code through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("MeldevioIntf.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern string PifGetDefaultHotelSetupSetting(string SearchKey);

        [DllImport("MeldevioIntf.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern string PifGetAllHotelSetupSearchKeys();

        /// <summary>
        /// Non-out parameters are passed as BSTRs despite the Ansi charset; the result text arrives
        /// through the out BSTR, separately from the int return value.
        /// </summary>
        [DllImport("MeldevioIntf.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetKidPaymentInfo(Int32 BillNumber,
                                                    Int32 InvoiceNumber,
                                                    Int32 ReferenceNumber,
                                                    Int32 GuestNumber,
                                                    Int32 HotelNumber,
                                                    Int32 InvoicePaymentIdentification,
                                                    [MarshalAs(UnmanagedType.BStr)] string CustomerNumber,
                                                    [MarshalAs(UnmanagedType.BStr)] string PhoneNumer,
                                                    [MarshalAs(UnmanagedType.BStr)] string HotelCreditorNumber,
                                                    [MarshalAs(UnmanagedType.BStr)] out string AResult);


        public static string GetDefaultHotelSetupSetting(string SearchKey)
        {
            return PifGetDefaultHotelSetupSetting(SearchKey);
        }

        public static List<HOTELSETUP> GetAllHotelSetupSearchKeys()
        {
            string searchKeysString = PifGetAllHotelSetupSearchKeys();
            try
            {
                // Removes every trailing comma, so "A,B,," becomes "A,B".
                searchKeysString = searchKeysString.TrimEnd(",".ToCharArray());
            }
            catch { }

            // Interior empty entries survive the split: "A,,B" yields three keys, one of them
            // empty, and an empty string yields a single empty key.
            List<string> searchKeys = searchKeysString.Split(",".ToCharArray()).ToList();
            List<HOTELSETUP> returnList = new List<HOTELSETUP>();

            foreach (string key in searchKeys)
            {
                returnList.Add(new HOTELSETUP{ SEARCHKEY = key });
            }

            return returnList;
        }

    }
}
