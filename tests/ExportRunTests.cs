using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

/// <summary>
/// A small hotel on the SQL Server stand-in and templates stored in its database, for runs of the export
/// engine (010) the way the service and the front end start them. Two hotels (71 the main one, 72),
/// the accounts Room, Cash and the diff account, and the transactions of 11 and 12 February 2019.
/// </summary>
static class ExportRun
{
    public const string PathDay = "E42CE1B5-6B05-4854-81B5-F2060742C6E1", PathPeriod = "14C68163-DF08-42EB-ADB3-39D13DD38A9F",
        SplitDomino = "5E800E9C-9C81-4695-8482-2D2DCFCA009E", IgnoreEmpty = "F23F9349-685D-4E13-8869-E874128C8301",
        MailTo = "2FEC014E-7E66-4935-A72E-6A31806625B3", MailHost = "F3D33BD1-ACBE-4A12-8705-61D6853D778E", MailFrom = "D8CAB8B6-2DE1-42C0-BF40-D8B81D69B261";
    public const string WithoutVat = "2546131A-B60B-4E4F-8099-DAAEBC358370", Vat = "26e1cc06-97bb-4b4a-825d-c5535b022ad4",
        HotelNumber = "8A3F9697-C0C4-4A1F-90D3-94E59AAC373C", WithVat = "A543E2AF-17D7-4ED3-AD22-29DC0BB13BAF";
    // Fields of the invoice defaults (the date's ID is the bookkeeping date's too).
    public const string Date = "BE2BB727-D903-40B1-8749-C7C507F039D7", BillNumber = "BFF7114B-6481-4DED-BD8F-9EF85AC8B985",
        InvoiceAmount = "42626039-DC43-4A2A-9152-5C1C3BAEC9A6";
    public static readonly DateTime Day11 = new DateTime(2019, 2, 11), Day12 = new DateTime(2019, 2, 12);

    public static int Exec(string sql, params object[] values) { return SqlServerStandIn.Execute(SqlServerStandIn.Hotel, sql, values); }

    public static void Cleanup()
    {
        Exec("DELETE FROM dbo.InvoiceTransactionXTab WHERE FkInvoice BETWEEN 92001 AND 92009; DELETE FROM dbo.Invoices WHERE PkInvoice BETWEEN 92001 AND 92009; " +
             "DELETE FROM dbo.FOLIOS WHERE FolioNumber BETWEEN 92001 AND 92009; DELETE FROM dbo.RESERVATIONADDRESS WHERE AddressNumber BETWEEN 92001 AND 92009; " +
             "DELETE FROM dbo.PERSONEL WHERE UserIDNumber BETWEEN 92001 AND 92009; DELETE FROM dbo.Currency WHERE PK_Currency BETWEEN 92001 AND 92009");
        Exec("DELETE FROM dbo.Transactions WHERE HotelCustomerNumber BETWEEN 920070 AND 920079");
        Exec("DELETE FROM dbo.Customer WHERE CustomerNumber BETWEEN 920070 AND 920079");
        Exec("DELETE FROM dbo.Accounts WHERE AccountNumber BETWEEN 92000 AND 92099");
    }

    public static void SeedHotelDays()
    {
        Cleanup();
        Exec("INSERT INTO dbo.Customer (CustomerNumber, LastName, HotelNumber, CustomerTypeNumber, LocalHotel, ProvisionPostOnGuest) " +
             "VALUES (920071, 'Main hotel', 71, 7, 1, 0), (920072, 'Second hotel', 72, 7, 0, 0)");
        Exec("INSERT INTO dbo.Accounts (AccountNumber, AccountText, Code, AccountType, MarkAsDeleted) " +
             "VALUES (92010, 'Room', 'R', 1, '0'), (92020, 'Cash', 'C', 2, '0'), (92099, 'Rounding', 'D', 7, '0')");
        // 11 Feb: a room for 1000 paid with 990 (a diff of 10); 12 Feb: 500 paid in full; hotel 72: 300 paid.
        Transaction(Day11, 920071, 92010, 1000.0, true, 200m);
        Transaction(Day11, 920071, 92020, 990.0, false, 0m);
        Transaction(Day12, 920071, 92010, 500.0, true, 100m);
        Transaction(Day12, 920071, 92020, 500.0, false, 0m);
        Transaction(Day11, 920072, 92010, 300.0, true, 60m);
        Transaction(Day11, 920072, 92020, 300.0, false, 0m);
    }

    /// <summary>
    /// An invoice of 1250.00 for a room on 11 Feb (hotel 71, account Room), number 1234567, bill 5501, to the
    /// guest company 920075 (Guest AS).
    /// </summary>
    public static void SeedInvoice()
    {
        SeedInvoice(1, "Guest AS", null, 1234567, 5501, 1250);
    }

