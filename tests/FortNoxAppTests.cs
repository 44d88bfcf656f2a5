using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FortNoxApp;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

/// <summary>
/// The Fortnox App (003) against the FortnoxAPILibrary stand-in's store: run by the service's export run of the
/// system template "Fortnox Mixed App", which writes the day's lines as <c>&lt;Bookeeping&gt;</c> and its invoices
/// as <c>&lt;Invoice&gt;</c> elements in the shape the App reads; its error report, by the engine's loader on a
/// file written by hand.
/// </summary>
[Collection(SqlServerStandIn.Shared)]
public class FortNoxAppTests : ExportRunTestBase
{
    readonly string store;

    public FortNoxAppTests()
    {
        store = Path.Combine(folder, "FortnoxStore.xml");
        Environment.SetEnvironmentVariable("FORTNOX_STORE", store);
        File.WriteAllText(store, "<FortnoxStore><AccessToken>tok-1</AccessToken><ClientSecret>sec-1</ClientSecret></FortnoxStore>");
    }

    /// <summary>The App's settings, which it reads by name.</summary>
    static void AppSettings(EconomyExportBase eeb)
    {
        eeb.AppPath = "FortNoxApp.dll";
        ExportRun.NamedSettings(eeb, "SMPT Host=127.0.0.1", "Email From=export@hotel.example", "AccessToken=tok-1", "ClientSecret=sec-1",
            "Error report email recipients=accounts@hotel.example", "Subject=Fortnox import errors");
    }

    [Fact]
    public void ServiceRunOfTheMixedSystemTemplateStoresCustomerAccountsArticleInvoiceAndOneVoucher()
    {
        ExportRun.SeedInvoice();
        // The front end fills in the App's settings of the system template; the service runs it as export 1
        // (HOTELSETUP TextValue 1: a system template) for the days after the last export.
        SystemTemplateSettings("Fortnox Mixed App", "Export path day=" + folder, "Export path period=" + folder, "SMPT Host=127.0.0.1",
            "Email From=export@hotel.example", "AccessToken=tok-1", "ClientSecret=sec-1", "Error report email recipients=accounts@hotel.example");
        ExportRun.SetSystemDate(ExportRun.Day12);
        ExportRun.SetHotelSetup("LastExportDateOfTemplate1", "20190210");

        TemplateExecuterClass.ExecuteTemplate("Fortnox Mixed App", TemplateDB.TranslateUserCreatedValue("1"), 1, DateTime.Now, false);

        var s = XElement.Load(store);
        Func<string, string, IEnumerable<string>> values = (list, key) => s.Element(list).Elements().Select(e => (string)e.Element(key));
        Assert.Equal(new[] { "920075" }, values("Customers", "CustomerNumber"));
        Assert.Equal(new[] { "Guest AS" }, values("Customers", "Name"));
        Assert.Equal(new[] { "92010", "92020", "92099" }, values("Accounts", "Number"));
        Assert.Equal(new[] { "R" }, values("Articles", "ArticleNumber"));

        var stored = s.Element("Invoices").Elements().Single();
        Assert.Equal("5501", (string)stored.Element("DocumentNumber"));
        Assert.Equal("920075", (string)stored.Element("CustomerNumber"));
        Assert.Equal("2019-02-11", (string)stored.Element("InvoiceDate"));
        var rows = stored.Element("InvoiceRows").Elements().ToList();
        Assert.Equal(new[] { "R" }, rows.Select(r => (string)r.Element("ArticleNumber")));
        Assert.Equal(new[] { "1250.00" }, rows.Select(r => (string)r.Element("Price")));

        // The day's lines (the invoiced room among them) and the diff line balancing them, as one voucher.
        var voucher = s.Element("Vouchers").Elements().Single();
        Assert.Equal("2019-02-11", (string)voucher.Element("TransactionDate"));
        var voucherRows = voucher.Element("VoucherRows").Elements().ToList();
        Assert.Equal(new[] { "92010", "92010", "92020", "92020", "92099" }, voucherRows.Select(r => (string)r.Element("Account")));
        Assert.Equal(new[] { "2250.00", "300.00", "0", "0", "0" }, voucherRows.Select(r => (string)r.Element("Debit")));
        Assert.Equal(new[] { "0", "0", "990.00", "300.00", "1260.00" }, voucherRows.Select(r => (string)r.Element("Credit")));
    }

