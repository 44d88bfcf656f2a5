/*
 * Reads the Products table through a new data context with the read-uncommitted command issued
 * first. It returns either a deferred query or, when the dictionary method runs it, every product
 * keyed by ProductNumber.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class ProductsFX
    {
        public static IQueryable<Product> GetProductsTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var productTable = from re in DB.Products
                                select re;

            return productTable;
        }
        public static Dictionary<int, Product> GetProductsToDictinary(IDbConnection conn)
        {
            IQueryable<Product> productResults = GetProductsTable(conn);

            var productTable = from re in productResults
                                orderby re.ProductNumber
                                select re;

            // Runs the query here. A repeated ProductNumber throws ArgumentException, and an empty
            // table gives an empty dictionary.
            return productTable.ToDictionary(pr => pr.ProductNumber);
        }
    }
}