    /// <summary>
    /// Invoice <paramref name="n"/> (1 to 9; rows 9200n, customer 92007(4+n)) for a room on 11 Feb (hotel 71,
    /// account Room) to the company <paramref name="company"/>, with its debtor account or none.
    /// </summary>
    public static void SeedInvoice(int n, string company, string debtorAccount, int invoiceNumber, int billNumber, double amount)
    {
        int id = 92000 + n, customer = 920074 + n;
        Exec("INSERT INTO dbo.Customer (CustomerNumber, LastName, PhoneNumber, DebtorAccount, CustomerTypeNumber, ProvisionPostOnGuest) VALUES (@p0, @p1, '555 12 34', @p2, 1, 0)",
             customer, company, (object)debtorAccount ?? DBNull.Value);
        Exec("INSERT INTO dbo.PERSONEL (UserIDNumber, UserIDCode, FirstName, LastName, PASSWD, PasswordExpireAfter, DateOfPassword, UserTypeNumber) VALUES (@p0, 'EXP', 'Ex', 'Port', 'x', 0, '20190101', 1)", id);
        Exec("INSERT INTO dbo.Currency (PK_Currency) VALUES (@p0)", id);
        Exec("INSERT INTO dbo.RESERVATIONADDRESS (AddressNumber, Link, LastName) VALUES (@p0, @p1, @p2)", id, customer, company);
        Exec("INSERT INTO dbo.FOLIOS (FolioNumber, ReferenceNumber, GuestNumber, ReservationAddressNumber, HotelCustomerNumber) VALUES (@p0, @p0, 1, @p0, 920071)", id);
        Exec("INSERT INTO dbo.Invoices (PkInvoice, InvoiceNumber, BillNumber, DateTimeStamp, FkStaff) VALUES (@p0, @p1, @p2, @p3, @p0)", id, invoiceNumber, billNumber, Day11);
        Exec("INSERT INTO dbo.Transactions (DateStamp, UserIDNumber, FolioNumber, Pieces, PriceOverwrite, CurrencyNumber, ShowOnBillFlag, TextOverwrite, Debit, MovedDeleted, " +
             "WareNumber, Payment, AccountNumber, GlobalTransactionNumber, RealDateTimeforTransaction, FK_DepartmentNumber, HotelCustomerNumber, ChargedWithCard, OriginalGlobalTransactionNumber) " +
             "VALUES (@p0, @p1, @p1, 1, @p2, @p1, 1, 'Room', 1, 0, 1, 1, 92010, 1, @p0, 1, 920071, 0, 1)", Day11, id, amount);
        Exec("INSERT INTO dbo.InvoiceTransactionXTab (FkInvoice, FkTransaction) SELECT @p0, TransactionNumber FROM dbo.Transactions WHERE FolioNumber = @p0", id);
    }

    public static void Transaction(DateTime day, int hotelCustomer, int account, double amount, bool debit, decimal vat)
    {
        Exec("INSERT INTO dbo.Transactions (DateStamp, UserIDNumber, FolioNumber, Pieces, PriceOverwrite, CurrencyNumber, ShowOnBillFlag, TextOverwrite, " +
             "Debit, VATValue, MovedDeleted, WareNumber, Payment, AccountNumber, GlobalTransactionNumber, RealDateTimeforTransaction, FK_DepartmentNumber, " +
             "HotelCustomerNumber, ChargedWithCard, OriginalGlobalTransactionNumber) " +
             "VALUES (@p0, 1, 1, 1, @p1, 1, 1, 'line', @p2, @p3, 0, 1, 1, @p4, 1, @p0, 1, @p5, 0, 1)", day, amount, debit, vat, account, hotelCustomer);
    }

    public static void SetSystemDate(DateTime day)
    {
        Exec("DELETE FROM dbo.System; INSERT INTO dbo.System (SystemDate) VALUES (@p0)", day.ToString("yyyyMMdd"));
    }

