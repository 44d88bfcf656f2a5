/*
 * Loads customers from the database into dictionaries keyed by CustomerNumber. GetCustomerTable
 * supplies an unexecuted query over a new read-uncommitted data context. The two dictionary
 * methods add a filter and an ordering, and ToDictionary then runs the query. One method filters
 * by customer type, and the other keeps hotel customers.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class CustomerFX
    {
        public static IQueryable<Customer> GetCustomerTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var customerTable = from re in DB.Customers
                               select re;
            return customerTable;
        }
        public static Dictionary<int, Customer> GetCustomersToDictinary(IDbConnection conn, short customerTypeNumber)
        {
            IQueryable<Customer> customersResults = GetCustomerTable(conn);

            // A customerTypeNumber of -1 turns the type filter off. With 3, only rows of type 3
            // are kept; with -1, every customer is kept.
            var customerTable = from re in customersResults
                                orderby re.CustomerNumber
                                where (re.CustomerTypeNumber == customerTypeNumber || -1 == customerTypeNumber)
                                select re;

            // Throws if two customers share a CustomerNumber.
            return customerTable.ToDictionary(c => c.CustomerNumber);
        }

        public static Dictionary<int, Customer> GetHotelCustomersToDictionary(IDbConnection conn)
        {
            IQueryable<Customer> customersResults = GetCustomerTable(conn);

            // Rows whose MarkAsDeleted is 1 and rows with a negative HotelNumber are left out.
            var customerTable = from re in customersResults
                                where re.MarkAsDeleted != 1 && re.HotelNumber >= 0
                                orderby re.HotelNumber
                                select re;

            // Keyed by CustomerNumber, so the HotelNumber ordering does not carry into the
            // dictionary.
            return customerTable.ToDictionary(c => c.CustomerNumber);
        }
    }
}
