/*
 * These tests cover the export engine's database side. TemplateDB saves, lists, loads and deletes
 * templates, and CUserInterfaceClass70 lists and loads the system templates. HotelSetupClass reads
 * HOTELSETUP, falling back to HotelSetup_DefaultValues, and SystemDateClass reads the System
 * table. Rows a test adds carry unique names and are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLibrary.Database;
using Meldevio.Economy.ExportDLL;
using Xunit;

// The engine's template storage, hotel setup and system date on the SQL Server stand-in; the engine
// finds it through tests/UserId.Sys.
[Collection(SqlServerStandIn.Shared)]
public class EngineDatabaseTests
{
    /// <summary>
    /// This is the key of the user interface item whose UserValue becomes the loaded template's
    /// ExportPathDay.
    /// </summary>
    const string ExportPathDay = "E42CE1B5-6B05-4854-81B5-F2060742C6E1";
    static readonly string Hotel = SqlServerStandIn.Hotel;

    [Fact]
    public void TemplateIsStoredListedLoadedByNameGetsItsSettingsSavedAndIsDeleted()
    {
        string name = "Engine test " + Guid.NewGuid().ToString("N").Substring(0, 8);
        var eeb = new BookkeepingClass();
        eeb.InitializeToDefault();
        eeb.Description = "Stored by the engine test";
        TemplateDB.SaveTemplateToDB(name, eeb, TemplateDB.UserCreated.User);
        try
        {
            Assert.Contains(TemplateDB.GetTemplateList_User(), t => t.Name == name && t.CreatedBy == TemplateDB.UserCreated.User);
            // A user template also appears in the combined list of system and user templates.
            Assert.Contains(TemplateDB.GetTemplateList_System_User(), t => t.Name == name);

            // The stored template is rebuilt by name and creator, and it has to come back as the
            // BookkeepingClass that was saved.
            EconomyExportBase loaded = TemplateExecuterClass.CreateEcononomyExportClass(name, TemplateDB.UserCreated.User);
            Assert.IsType<BookkeepingClass>(loaded);
            Assert.Equal("Stored by the engine test", loaded.Description);
            Assert.Equal(eeb.FieldCollections[0].List.Count, loaded.FieldCollections[0].List.Count);
            Assert.Equal(@"C:\Hotel\Day", loaded.ExportPathDay);

            loaded.UserInterfaceClass.GetUserInterFaceCollectionItem(ExportPathDay).UserValue = "/srv/export/day";
            // SaveUserInterface stores only the changed setting; a fresh load shows it as
            // ExportPathDay.
            TemplateDB.SaveUserInterface(loaded);
            Assert.Equal("/srv/export/day", TemplateExecuterClass.CreateEcononomyExportClass(name, TemplateDB.UserCreated.User).ExportPathDay);

            eeb.Description = "Saved again";
            // Saving under an existing name replaces the stored template, so the listing still
            // holds exactly one entry of that name.
            TemplateDB.SaveTemplateToDB(name, eeb, TemplateDB.UserCreated.User);
            Assert.Single(TemplateDB.GetTemplateList_User(), t => t.Name == name);
            Assert.Equal("Saved again", TemplateExecuterClass.CreateEcononomyExportClass(name, TemplateDB.UserCreated.User).Description);
        }
        finally
        {
            TemplateDB.DeleteTemplate(name);
        }
        // After the delete, the template is gone both by TemplateExists and by a direct count on
        // dbo.Templates.
        Assert.Null(TemplateDB.TemplateExists(name));
        Assert.Equal(0, Convert.ToInt32(SqlServerStandIn.Scalar(Hotel, "SELECT COUNT(*) FROM dbo.Templates WHERE Name = @p0", name)));
    }

    [Fact]
    public void SystemTemplatesOfTheAppsAreListedLoadedWithTheirSettingsAndFoundByTheirDeprecatedName()
    {
        IUserInterfaceClass70 engine = new CUserInterfaceClass70();
        var names = new List<string>();
        string name;
        // GetSystemTemplateInfo returns false once the index passes the last system template,
        // which ends the loop with the names in engine order.
        for (int i = 0; engine.GetSystemTemplateInfo(i, out name); i++)
            names.Add(name);
        Assert.Equal(new[] { "Economic App", "Fortnox App", "Fortnox Mixed App" }, names);
        Assert.Equal(3, engine.GetSystemTemplateCount());

        engine.LoadTemplateObject("Economic App", "1");
        var settings = ExportRun.Settings(engine);
        // The App's own settings, its login left empty, beside the engine's.
        Assert.Equal("Daglig", settings["Cashbook bookkeeping name"][1]);
        Assert.Equal("", settings["Password"][1]);
        Assert.Equal(@"C:\Hotel\Period", settings["Export path period"][1]);

        // The deprecated long name resolves to the current template name.
        Assert.Equal("Fortnox Mixed App", engine.GetTemplateNameIfDepricated("Fortnox Mixed App with integration to Fortnox api"));
    }

    [Fact]
    public void HotelSetupValuesAreReadFromTheTableOrItsDefaultsAndSaved()
    {
        string key = "EngineTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The default row takes the number after the highest one in the table, or 1 when the table
        // is empty. Its key carries the suffix D and so differs from the HOTELSETUP key.
        SqlServerStandIn.Execute(Hotel, "INSERT INTO dbo.HotelSetup_DefaultValues (Number, SearchKey, DefaultValue) SELECT COALESCE(MAX(Number), 0) + 1, @p0, @p1 FROM dbo.HotelSetup_DefaultValues", key + "D", "7");
        try
        {
            // Key+D exists only as a default, so its value 7 comes from HotelSetup_DefaultValues.
            Assert.Equal(7, HotelSetupClass.GetKeyValueAsInt(key + "D"));
            // A key with neither a row nor a default gives null from GetKeyValueAsString, while
            // GetItem throws.
            Assert.Null(HotelSetupClass.GetKeyValueAsString(key));
            Assert.Throws<Exception>(() => HotelSetupClass.GetItem(key));

            // The first SaveItem inserts a new row, and its "1" is read back as true.
            HotelSetupClass.SaveItem(new HOTELSETUP { SEARCHKEY = key, KeyValue = "1" });
            Assert.True(HotelSetupClass.GetKeyValueAsBool(key));
            HOTELSETUP item = HotelSetupClass.GetItem(key);
            item.KeyValue = "0";
            // Saving the fetched item updates that same row, so the value becomes "0" and the
            // count stays 1.
            HotelSetupClass.SaveItem(item);
            Assert.Equal("0", SqlServerStandIn.Scalar(Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key));
            Assert.Equal(1, Convert.ToInt32(SqlServerStandIn.Scalar(Hotel, "SELECT COUNT(*) FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key)));
        }
        finally
        {
            // Both the HOTELSETUP row and the default row are removed, whichever assertion failed.
            SqlServerStandIn.Execute(Hotel, "DELETE FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key);
            SqlServerStandIn.Execute(Hotel, "DELETE FROM dbo.HotelSetup_DefaultValues WHERE SearchKey = @p0", key + "D");
        }
    }

    [Fact]
    public void SystemDateIsTheHotelsBusinessDate()
    {
        // The table is emptied before the insert, so the row holding this date is the only one
        // there. The string getter returns it as stored, and the DateTime getter parses it to 5
        // March 2024.
        SqlServerStandIn.Execute(Hotel, "DELETE FROM dbo.System; INSERT INTO dbo.System (SystemDate) VALUES (@p0)", "20240305");
        Assert.Equal("20240305", SystemDateClass.GetSystemDate());
        Assert.Equal(new DateTime(2024, 3, 5), SystemDateClass.GetSystemDateAsDateTime());
    }
}