    /// <summary>
    /// Sets a hotel setup value in the database and in the engine's cache of it (the engine reads a
    /// key once per process).
    /// </summary>
    public static void SetHotelSetup(string key, string value)
    {
        if ((int)SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT COUNT(*) FROM dbo.HOTELSETUP WHERE SEARCHKEY = @p0", key) == 0)
            Exec("INSERT INTO dbo.HOTELSETUP (SEARCHKEY, KeyValue) VALUES (@p0, @p1)", key, value);
        HotelSetupClass.GetItem(key).KeyValue = value;
        HotelSetupClass.SaveItem(new CommonLibrary.Database.HOTELSETUP { SEARCHKEY = key, KeyValue = value });
    }

    /// <summary>
    /// A bookkeeping template from the defaults, summing the amounts with VAT per account and day of
    /// the hotels processed, writing to day and period folders under <paramref name="folder"/>.
    /// </summary>
    public static BookkeepingClass Bookkeeping(string folder, ExportFormats format)
    {
        var eeb = Template<BookkeepingClass>(folder, format);
        FieldCollectionClass group = eeb.FieldCollections[0];
        group.GetFieldByFieldID(WithoutVat, true).FieldEnabled = false;
        group.GetFieldByFieldID(Vat, true).FieldEnabled = false;
        FieldClass hotel = group.GetFieldByFieldID(HotelNumber, true);
        hotel.FilterFormula = "HotelCustomer.HotelNumber IN ({DominoHotelNumberListEnum})";
        hotel.SortNumber = 2;
        return eeb;
    }

    /// <summary>A template of the kind from its defaults, writing to day and period folders under <paramref name="folder"/>.</summary>
    public static T Template<T>(string folder, ExportFormats format) where T : EconomyExportBase, new()
    {
        var eeb = new T();
        eeb.InitializeToDefault();
        // Settings of its own, so the shared default items stay as they are.
        var items = eeb.UserInterfaceClass.UserInterFaceCollection;
        for (int i = 0; i < items.Count; i++)
            items[i] = items[i].Clone();
        Setting(eeb, PathDay, Path.Combine(folder, "day"));
        Setting(eeb, PathPeriod, Path.Combine(folder, "period"));
        eeb.ExportFormat = format;
        eeb.Delimiter = ';';
        return eeb;
    }

    /// <summary>
    /// A group of the invoice defaults (the day's invoices, one line each, with the default joins) with only
    /// the fields given by ID, in that order: an invoice template's own group, a bookkeeping template's second.
    /// Its group node, named <paramref name="name"/>, with a node per field, is the last under the root.
    /// </summary>
    public static TreeNode InvoiceGroup(EconomyExportBase eeb, string name, params string[] fieldIds)
    {
        TreeNode root = eeb.TemplateOut.TreeView.Nodes[0];
        FieldCollectionClass group = eeb.FieldCollections[0];
        if (eeb is InvoiceClass)
            root.Nodes.Clear();
        else
            eeb.FieldCollections.Add(group = new FieldCollectionClass(eeb));
        group.FieldCollectionName = name;
        group.GlobalSQL = InvoiceDefintion.DefaultGlobalSQL.Clone(group);
        group.List.Clear();
        foreach (string id in fieldIds)
        {
            FieldClass field = InvoiceDefintion.DefaultFieldCollection.First(f => f.FieldID == id).Clone(group);
            field.FieldEnabled = true;
            group.List.Add(field);
        }
        TreeNode node = root.Nodes.Add(name);
        node.Tag = new TreeNodeDataClass(node) { NodeFormat = TreeNodeDataClass.NodeFormatTypes.Group, Group = group, GroupName = name };
        eeb.TemplateOut.TreeView.SelectedNode = node;
        TemplateOutClass.SynchronizeGroup(eeb.TemplateOut.TreeView);
        return node;
    }

    /// <summary>
    /// Readies a group for XML output: its node named <paramref name="name"/>, the nodes under it without the
    /// spaces an XML name cannot hold, its fields' values unquoted.
    /// </summary>
    public static void XmlGroup(TreeNode group, string name)
    {
        group.Text = name;
        foreach (TreeNode n in group.Nodes)
            n.Text = n.Text.Replace(" ", "");
        foreach (FieldClass f in ((TreeNodeDataClass)group.Tag).Group.List)
            f.QuoteWith = "";
    }

    /// <summary>
    /// Settings found by name (as Apps read theirs), each given as "name=value", added as the user's own where
    /// the template has none of that name.
    /// </summary>
    public static void NamedSettings(EconomyExportBase eeb, params string[] settings)
    {
        foreach (string setting in settings)
        {
            string name = setting.Substring(0, setting.IndexOf('=')), value = setting.Substring(name.Length + 1);
            UserInterfaceItemClass item = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName(name);
            if (item == null)
                eeb.UserInterfaceClass.UserInterFaceCollection.Add(item = new UserInterfaceItemClass { Name = name, ID = Guid.NewGuid().ToString().ToUpper(),
                    Type = UserInterfaceItemType.String, Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.User });
            item.DefaultValue = value;
            item.UserValue = value;
        }
    }

    /// <summary>The settings the host adapter lists for its loaded template, by name: each one's ID and user value.</summary>
    public static Dictionary<string, string[]> Settings(IUserInterfaceClass70 engine)
    {
        var settings = new Dictionary<string, string[]>();
        for (int i = 0; i < engine.GetUserInterfaceCount(); i++)
        {
            string name, id, userValue, defaultValue, group;
            UserInterfaceItemType type;
            Assert.True(engine.GetUserInterfaceInfo(i, out name, out id, out type, out userValue, out defaultValue, out group));
            settings[name] = new[] { id, userValue };
        }
        return settings;
    }

    /// <summary>A setting's value as stored in the template (a template without stored settings uses the defaults).</summary>
    public static void Setting(EconomyExportBase eeb, string id, string value)
    {
        UserInterfaceItemClass item = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem(id);
        item.DefaultValue = value;
        item.UserValue = value;
    }

    public static string Save(EconomyExportBase eeb)
    {
        string name = "ExportRun " + Guid.NewGuid().ToString("N").Substring(0, 12);
        TemplateDB.SaveTemplateToDB(name, eeb, TemplateDB.UserCreated.User);
        return name;
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "exportrun_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Runs the action, answering each message box the engine shows on this thread with Yes (or OK),
    /// and returns the texts of the boxes.
    /// </summary>
    public static List<string> AnsweringBoxes(Action action)
    {
        var shown = new List<string>();
        EventHandler idle = delegate
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (box.GetType().Name != "MessageBoxForm" || !box.Visible || box.InvokeRequired || box.DialogResult != DialogResult.None)
                    continue;
                FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                shown.Add(text == null ? box.Text : (string)text.GetValue(box));
                box.DialogResult = box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK;
            }
        };
        Application.Idle += idle;
        try { action(); }
        finally { Application.Idle -= idle; }
        return shown;
    }

    /// <summary>The files under the folder, by path relative to it with '/', and their text.</summary>
    public static SortedDictionary<string, string> Files(string folder)
    {
        var files = new SortedDictionary<string, string>(StringComparer.Ordinal);
        if (Directory.Exists(folder))
            foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                files[f.Substring(folder.Length + 1).Replace('\\', '/')] = File.ReadAllText(f);
        return files;
    }
}

