/*
 * Resolves the hotel number and external debtor number for a central-office customer. When that
 * lookup fails, it falls back to a hotel-wide creditor number cached from HOTELSETUP.
 */
using System;
using System.Linq;

using CommonLibrary.Database;

namespace Meldevio.Economy.ExportDLL
{
    public static class KID_OCR
    {


        #region Methods
        /// <summary>
        /// Runs once before the class is first used, so the setup value is read a single time and
        /// cached.
        /// </summary>
        static KID_OCR()
        {
            mHotelCreditorNumber = GetHotelCreditorNumberFromHotelSetup();
        }
        private static string mHotelCreditorNumber;

        private static string GetHotelCreditorNumberFromHotelSetup()
        {
            try
            {
                // Takes the only HOTELSETUP row keyed HotelCreditorNumber; a database null becomes
                // "0", and a missing row, duplicate rows or a read error yield null.
                return Convert.ToString(DataClasses.NullToZero(DataClasses.GetAllHotelSetupData().Where(te => te.SEARCHKEY == "HotelCreditorNumber").Single().KeyValue));
            }
            catch (Exception)
            {
                return null;
            }


        }

        public static void GetDominoHotelNoAndExternDebitorNo(String customerNumber, out Int32 hotelNumber, out String hotelCreditorNumber)
        {
            Customer tCus = null;

            hotelNumber = 0;
            hotelCreditorNumber = "";

            try
            {
                // Get Kostumernumber
                tCus = DataClasses.GetAllCustomerData().Where(te => te.CustomerTypeNumber == 7 && te.CustomerNumber == Convert.ToInt32(customerNumber)).Single();

                hotelNumber = Convert.ToInt32(DataClasses.NullToZero(tCus.HotelNumber));
                hotelCreditorNumber = Convert.ToString(DataClasses.NullToZero(tCus.ExternDebitorNumber));
            }
            catch (Exception ex)
            {
                // Without a cached setup value the failure is rethrown; otherwise the creditor
                // number falls back to it, while hotelNumber keeps what it already holds, normally
                // 0.
                if (mHotelCreditorNumber == null)
                    throw new Exception(String.Format("Cannot Read Central Office Information for CustomerNumber: '{0}'.\n{1}", customerNumber, ex.Message));

                hotelCreditorNumber = mHotelCreditorNumber;
            }
        }
        #endregion
    }
}