    [Theory]
    [InlineData(false)]
    // With an API key the App fetches an access token first (the AccessToken setting's is then used).
    [InlineData(true)]
    public void InvoiceRowIsStoredWithItsUnitWithOrWithoutAnApiKey(bool apiKey)
    {
        var eeb = ExportRun.Template<InvoiceClass>(folder, ExportFormats.XML);
        AppSettings(eeb);
        if (apiKey)
            ExportRun.NamedSettings(eeb, "APIkey=code-1");
        ExportRun.Setting(eeb, ExportRun.PathPeriod, folder);
        eeb.LoadApp();
        string file = Path.Combine(folder, "DB20240201.xml");
        File.WriteAllText(file, @"<Export><Invoice><DocumentNumber>5001</DocumentNumber><CustomerNumber>C42</CustomerNumber><CustomerName>Guest Ltd</CustomerName>
  <InvoiceDate>2024-01-31</InvoiceDate><Rows><Row><AccountNumber>3010</AccountNumber><ArticleNumber>ROOM</ArticleNumber><Price>900</Price><Quantity>2</Quantity><Unit>night</Unit><VatProcent>12</VatProcent></Row></Rows></Invoice></Export>");

        eeb.App.Execute(eeb, new List<string> { file });

        var row = XElement.Load(store).Element("Invoices").Elements().Single().Element("InvoiceRows").Elements().Single();
        Assert.Equal("night", (string)row.Element("Unit"));
    }

    [Fact]
    public void BadInvoiceGoesToTheErrorReportMail()
    {
        var eeb = ExportRun.Template<InvoiceClass>(folder, ExportFormats.XML);
        AppSettings(eeb);
        ExportRun.Setting(eeb, ExportRun.PathPeriod, folder);
        eeb.LoadApp();
        string file = Path.Combine(folder, "DB20240201.xml");
        File.WriteAllText(file, @"<Export><Invoice><DocumentNumber>5001</DocumentNumber><CustomerNumber>C42</CustomerNumber><CustomerName>Guest Ltd</CustomerName>
  <InvoiceDate>2024-01-31</InvoiceDate><Rows><Row><AccountNumber>3010</AccountNumber><ArticleNumber>ROOM</ArticleNumber><Price>900</Price><Quantity>2</Quantity><VatProcent>12</VatProcent></Row></Rows></Invoice>
  <Invoice><DocumentNumber>5002</DocumentNumber><CustomerNumber> </CustomerNumber></Invoice></Export>");

        using (var sink = new SmtpSink())
        {
            var ex = Record.Exception(() => eeb.App.Execute(eeb, new List<string> { file }));

            // Only the bad invoice is reported; the file has no bookkeeping, which is no error.
            var errors = ((FortNoxImport)eeb.App).ImportErrorList;
            Assert.Equal(new[] { "File: " + file, "InvoiceNumber/BillNumber: 5002, InvoiceDate: . Error message: Customer number is empty" }, errors);
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono's SmtpClient refuses UseDefaultCredentials = true, which the App sets before sending.
                Assert.IsType<NotImplementedException>(ex);
                Assert.Contains("set_UseDefaultCredentials", ex.StackTrace);
            }
            else
            {
                Assert.Null(ex);
                string mail = sink.Next();
                Assert.Contains("Subject: Fortnox import errors", mail);
                Assert.Contains("Customer number is empty", mail);
            }
        }
    }
}