/// <summary>
/// A test class running exports: the hotel days seeded, an export folder, and the templates it saves;
/// the rows, the folder and the templates are removed after each test.
/// </summary>
public abstract class ExportRunTestBase : IDisposable
{
    protected readonly string folder = ExportRun.NewFolder();
    readonly List<string> templates = new List<string>();

    protected ExportRunTestBase()
    {
        ExportRun.SeedHotelDays();
    }

    public void Dispose()
    {
        foreach (string name in templates)
            TemplateDB.DeleteTemplate(name);
        ExportRun.Cleanup();
        Directory.Delete(folder, true);
    }

    protected string Save(EconomyExportBase eeb)
    {
        string name = ExportRun.Save(eeb);
        templates.Add(name);
        return name;
    }

    /// <summary>
    /// Fills in settings of a system template, each given as "name=value", as the front end does (the
    /// template loaded through the host adapter, its listed settings set by name and saved).
    /// </summary>
    protected void SystemTemplateSettings(string template, params string[] settings)
    {
        templates.Add(template);
        IUserInterfaceClass70 engine = new CUserInterfaceClass70();
        engine.LoadTemplateObject(template, "1");
        foreach (var listed in ExportRun.Settings(engine))
        {
            string setting = settings.FirstOrDefault(s => s.StartsWith(listed.Key + "="));
            if (setting != null)
                engine.SetUserInterfaceInfo(listed.Key, setting.Substring(listed.Key.Length + 1), listed.Value[0]);
        }
        engine.SaveTemplateObject();
    }
}

// Export runs end to end: a template stored in the hotel database, its SQL composed and run on the stand-in,
// the rows written to the export folder.
[Collection(SqlServerStandIn.Shared)]
public class ExportRunTests : ExportRunTestBase
{
    static string Lines(params string[] lines)
    {
        return string.Concat(lines.Select(l => l + Environment.NewLine));
    }

    [Fact]
    public void PeriodRunWritesTheMergedDaysToOneCsvFileWithTheDiffLine()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.MergeDays = true;
        eeb.OutputFileName = "BR{DateEnumFirst}-{DateEnumLast}.csv";
        string name = Save(eeb);

