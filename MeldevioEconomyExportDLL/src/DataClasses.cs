/*
 * Builds LINQ to SQL queries over accounts, hotel setup, default values and customers, and derives
 * single values from them. Each query runs on its own data context with dirty reads enabled. The
 * GetAll methods return ordered, deferred queries, or null if opening the context fails. The diff
 * account lookup returns null on failure, and the hotel-number helpers rewrap errors in an
 * exception naming the Customer table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLibrary.Database;
using System.Data.Linq;
using System.Data;
using Meldevio.TypeLibrary;

namespace Meldevio.Economy.ExportDLL
{
    internal class DataClasses
    {
        #region Methods

        /// <summary>
        /// Maps a database null to boxed integer 0 and passes every other value through unchanged,
        /// including a plain null.
        /// </summary>
        public static object NullToZero(object obj)
        {
            if (obj == DBNull.Value)
                return 0;

            return obj;
        }

        public static IQueryable<Account> GetAllAccountsData()
        {
            // Each call makes a new data context from the shared connection string; the query
            // built on it is deferred and runs when the caller enumerates it.
            DataClassesMeldevioDataContext tDc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);

            try
            {
                tDc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                return tDc.Accounts.OrderBy(te => te.AccountText).Where(te => te.MarkAsDeleted == "0");
            }
            catch (Exception)
            {
                // Null here means the context or the isolation command failed; callers that chain
                // onto the result then throw inside their own try blocks.
                return null;
            }
        }

        public static IQueryable<HOTELSETUP> GetAllHotelSetupData()
        {
            DataClassesMeldevioDataContext tDc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);

            try
            {
                tDc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                return tDc.HOTELSETUPs.OrderBy(te => te.SEARCHKEY);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static IQueryable<HotelSetup_DefaultValue> GetAllHotelSetup_DefaultValuesData()
        {
            DataClassesMeldevioDataContext tDc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);

            try
            {
                tDc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                return tDc.HotelSetup_DefaultValues.OrderBy(te => te.SearchKey);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static IQueryable<Customer> GetAllCustomerData()
        {
            DataClassesMeldevioDataContext tDc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);

            try
            {
                tDc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                return tDc.Customers.OrderBy(te => te.CustomerNumber);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Account GetDiffAccount()
        {
            try
            {
                // Single throws when there is no Diff account or more than one, so either case,
                // like a failed read, yields null.
                return GetAllAccountsData().Where(te => te.AccountType == (int)AccountTL.AccountType.Diff).Single();
            }
            catch
            {
                return null;
            }
        }

        public static Int32 GetMainHotelNumber()
        {
            Customer tCustomer = null;

            try
            {
                // The main hotel is the first customer of type 7 flagged LocalHotel; -1 signals
                // that none exists.
                tCustomer = GetAllCustomerData().Where(te => te.CustomerTypeNumber == 7 && te.LocalHotel == true).FirstOrDefault();
                if (tCustomer == null)
                    return -1;

                return (Int32)tCustomer.HotelNumber;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Cannot read main hotel number from Customer table.\n{0}", ex.Message));
            }
        }

        public static List<Int32> GetDominoHotelsList()
        {
            List<Int32> tHotelNumbers;

            try
            {
                // Keeps type 7 customers with a non-negative hotel number, sorted by number and
                // then by LocalHotel, false before true; e.g. hotel numbers 3 and 1 give [1, 3],
                // and duplicates stay.
                tHotelNumbers = GetAllCustomerData().Where(te => te.CustomerTypeNumber == 7 && te.HotelNumber != null && te.HotelNumber >= 0).
                                                    OrderBy(te => te.HotelNumber).ThenBy(te => te.LocalHotel).
                                                    Select(te => (Int32)te.HotelNumber).ToList();
                // With no such customer the list falls back to the main hotel alone, which is [-1]
                // when no local hotel exists either.
                if (tHotelNumbers.Count > 0)
                    return tHotelNumbers.ToList();
                else
                    return new List<int> { GetMainHotelNumber() };
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Cannot get domino hotel list from Customer table.\n{0}", ex.Message));
            }
        }

        public static void GetAllTableNames()
        {
        }

        #endregion
    }
}
