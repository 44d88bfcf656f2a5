using System;
using System.Data.SqlClient;
using System.Linq;
using CommonLibrary.Database;
using CommonLibrary.Database.FX;
using CommonLibrary.Database.Logic;
using Xunit;

// 007's reads and writes of the hotel database, over SqlConnection and LINQ to SQL, on the SQL Server stand-in.
[Collection(SqlServerStandIn.Shared)]
public class HotelDatabaseTests
{
    [Fact]
    public void SystemDateIsReadFromTheSystemTable()
    {
        string hotel = SqlServerStandIn.Hotel;
        // Empties dbo.System before the insert, so the reader finds only this yyyyMMdd date.
        SqlServerStandIn.Execute(hotel, "DELETE FROM dbo.System; INSERT INTO dbo.System (SystemDate) VALUES (@p0)", "20240305");
        using (var conn = new SqlConnection(hotel))
        {
            // The same stored string is read once as text and once parsed into a DateTime.
            Assert.Equal("20240305", SystemMX.SystemDateClass.GetSystemDateAsString(conn));
            Assert.Equal(new DateTime(2024, 3, 5), SystemMX.SystemDateClass.GetSystemDateAsDateTime(conn));
        }
    }

    [Fact]
    public void HotelCustomersAreThoseNotDeletedWithAHotelNumber()
    {
        string hotel = SqlServerStandIn.Hotel;
        // CustomerTypeNumber 7 and CreditMax 12.5 are fixed in the SQL, so the types the reader
        // maps them to can be checked on the main row.
        const string insert = "INSERT INTO dbo.Customer (CustomerNumber, LastName, HotelNumber, MarkAsDeleted, CustomerTypeNumber, LocalHotel, ProvisionPostOnGuest, CreditMax) " +
                              "VALUES (@p0, @p1, @p2, @p3, 7, @p4, 0, 12.5)";
        SqlServerStandIn.Execute(hotel, "DELETE FROM dbo.Customer WHERE CustomerNumber BETWEEN 910001 AND 910004");
        try
        {
            // There is one row per case. 910001 is kept. 910002 has MarkAsDeleted 1. 910003 has a
            // NULL HotelNumber. 910004 has HotelNumber 0 with a NULL MarkAsDeleted.
            SqlServerStandIn.Execute(hotel, insert, 910001, "Main hotel", 1, 0, true);
            SqlServerStandIn.Execute(hotel, insert, 910002, "Deleted hotel", 2, 1, false);
            SqlServerStandIn.Execute(hotel, insert, 910003, "Not a hotel", null, 0, false);
            SqlServerStandIn.Execute(hotel, insert, 910004, "Second hotel", 0, null, false);

            using (var conn = new SqlConnection(hotel))
            {
                // The result is keyed by CustomerNumber, so exclusion is checked with ContainsKey.
                var hotels = CustomerFX.GetHotelCustomersToDictionary(conn);
                var main = hotels[910001];
                Assert.Equal("Main hotel", main.LastName);
                Assert.True(main.LocalHotel);
                // The reader gives CustomerTypeNumber as a short, so the expected value is cast to
                // match.
                Assert.Equal((short)7, main.CustomerTypeNumber);
                Assert.Equal(12.5m, main.CreditMax);
                Assert.False(hotels.ContainsKey(910002));
                Assert.False(hotels.ContainsKey(910003));
                // MarkAsDeleted != 1 is sent as <> 1, so a NULL MarkAsDeleted leaves the row out as in SQL Server.
                Assert.False(hotels.ContainsKey(910004));
            }
        }
        finally
        {
            SqlServerStandIn.Execute(hotel, "DELETE FROM dbo.Customer WHERE CustomerNumber BETWEEN 910001 AND 910004");
        }
    }

    [Fact]
    public void SavedTemplateIsFoundAndSavingAgainUpdatesNameAndBlob()
    {
        using (var conn = new SqlConnection(SqlServerStandIn.Hotel))
        {
            // The Guid suffix keeps the name distinct from templates saved by other runs.
            string name = "Test " + Guid.NewGuid().ToString("N").Substring(0, 20);
            var blob = new byte[9000];   // over varbinary's 8000 bytes
            new Random(1).NextBytes(blob);
            var template = new Template { Name = name, Blob = blob, TemplateGroup = 8, UserCreated = 2, TemplateType = 1 };
            // TemplateNumber starts at 0. Saving inserts the row and writes the generated number
            // back into the object, as the next assertion checks.
            TemplateFX.SaveTemplate(conn, template);
            Assert.NotEqual(0, template.TemplateNumber);
            try
            {
                // A found template comes back with its Blob whole, all 9000 bytes.
                var stored = TemplateFX.TemplateExists(conn, template.TemplateNumber);
                Assert.Equal(name, stored.Name);
                Assert.Equal(blob, stored.Blob.ToArray());
                Assert.Equal((short)8, stored.TemplateGroup);

                // Saving again with the same number updates the row in place. UserCreated is left
                // unset on this object, yet the stored value stays 2 afterwards.
                TemplateFX.SaveTemplate(conn, new Template { TemplateNumber = template.TemplateNumber, Name = name + " v2", Blob = new byte[] { 1, 2, 3 } });
                stored = TemplateFX.TemplateExists(conn, template.TemplateNumber);
                Assert.Equal(name + " v2", stored.Name);
                Assert.Equal(new byte[] { 1, 2, 3 }, stored.Blob.ToArray());
                Assert.Equal(2, stored.UserCreated);
            }
            finally
            {
                // Deletes the template in the finally block, so a failed assertion leaves no row
                // behind.
                TemplateMX.DeleteTemplateByTemplateNumber(conn, template.TemplateNumber);
            }
            // Once the row is gone, TemplateExists returns null.
            Assert.Null(TemplateFX.TemplateExists(conn, template.TemplateNumber));
        }
    }

    [Fact]
    public void SubmitChangesInsertsUpdatesAndDeletesRows()
    {
        string hotel = SqlServerStandIn.Hotel;
        // A Guid suffix keeps the key unique, so the raw queries below match only this row.
        string key = "TestKey" + Guid.NewGuid().ToString("N").Substring(0, 20);
        var db = new DataClassesMeldevioDataContext(hotel);
        var row = new HOTELSETUP { SEARCHKEY = key, KeyValue = "first", UserGroup = 3 };
        db.HOTELSETUPs.InsertOnSubmit(row);
        // SubmitChanges inserts the row and fills the identity HotelSetUpNumber back into the
        // object, which is then compared with the value the database holds.
        db.SubmitChanges();
        Assert.Equal(row.HotelSetUpNumber, SqlServerStandIn.Scalar(hotel, "SELECT HotelSetUpNumber FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key));

        // The key is looked up in another case: SQL Server's default collation ignores case.
        row = new DataClassesMeldevioDataContext(hotel).HOTELSETUPs.Single(h => h.SEARCHKEY == key.ToUpper());
        // A fresh context loads the row by number, so the update is tracked by the context that
        // submits it.
        db = new DataClassesMeldevioDataContext(hotel);
        row = db.HOTELSETUPs.Single(h => h.HotelSetUpNumber == row.HotelSetUpNumber);
        row.KeyValue = "second";
        db.SubmitChanges();
        Assert.Equal("second", SqlServerStandIn.Scalar(hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key));

        db.HOTELSETUPs.DeleteOnSubmit(row);
        db.SubmitChanges();
        // After the delete no row with the key remains.
        Assert.Equal(0, SqlServerStandIn.Scalar(hotel, "SELECT COUNT(*) FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key));
    }
}