        var boxes = ExportRun.AnsweringBoxes(() =>
            TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day12));

        Assert.StartsWith("Export will be generated from", boxes[0]);
        Assert.Equal("Done", boxes.Last());
        var files = ExportRun.Files(folder);
        Assert.Equal(new[] { "period/BR20190211-20190212.csv" }, files.Keys);
        // Each day's lines, sorted by account; 11 Feb is 10.00 short, so its diff line takes the
        // difference to the diff account (12 Feb has none).
        Assert.Equal(Lines(
            "\"11.02.2019\";\"92010\";\"Room\";\"1000.00\";\"R\";\"1\";\"71\"",
            "\"11.02.2019\";\"92010\";\"Room\";\"300.00\";\"R\";\"1\";\"72\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-990.00\";\"C\";\"1\";\"71\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-300.00\";\"C\";\"1\";\"72\"",
            "\"11.02.2019\";\"92099\";\"Rounding\";\"-10.00\";\"D\";\"\";\"\"",
            "\"12.02.2019\";\"92010\";\"Room\";\"500.00\";\"R\";\"1\";\"71\"",
            "\"12.02.2019\";\"92020\";\"Cash\";\"-500.00\";\"C\";\"1\";\"71\""), files.Values.Single());
    }

    [Fact]
    public void ScheduledRunExportsEachDayNotYetExportedAndStoresTheLastDay()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string name = Save(eeb);
        ExportRun.SetSystemDate(new DateTime(2019, 2, 13));
        ExportRun.SetHotelSetup("LastExportDateOfTemplate2", "20190210");

        // As the service calls it: template number 2, planned now, not after the night audit.
        TemplateExecuterClass.ExecuteTemplate(name, TemplateDB.UserCreated.User, 2, DateTime.Now, false);

        var files = ExportRun.Files(folder);
        Assert.Equal(new[] { "day/BR20190211.csv", "day/BR20190212.csv" }, files.Keys);
        Assert.Equal(5, files["day/BR20190211.csv"].Split('\n').Length - 1);
        Assert.StartsWith("\"12.02.2019\";\"92010\";\"Room\";\"500.00\"", files["day/BR20190212.csv"]);
        Assert.Equal("20190212", SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'LastExportDateOfTemplate2'"));

        // Run again the same day: nothing is left to export, and no file is written.
        Directory.Delete(Path.Combine(folder, "day"), true);
        TemplateExecuterClass.ExecuteTemplate(name, TemplateDB.UserCreated.User, 2, DateTime.Now, false);
        Assert.Empty(ExportRun.Files(folder));
    }

    [Fact]
    public void WeeklyScheduledRunExportsTheWeeksSinceTheLastExport()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.JumpExportDayType = TypeLibLocal.JumpExportDayEnum.Week;
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string name = Save(eeb);
        ExportRun.SetSystemDate(new DateTime(2019, 2, 13));
        ExportRun.SetHotelSetup("LastExportDateOfTemplate2", "20190110");

        TemplateExecuterClass.ExecuteTemplate(name, TemplateDB.UserCreated.User, 2, DateTime.Now, false);

        // 33 days but five weeks not yet exported: a file for each, from the day after the last export.
        Assert.Equal(new[] { "day/BR20190111.csv", "day/BR20190118.csv", "day/BR20190125.csv", "day/BR20190201.csv", "day/BR20190208.csv" },
            ExportRun.Files(folder).Keys);
        Assert.Equal("20190212", SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'LastExportDateOfTemplate2'"));
    }

    [Fact]
    public void ManualRunExportsTheDaysNotYetExportedAfterTheUserSaysYes()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string name = Save(eeb);
        ExportRun.SetSystemDate(new DateTime(2019, 2, 12));
        ExportRun.SetHotelSetup("LastExportDateOfTemplate1", "20190210");

        var boxes = ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplateNow(name, TemplateDB.UserCreated.User, 1));

        Assert.Contains("from '" + ExportRun.Day11.ToShortDateString() + "' to '" + ExportRun.Day11.ToShortDateString() + "'", boxes[0]);
        Assert.Equal(new[] { "day/BR20190211.csv" }, ExportRun.Files(folder).Keys);
        Assert.Equal("20190211", SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'LastExportDateOfTemplate1'"));
    }

    [Fact]
    public void DominoSplitWritesEachHotelsLinesToItsOwnFolder()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        ExportRun.Setting(eeb, ExportRun.SplitDomino, "True");
        eeb.OutputFileName = "BR{DateEnum}_{DominoHotelNumberEnum}.csv";
        string name = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));

        var files = ExportRun.Files(Path.Combine(folder, "period"));
        Assert.Equal(Lines(
            "\"11.02.2019\";\"92010\";\"Room\";\"1000.00\";\"R\";\"1\";\"71\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-990.00\";\"C\";\"1\";\"71\"",
            "\"11.02.2019\";\"92099\";\"Rounding\";\"-10.00\";\"D\";\"\";\"\""), files["71/BR20190211_71.csv"]);
        Assert.Equal(Lines(
            "\"11.02.2019\";\"92010\";\"Room\";\"300.00\";\"R\";\"1\";\"72\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-300.00\";\"C\";\"1\";\"72\""), files["72/BR20190211_72.csv"]);
    }

    [Fact]
    public void GroupsWithOneUnionLinkAreReadAsOneResult()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        FieldCollectionClass first = eeb.FieldCollections[0];
        var second = new FieldCollectionClass(eeb) { FieldCollectionName = "Second hotel", UnionLinkNumber = 1 };
        second.GlobalSQL = first.GlobalSQL.Clone(second);
        second.List.AddRange(first.List.Select(f => f.Clone(second)));
        eeb.FieldCollections.Add(second);
        first.UnionLinkNumber = 1;
        first.GlobalSQL.GlobalWhereClause = new[] { "HotelCustomer.HotelNumber = 71" };
        second.GlobalSQL.GlobalWhereClause = new[] { "HotelCustomer.HotelNumber = 72" };
        string name = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));

        // The first group's node writes both groups' rows, in the first group's order.
        Assert.Equal(Lines(
            "\"11.02.2019\";\"92010\";\"Room\";\"1000.00\";\"R\";\"1\";\"71\"",
            "\"11.02.2019\";\"92010\";\"Room\";\"300.00\";\"R\";\"1\";\"72\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-990.00\";\"C\";\"1\";\"71\"",
            "\"11.02.2019\";\"92020\";\"Cash\";\"-300.00\";\"C\";\"1\";\"72\"",
            "\"11.02.2019\";\"92099\";\"Rounding\";\"-10.00\";\"D\";\"\";\"\""), ExportRun.Files(folder)["period/BR20190211.csv"]);
    }

    [Fact]
    public void IgnoreEmptyFileLeavesOutOnlyTheDaysWithoutRows()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        ExportRun.Setting(eeb, ExportRun.IgnoreEmpty, "True");
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string name = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day12.AddDays(1)));

        Assert.Equal(new[] { "period/BR20190211.csv", "period/BR20190212.csv" }, ExportRun.Files(folder).Keys);
    }

    [Fact]
    public void PlaceholdersInFileNameHeaderLinesAndFooterAreResolvedDuringTheRun()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{SystemDate(DateFormat = yyMMdd)}_{DateEnum(DateFormat = ddMM)}.csv";
        TreeNode group = eeb.TemplateOut.TreeView.Nodes[0].Nodes[0];
        var data = (TreeNodeDataClass)group.Tag;
        data.Header = new[] { "H;{MainHotelNumber};{HotelSetupValue(SearchKey = ExportRunCompany)}" };
        data.Footer = new[] { "T;{SumOfSpecificField(Group = Default group, FieldOutput = PriceOverWrite With Vat)}" };
        // A running total: the amount post-edited to the sum so far.
        FieldCollectionClass fields = eeb.FieldCollections[0];
        FieldClass running = fields.GetFieldByFieldID(ExportRun.WithVat, true).Clone(fields);
        running.FieldID = Guid.NewGuid().ToString();
        running.OutputName = "Running";
        running.PostFieldEditStatic = "{SumField}";
        running.DiffAccountOutput = "{SumField}";
        fields.List.Add(running);
        TreeNode total = group.Nodes.Add("Running");
        total.Tag = new TreeNodeDataClass(total) { NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field, FieldID = running.FieldID };
        TreeNode line = group.Nodes.Insert(0, "Line");
        line.Tag = new TreeNodeDataClass(line) { NodeFormat = TreeNodeDataClass.NodeFormatTypes.Text,
            Text = "{IncrementalNumber(Name = Line" + Guid.NewGuid().ToString("N") + ", IncrementFormat = 1++, ReturnResult = true)}" };
        string name = Save(eeb);
        ExportRun.SetSystemDate(new DateTime(2019, 2, 13));
        ExportRun.SetHotelSetup("ExportRunCompany", "Hotel Oy");
        try
        {
            ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));
        }
        finally
        {
            ExportRun.Exec("DELETE FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'ExportRunCompany'");
        }

        var files = ExportRun.Files(folder);
        Assert.Equal(new[] { "period/BR190213_1102.csv" }, files.Keys);
        // The main hotel is the first local hotel by customer number (the database may hold others' hotels).
        object main = SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT TOP 1 HotelNumber FROM dbo.Customer WHERE CustomerTypeNumber = 7 AND LocalHotel = 1 ORDER BY CustomerNumber");
        Assert.Equal(Lines(
            "H;" + main + ";Hotel Oy",
            "1;\"11.02.2019\";\"92010\";\"Room\";\"1000.00\";\"R\";\"1\";\"71\";\"1000.00\"",
            "2;\"11.02.2019\";\"92010\";\"Room\";\"300.00\";\"R\";\"1\";\"72\";\"1300.00\"",
            "3;\"11.02.2019\";\"92020\";\"Cash\";\"-990.00\";\"C\";\"1\";\"71\";\"310.00\"",
            "4;\"11.02.2019\";\"92020\";\"Cash\";\"-300.00\";\"C\";\"1\";\"72\";\"10.00\"",
            "5;\"11.02.2019\";\"92099\";\"Rounding\";\"-10.00\";\"D\";\"\";\"\";\"10.00\"",
            "T;10"), files.Values.Single());
    }

    [Fact]
    public void SettingValueAndDateFunctionsInAHeaderGiveTheirValuesAsDocumented()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        ((TreeNodeDataClass)eeb.TemplateOut.TreeView.Nodes[0].Nodes[0].Tag).Header = new[] {
            "H;{GetUserInterfaceItemValue(UI = Split domino export files, IF = False, THEN = one, ELSE = two)};{CurrentDateTime(DateTimeFormat = yyyy)};" +
            "{DateLastMonth};{DateLastMonth(DateFormat = yyyyMM, Add = -2)};{CurrentDateTime}" };
        string name = Save(eeb);

        DateTime before = DateTime.Now;
        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day12, ExportRun.Day12));
        DateTime after = DateTime.Now;

        // The values without the spaces after '='; last month as yyyyMM unless told otherwise; the time of
        // day in 24-hour form (12-hour form reads an afternoon stamp 12 hours early).
        string[] header = ExportRun.Files(folder)["period/BR20190212.csv"].Split(new[] { Environment.NewLine }, StringSplitOptions.None)[0].Split(';');
        Assert.Equal(new[] { "H", "one", before.ToString("yyyy"), DateTime.Today.AddMonths(-1).ToString("yyyyMM"), DateTime.Today.AddMonths(-2).ToString("yyyyMM") }, header.Take(5));
        DateTime stamp = DateTime.ParseExact(header[5], "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(stamp, before.AddSeconds(-1), after);
    }

    [Fact]
    public void NewInvoiceTemplateRunsFromItsDefaults()
    {
        ExportRun.SeedInvoice(1, "Guest AS", null, 1234567, 5501, 1250);
        ExportRun.SeedInvoice(2, "Firm AB", "4711", 1234568, 5502, 800);
        var eeb = new InvoiceClass();
        eeb.InitializeToDefault();
        string name = Save(eeb);

        // As the front end runs it: the period folder set, the template saved and run for 11 Feb.
        IUserInterfaceClass70 engine = new CUserInterfaceClass70();
        engine.LoadTemplateObject(name, "2");
        engine.SetUserInterfaceInfo("Export path period", Path.Combine(folder, "period"), ExportRun.PathPeriod);
        engine.SaveTemplateObject();
        Assert.Equal("Done", ExportRun.AnsweringBoxes(() => engine.RunExportPeriod(name, "2", 1, "20190211", "20190211")).Last());

        // The defaults' format (Text) writes each invoice as an element of the group; the debtor is the
        // customer's debtor account, else the invoice address's customer number.
        string file = ExportRun.Files(folder)["period/DB20190211.dat"];
        Assert.Equal(2, file.Split(new[] { "</Concorde 45>" }, StringSplitOptions.None).Length - 1);
        foreach (string[] invoice in new[] { new[] { "920075", "5501", "1250.00" }, new[] { "4711", "5502", "800.00" } })
            Assert.Contains(Lines("<DEBTORACCOUNT>\"" + invoice[0] + "\"</DEBTORACCOUNT>", "    <BillNumber>\"" + invoice[1] + "\"</BillNumber>",
                "    <InvoiceAmount>\"" + invoice[2] + "\"</InvoiceAmount>", "    <Creditnote>\"1\"</Creditnote>", "    <Creditor>\"D\"</Creditor>"), file);
    }

    [Fact]
    public void KidOcrPostEditWritesTheInvoiceNumbersReference()
    {
        ExportRun.SeedInvoice();
        var eeb = ExportRun.Template<InvoiceClass>(folder, ExportFormats.CSV);
        eeb.OutputFileName = "DB{DateEnum}.csv";
        string kid = "6b8c6f1f-58b0-4235-87ca-9f2fb6658890";
        ExportRun.InvoiceGroup(eeb, "Invoice", ExportRun.Date, ExportRun.BillNumber, ExportRun.InvoiceAmount, kid);
        eeb.FieldCollections[0].GetFieldByFieldID(kid, true).PostFieldEditStatic = "{Kid_OCR(InvoicePaymentIdentification = InvoiceNumber)}";
        string name = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));

        Assert.Equal(Lines("\"11.02.2019\";\"5501\";\"1250.00\";\"12345674\""), ExportRun.Files(folder)["period/DB20190211.csv"]);
    }

    [Fact]
    public void TheAppIsFoundAmongOtherTypesOfItsAssembly()
    {
        // An App whose assembly holds a static and an abstract class before the App class.
        string app = Path.Combine(folder, "ListingApp.dll");
        var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
            new System.CodeDom.Compiler.CompilerParameters(new[] { typeof(AppsBaseClass).Assembly.Location, "System.dll" }, app),
            "using System.Collections.Generic; using System.IO; using Meldevio.Economy.ExportDLL;\n" +
            "public static class Names { public const string List = \"app.txt\"; }\n" +
            "public abstract class ListingBase : AppsBaseClass { public override List<UserInterfaceItemClass> UserInterfaceItems { get { return null; } } }\n" +
            "public class ListingApp : ListingBase { public override void Execute(EconomyExportBase eeb, List<string> fileList) {\n" +
            "    File.WriteAllLines(Path.Combine(Path.GetDirectoryName(fileList[0]), Names.List), fileList.ToArray()); } }\n");
        Assert.Empty(compiled.Errors);
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        eeb.AppPath = app;
        string name = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(name, TemplateDB.UserCreated.User, 1, ExportRun.Day12, ExportRun.Day12));

        Assert.EndsWith("BR20190212.csv", File.ReadAllText(Path.Combine(folder, "period", "app.txt")).Trim());
    }

    [Fact]
    public void DeepTestTriesEverySettingCombinationAndReportsTheOneThatFails()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        FieldCollectionClass group = eeb.FieldCollections[0];
        // A field read only when files are split per hotel (function GroupBy, else System), with SQL that cannot run.
        FieldClass broken = group.GetFieldByFieldID("C8C97274-D114-4458-A1D0-1761423E6002", true);
        broken.FieldName = "Accounts.NoSuchColumn";
        broken.ControlByCollection.Add(new ControlFieldByHSClass(broken) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = ExportRun.SplitDomino,
            Argument2_Value = 0, Compare_Value = 0, Value_Value = "True", Condition1_Value = (int)Meldevio.TypeLibrary.EconomyExportTL.FieldFunction.GroupBy,
            Condition2_Value = (int)Meldevio.TypeLibrary.EconomyExportTL.FieldFunction.System });
        var tests = new List<int>();
        DeepTestPerformEventHandler asked = (sender, e) => tests.Add(e.Count);
        DeepTestClass.DeepTestPerformEvent += asked;
        try
        {
            // As set (not split) the group runs; the deep test also tries the other setting.
            Assert.False(SQLComposerClass.IsFieldUsedInSQL(broken));
            var failure = Assert.Throws<DeepTestClassException>(() => DeepTestClass.RunDeepTestNew(group));
            Assert.Equal(DeepTestClassException.ExceptionTypes.Condition, failure.ExceptionType);
            Assert.Contains("will fail in Group: 'Default group'", (string)failure.ExceptionInfo[0]);
            Assert.Contains("Field: Accounts Code - Condition: If (UI Split domino export files", (string)failure.ExceptionInfo[0]);
            Assert.Contains("Accounts.NoSuchColumn AS [Accounts Code]", ((StringFuncResolverResult)failure.ExceptionInfo[1]).ResolvedText);
            Assert.Equal(ScanType.None, eeb.ScanTypePerformed);

            broken.FieldName = "Accounts.Code";
            DeepTestClass.RunDeepTestNew(group);
            Assert.Equal(ScanType.Deep, eeb.ScanTypePerformed);
            Assert.Equal(new[] { 2, 2 }, tests);
        }
        finally
        {
            DeepTestClass.DeepTestPerformEvent -= asked;
        }
    }

    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int fd, int fd2);
    [DllImport("libc")] static extern int close(int fd);

    [Fact]
    public void SchemaPreviewIsWrittenToTheTempFolderAndShownInNotepad()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.Text);
        string name = Save(eeb);
        string schema = Path.Combine(Path.GetTempPath(), "Schema for " + name);

        // Notepad is the stand-in (stubs/notepad on PATH, as the README starts the exporting programs): it prints
        // the file to the standard output, here a file of the test's.
        string path = Environment.GetEnvironmentVariable("PATH"), shown = Path.Combine(folder, "shown");
        Environment.SetEnvironmentVariable("PATH", Path.Combine(SqlServerStandIn.RepositoryRoot, "stubs", "notepad") + ":" + path);
        int stdout = dup(1);
        string returned = null;
        List<string> boxes;
        using (var output = File.Create(shown))
        {
            dup2((int)output.SafeFileHandle.DangerousGetHandle(), 1);
            try { boxes = ExportRun.AnsweringBoxes(() => returned = new CUserInterfaceClass70().ExportSchema(name, "2")); }
            finally { dup2(stdout, 1); close(stdout); Environment.SetEnvironmentVariable("PATH", path); }
        }

        string text = File.ReadAllText(schema);
        for (int i = 0; i < 100 && !File.ReadAllText(shown).Contains(text); i++)
            System.Threading.Thread.Sleep(100);
        File.Delete(schema);
        Assert.Contains(text, File.ReadAllText(shown));
        Assert.Equal(schema, returned);
        Assert.Empty(boxes);
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\r\n<RootNode>\r\n  <Concorde 45>\r\n    <DateStamp>[DateStamp]</DateStamp>", text);
        Assert.EndsWith("</RootNode>", text);
        Assert.Contains("<AccountNumber>[Account Number]</AccountNumber>", text);
    }

    [Fact]
    public void MailTestAndTheErrorOfAScheduledRunAreMailedToTheTemplatesServer()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        ExportRun.Setting(eeb, ExportRun.MailTo, "accounts@hotel.example");
        ExportRun.Setting(eeb, ExportRun.MailHost, "127.0.0.1");
        ExportRun.Setting(eeb, ExportRun.MailFrom, "export@hotel.example");
        eeb.FieldCollections[0].GlobalSQL.BaseTable = "NoSuchTable";
        string name = Save(eeb);
        ExportRun.SetSystemDate(new DateTime(2019, 2, 13));
        ExportRun.SetHotelSetup("LastExportDateOfTemplate2", "20190211");

        using (var sink = new SmtpSink())
        {
            var boxes = ExportRun.AnsweringBoxes(() => TemplateExecuterClass.EmailTest(name, TemplateDB.UserCreated.User));
            Assert.Equal(new[] { "Email send succesfully." }, boxes);
            string test = sink.Next();
            Assert.Contains("To: accounts@hotel.example", test);
            Assert.Contains("From: export@hotel.example", test);
            Assert.Contains("Subject: Meldevio Economy Export System error.", test);
            Assert.Contains("This is for test only. Email was send succesfully", test);
            Assert.Contains("EconomyExport.log", test);

            // A scheduled run whose SQL fails mails the error with the log attached.
            TemplateExecuterClass.ExecuteTemplate(name, TemplateDB.UserCreated.User, 2, DateTime.Now, false);
            string error = sink.Next();
            Assert.Contains("encountered an error during export", error);
            Assert.Contains("Error in template: '" + name + "'", error);
            Assert.Contains("nosuchtable", error.ToLower());
        }
        Assert.Empty(ExportRun.Files(folder));
        Assert.Equal("20190211", SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'LastExportDateOfTemplate2'"));
    }

    [Fact]
    public void FrontEndSetsASettingThroughTheHostAdapterAndRunsThePeriod()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string name = Save(eeb);
        string chosen = Path.Combine(folder, "chosen");

        IUserInterfaceClass70 engine = new CUserInterfaceClass70();
        engine.LoadTemplateObject(name, "2");
        var settings = ExportRun.Settings(engine);
        Assert.Equal(Path.Combine(folder, "period"), settings["Export path period"][1]);
        Assert.Equal("False", settings["Split domino export files"][1]);
        engine.SetUserInterfaceInfo("Export path period", chosen, settings["Export path period"][0]);
        engine.SaveTemplateObject();

        // A new load finds the setting the front end saved, and the run writes there.
        engine = new CUserInterfaceClass70();
        engine.LoadTemplateObject(name, "2");
        ExportRun.AnsweringBoxes(() => engine.RunExportPeriod(name, "2", 1, "20190212", "20190212"));

        Assert.Equal(new[] { "chosen/BR20190212.csv" }, ExportRun.Files(folder).Keys);
    }
}

