using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

/// <summary>
/// The e-conomic App (001) run by an export run: a bookkeeping template writing the day's lines as
/// <c>&lt;Bookkeeping&gt;</c> and its invoices as <c>&lt;Invoice&gt;</c> elements, each value with the Map
/// attribute the App reads, names the App; the run posts them to the e-conomic stand-in's store.
/// </summary>
[Collection(SqlServerStandIn.Shared)]
public class EconomicAppTests : ExportRunTestBase
{
    readonly string store;

    public EconomicAppTests()
    {
        ExportRun.SeedInvoice();
        store = Path.Combine(folder, "EconomicStore.xml");
        Environment.SetEnvironmentVariable("ECONOMIC_API_STORE", store);
        File.WriteAllText(store, @"<EconomicStore>
  <AgreementNumber>123456</AgreementNumber><UserName>hotel</UserName><Password>secret</Password>
  <LastVoucherNumber>100</LastVoucherNumber>
  <Accounts>
    <Account><Number>92010</Number><Type>Enterable</Type></Account>
    <Account><Number>92020</Number><Type>Enterable</Type></Account>
    <Account><Number>92099</Number><Type>Enterable</Type></Account>
  </Accounts>
  <CashBooks><CashBook><Number>1</Number><Name>Daglig</Name></CashBook></CashBooks>
  <DebtorGroups><DebtorGroup><Number>1</Number><Name>Guests</Name></DebtorGroup></DebtorGroups>
  <Departments><Department><Number>1</Number></Department></Departments>
</EconomicStore>");
    }

    /// <summary>Runs 11 Feb with a template naming the App and logging in with the password; the message boxes shown.</summary>
    List<string> Run(string password)
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.XML);
        eeb.OutputFileName = "BR{DateEnum}.xml";
        ExportRun.XmlGroup(eeb.TemplateOut.TreeView.Nodes[0].Nodes[0], "Bookkeeping");
        ExportRun.XmlGroup(ExportRun.InvoiceGroup(eeb, "Invoice", ExportRun.Date, ExportRun.BillNumber, ExportRun.Customer, ExportRun.LastName, ExportRun.InvoiceAmount), "Invoice");
        // The App reads dates as yyyyMMdd (the diff line's too), and each value by its Map attribute.
        foreach (FieldCollectionClass group in eeb.FieldCollections)
            group.GetFieldByFieldID(ExportRun.Date, true).FieldFormat = "yyyyMMdd";
        eeb.FieldCollections[0].GetFieldByFieldID(ExportRun.Date, true).DiffAccountOutput = "{DateEnum}";
        var maps = new Dictionary<string, string> { { ExportRun.Date, "Date" }, { "D8F71C08-9C6A-41E5-B38A-F628664B46D9", "Account" },
            { "E1573BEF-5999-4690-A56C-8580654BA317", "Text" }, { ExportRun.WithVat, "Amount" }, { "BFDE5227-6E50-478D-BDC1-3042F31D1565", "Department" },
            { ExportRun.BillNumber, "DebtorInvoiceNumber" }, { ExportRun.Customer, "Debtor" }, { ExportRun.LastName, "Name" }, { ExportRun.InvoiceAmount, "Amount" } };
        foreach (TreeNode node in TemplateOutClass.GetTreeNodesList(eeb.TemplateOut.TreeView.Nodes[0]))
        {
            var data = (TreeNodeDataClass)node.Tag;
            if (maps.ContainsKey(data.FieldID))
                data.AdditionalAttributes.Add(new TreeNodeDataClass.AdditionalAttributesClass { LocalName = "Map", Value = maps[data.FieldID] });
        }
        eeb.AppPath = "MeldevioEconomyAppsEconomic.dll";
        eeb.LoadApp();
        ExportRun.Setting(eeb, "040A6E3D-EEF6-4987-A46A-C7E2D36F777D", "123456");
        ExportRun.Setting(eeb, "33701C3C-98D7-4D01-A475-FE323E7F094E", "hotel");
        ExportRun.Setting(eeb, "336E5464-2624-4323-ACD8-0592D5941FFC", password);
        string template = Save(eeb);

        return ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));
    }

    [Fact]
    public void PostingRunCreatesTheMissingDebtorTheInvoiceAndOneVoucherForTheDaysLines()
    {
        Assert.Equal("Done", Run("secret").Last());

        var s = XElement.Load(store);
        var debtor = s.Element("Debtors").Elements().Single();
        Assert.Equal("920075", (string)debtor.Element("Number"));
        Assert.Equal("Guest AS", (string)debtor.Element("Name"));

        var entries = s.Element("CashBookEntries").Elements().ToList();
        var invoice = entries.Single(e => (string)e.Element("Type") == "Invoice");
        Assert.Equal("920075", (string)invoice.Element("DebtorNumber"));
        Assert.Equal("5501", (string)invoice.Element("DebtorInvoiceNumber"));
        Assert.Equal("1250.00", (string)invoice.Element("Amount"));
        Assert.Equal("2019-02-11T00:00:00", (string)invoice.Element("Date"));

        // The day's lines (the invoiced room among them) and the diff line balancing them, on one voucher.
        var lines = entries.Where(e => (string)e.Element("Type") == "Deposit").ToList();
        Assert.Equal(new[] { "92010", "92010", "92020", "92020", "92099" }, lines.Select(e => (string)e.Element("AccountNumber")));
        Assert.Equal(new[] { "2250.00", "300.00", "-990.00", "-300.00", "-1260.00" }, lines.Select(e => (string)e.Element("Amount")));
        Assert.Equal("1", (string)lines[0].Element("DepartmentNumber"));
        Assert.Equal(new[] { "102" }, lines.Select(e => (string)e.Element("VoucherNumber")).Distinct());
        Assert.Equal(6, entries.Count);
    }

    [Fact]
    public void WrongPasswordFailsTheRunAsTheAppReportsItAndPostsNothing()
    {
        var boxes = Run("wrong");

        Assert.Contains("Executing App 'MeldevioEconomyAppsEconomic.dll' failed with following error message: Connecting to E-conomic failed with following error: ", boxes.Last());
        Assert.Empty(XElement.Load(store).Descendants("CashBookEntry"));
    }
}
