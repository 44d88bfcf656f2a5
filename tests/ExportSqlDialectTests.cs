using System.Data.SqlClient;
using Xunit;

// The T-SQL shapes of the export's field and join SQL (010 InvoiceDefintion.cs), run on the SQL Server stand-in.
// Its hotel rows would count as hotels of the export runs, so it shares their collection.
[Collection(SqlServerStandIn.Shared)]
public class ExportSqlDialectTests
{
    [Fact]
    public void ExportFieldSqlRunsWithSqlServerMeaning()
    {
        string hotel = SqlServerStandIn.Hotel;
        const string insert = "INSERT INTO dbo.Customer (CustomerNumber, HotelNumber, PhoneNumber, AgencyLinkNumber, LocalHotel, CustomerTypeNumber, ProvisionPostOnGuest) " +
                              "VALUES (@p0, @p1, @p2, @p3, @p4, 7, 0)";
        // Clears rows left by an earlier run that stopped before its cleanup, so the inserts below
        // do not add duplicates.
        SqlServerStandIn.Execute(hotel, "DELETE FROM dbo.Customer WHERE CustomerNumber IN (910011, 910012)");
        try
        {
            // Customer 910011: HotelNumber 5, phone "555-1", agency link to 910012 and LocalHotel
            // 1, so it passes the WHERE clause.
            SqlServerStandIn.Execute(hotel, insert, 910011, 5, "555-1", 910012, 1);
            // Customer 910012 fails LocalHotel = 1 and the phone filter. It serves only as the
            // agency row, so the subquery yields its HotelNumber 9.
            SqlServerStandIn.Execute(hotel, insert, 910012, 9, null, null, 0);
            const string sql =
                "SELECT Cust.CustomerNumber AS [Kunde nr], " +
                "convert(varchar,isnull(CUSTOMER.HotelNumber, 0)) + ',' + Isnull(customer.PhoneNumber, '') AS [KID/OCR], " +
                "(select top 1 HotelNumber from Customer (nolock) where CustomerNumber = (Cust.AgencyLinkNumber)) AS Agency, " +
                "convert(varchar, DATEADD(day, 30, '20240305'), 112) AS Due, DATEDIFF(month, '20240105', '20240305') AS Months, COUNT(*) OVER () AS [Rows], " +
                // SQL Server types a CASE of int and varchar branches int, whichever comes first.
                "CASE WHEN Cust.LocalHotel = 1 THEN Cust.HotelNumber ELSE Cust.PhoneNumber END AS Mixed " +
                "FROM [dbo].[Customer] AS Cust WITH (NOLOCK) INNER JOIN Customer WITH (NOLOCK) ON Customer.CustomerNumber = Cust.CustomerNumber " +
                "WHERE Cust.CustomerNumber IN (@p0, @p1) AND (Cust.LocalHotel = 1) AND CUST.phonenumber = '555-1' ORDER BY Cust.CustomerNumber";
            using (var conn = new SqlConnection(hotel))
            {
                conn.Open();
                var cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@p0", 910011);
                cmd.Parameters.AddWithValue("@p1", 910012);
                using (var r = cmd.ExecuteReader())
                {
                    // Worked values: KID/OCR is '5' + ',' + '555-1'. Due is 5 March 2024 plus 30
                    // days, which is 4 April, in style 112. Months counts the month boundaries
                    // from January to March, which is 2.
                    Assert.True(r.Read());
                    Assert.Equal("KID/OCR", r.GetName(1));
                    Assert.Equal(910011, r.GetInt32(0));
                    Assert.Equal("5,555-1", r.GetString(1));
                    Assert.Equal(9, r.GetInt32(2));
                    Assert.Equal("20240404", r.GetString(3));
                    Assert.Equal(2, r.GetInt32(4));
                    // COUNT(*) OVER () counts the rows left after the WHERE clause, which is only
                    // 910011.
                    Assert.Equal(1, r.GetInt32(5));
                    // LocalHotel is 1, so the CASE takes HotelNumber 5 and reads it as an int.
                    Assert.Equal(5, r.GetInt32(6));
                    // The second customer was filtered out, so there is no further row.
                    Assert.False(r.Read());
                }
            }
        }
        finally
        {
            SqlServerStandIn.Execute(hotel, "DELETE FROM dbo.Customer WHERE CustomerNumber IN (910011, 910012)");
        }
    }
}