/// <summary>An SMTP server on 127.0.0.1:25 (the port SmtpClient(host) uses) keeping each message it is given.</summary>
sealed class SmtpSink : IDisposable
{
    readonly System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 25);
    readonly System.Collections.Concurrent.BlockingCollection<string> messages = new System.Collections.Concurrent.BlockingCollection<string>();

    public SmtpSink()
    {
        listener.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            try { while (true) messages.Add(Receive(listener.AcceptTcpClient())); }
            catch (System.Net.Sockets.SocketException) { }
            catch (ObjectDisposedException) { }
        });
    }

    /// <summary>The next message (headers and body).</summary>
    public string Next()
    {
        string message;
        Assert.True(messages.TryTake(out message, 20000), "no mail came");
        return message;
    }

    static string Receive(System.Net.Sockets.TcpClient client)
    {
        using (client)
        {
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            var message = new System.Text.StringBuilder();
            bool data = false;
            writer.WriteLine("220 sink");
            for (string line; (line = reader.ReadLine()) != null; )
            {
                if (data)
                {
                    if (line == ".") { data = false; writer.WriteLine("250 ok"); }
                    else message.AppendLine(line);
                }
                else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase)) { data = true; writer.WriteLine("354 go on"); }
                else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase)) { writer.WriteLine("221 bye"); break; }
                else writer.WriteLine("250 ok");
            }
            return message.ToString();
        }
    }

    public void Dispose()
    {
        listener.Stop();
    }
}
