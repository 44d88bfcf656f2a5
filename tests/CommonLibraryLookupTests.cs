/*
 * These tests read the hotel database named by SqlServerStandIn.Hotel through the FX look-up and
 * MIS budget readers, and call the MX deletes on it. Each test opens its own SqlConnection. Any
 * rows a test adds are removed again, in finally blocks or by the delete under test, so the seeded
 * counts stay as the other tests expect them.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using CommonLibrary.Database;
using CommonLibrary.Database.FX;
using CommonLibrary.Database.Logic;
using Xunit;

// 007's look-ups and MIS budget reads over db/61-lookups-seed.sql, and its budget and template deletes.
public class CommonLibraryLookupTests
{
    [Fact]
    public void LookUpDictionariesAreKeyedByTheSeededNumbers()
    {
        using (var conn = new SqlConnection(SqlServerStandIn.Hotel))
        {
            Assert.Equal("Winter", CampaignCodeFX.GetCampaignCodeToDictinary(conn)[2].Text);
            Assert.Equal("Boardroom", ConferenceRoomTypeFX.GetConferenceRoomTypeToDictinary(conn)[1].Text);
            // The AsType reader keys the same numbers as the record dictionary, but its values are
            // the type code strings rather than records.
            Assert.Equal("HALL", ConferenceRoomTypeFX.GetConferenceRoomTypeToDictinaryAsType(conn)[2]);
            Assert.Equal("ANNA", PersonelFX.GetPersonelToDictinary(conn)[1].UserIDCode);
            Assert.Contains((short)2, PointOfSalesFX.GetPointOfSalesToDictinary(conn).Keys);
            Assert.Equal("Bed and breakfast", ProductsFX.GetProductsToDictinary(conn)[1].ProductName);
            Assert.Equal("Renovation", ProjectCodeFX.GetProjectCodeToDictinary(conn)[1].Name);
            Assert.Contains((short)3, SegmentsFX.GetSegmentsToDictinary(conn).Keys);

            var byNumber = RoomTypeFX.GetRoomTypeToDictinary(conn);
            // SGL's number is looked up instead of written in, so the test does not depend on the
            // number the seed gave it. Single fails if there is no SGL row or more than one.
            int single = byNumber.Single(r => r.Value.Type == "SGL").Key;
            Assert.Equal("SGL", RoomTypeFX.GetRoomTypeToDictinaryAsType(conn)[single]);
            // DBL has no sort number: it is left out instead of failing the whole dictionary. TWN shares SUI's
            // sort number: the first room type of that number is kept.
            SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "INSERT INTO ROOMTYPES (Type, Text, SortNumber) VALUES ('TWN', 'Twin', 2)");
            // The try/finally deletes the added TWN row even when an assertion fails. Without it,
            // later reads of ROOMTYPES would see two room types with sort number 2.
            try
            {
                var bySort = RoomTypeFX.GetRoomTypeToDictinaryBySortNumber(conn);
                Assert.Equal("SUI", bySort[2].Type);
                Assert.DoesNotContain(bySort.Values, r => r.Type == "DBL");
            }
            finally { SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "DELETE FROM ROOMTYPES WHERE Type = 'TWN'"); }
        }
    }

    [Fact]
    public void MisBudgetReadsGiveTheTemplatesRows()
    {
        using (var conn = new SqlConnection(SqlServerStandIn.Hotel))
        {
            // The template number is read by name because the database assigns it. Scalar returns
            // an object, so it is cast to int.
            int template = (int)SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT TemplateNumber FROM Templates WHERE Name = @p0", "MIS budget 2024");
            Assert.Equal(2, AnalyticMISBudgetFX.GetAnalyticMISBudgetByTemplateNumber(conn, template).Count());
            // The whole-table reader, filtered to the template, has to agree with the by-template
            // reader's count of 2.
            Assert.Equal(2, AnalyticMISBudgetFX.GetAnalyticMISBudgetTable(conn).ToList().Count(b => b.TemplateNumber == template));
        }
    }

    [Fact]
    public void DeleteAnalyticBudgetDataByTypeDeletesThatTypeOnly()
    {
        using (var conn = new SqlConnection(SqlServerStandIn.Hotel))
        {
            var db = new DataClassesMeldevioDataContext(conn);
            // Two rows of type 201 (months 1 and 2) beside one row of type 202 show that only the
            // given type is deleted.
            for (short month = 1; month <= 2; month++)
                db.AnalyticBudgets.InsertOnSubmit(new AnalyticBudget { TurnoverGroupNumber = 1, Type = 201, Year = 2024, Month = month, Amount = 10m });
            db.AnalyticBudgets.InsertOnSubmit(new AnalyticBudget { TurnoverGroupNumber = 1, Type = 202, Year = 2024, Month = 1, Amount = 10m });
            db.SubmitChanges();
            try
            {
                AnalyticBudgetMX.DeleteAnalyticBudgetDataByType(conn, 201);
                var check = new DataClassesMeldevioDataContext(conn);
                Assert.Equal(0, check.AnalyticBudgets.Count(a => a.Type == 201));
                Assert.Equal(1, check.AnalyticBudgets.Count(a => a.Type == 202));
            }
            finally
            {
                // Only the 202 row is left to clean up here, because the call under test has
                // already removed the 201 rows.
                AnalyticBudgetMX.DeleteAnalyticBudgetDataByType(conn, 202);
            }
        }
    }

    [Fact]
    public void DeleteTemplateByTemplateNumberTakesItsBudgetRowsAndToleratesNoMatch()
    {
        using (var conn = new SqlConnection(SqlServerStandIn.Hotel))
        {
            var db = new DataClassesMeldevioDataContext(conn);
            // The random eight-character suffix keeps the name from clashing with rows left by
            // earlier runs.
            var template = new Template { TemplateGroup = 10, Name = "Test budget " + Guid.NewGuid().ToString("N").Substring(0, 8) };
            // Adding the rows through the template's association makes SubmitChanges insert them
            // under the new template's number.
            template.AnalyticMISBudgets.Add(new AnalyticMISBudget());
            template.AnalyticMISBudgets.Add(new AnalyticMISBudget());
            db.Templates.InsertOnSubmit(template);
            db.SubmitChanges();
            // TemplateNumber is only known after SubmitChanges, once the database has assigned it.
            int number = template.TemplateNumber;
            int seeded = (int)SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT TemplateNumber FROM Templates WHERE Name = @p0", "MIS budget 2024");

            TemplateMX.DeleteTemplateByTemplateNumber(conn, number);
            Assert.Null(TemplateFX.TemplateExists(conn, number));
            Assert.Equal(0, AnalyticMISBudgetFX.GetAnalyticMISBudgetByTemplateNumber(conn, number).Count());
            // The seeded template's two rows survive, so the delete is limited to the given
            // template number.
            Assert.Equal(2, AnalyticMISBudgetFX.GetAnalyticMISBudgetByTemplateNumber(conn, seeded).Count());

            // This second delete targets a number that no longer exists; the test passes as long
            // as it does not throw.
            TemplateMX.DeleteTemplateByTemplateNumber(conn, number);
        }
    }
}
