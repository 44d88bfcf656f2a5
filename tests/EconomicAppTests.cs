using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;

/// <summary>
/// The e-conomic App (001) as the engine runs it: a bookkeeping template whose AppPath names the App is
/// loaded by the engine's own loader, the App's settings are filled in, and the App is run on an export
/// file written by hand, against the e-conomic stand-in's store.
/// </summary>
public class EconomicAppTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "economic-" + Guid.NewGuid().ToString("N"));
    readonly string store;

    public EconomicAppTests()
    {
        Directory.CreateDirectory(dir);
        store = Path.Combine(dir, "EconomicStore.xml");
        Environment.SetEnvironmentVariable("ECONOMIC_API_STORE", store);
        File.WriteAllText(store, @"<EconomicStore>
  <AgreementNumber>123456</AgreementNumber><UserName>hotel</UserName><Password>secret</Password>
  <LastVoucherNumber>100</LastVoucherNumber>
  <Accounts>
    <Account><Number>1000</Number><Type>Heading</Type></Account>
    <Account><Number>1010</Number><Type>Enterable</Type></Account>
    <Account><Number>5820</Number><Type>Enterable</Type></Account>
  </Accounts>
  <CashBooks><CashBook><Number>1</Number><Name>Daglig</Name></CashBook></CashBooks>
  <DebtorGroups><DebtorGroup><Number>1</Number><Name>Guests</Name></DebtorGroup></DebtorGroups>
  <Debtors><Debtor><Number>500</Number><GroupNumber>1</GroupNumber><Name>Regular AS</Name></Debtor></Debtors>
  <VatAccounts><VatAccount><VatCode>U25</VatCode></VatAccount></VatAccounts>
  <Departments><Department><Number>1</Number></Department></Departments>
  <Currencies><Currency><Code>DKK</Code></Currency></Currencies>
</EconomicStore>");
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    /// <summary>A bookkeeping template naming the App, loaded the engine's way, with the App's login set.</summary>
    static EconomyExportBase Template(string password)
    {
        var eeb = new BookkeepingClass();
        // The test host is not the program folder the engine resolves a bare file name against.
        eeb.AppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeldevioEconomyAppsEconomic.dll");
        eeb.LoadApp();
        eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("040A6E3D-EEF6-4987-A46A-C7E2D36F777D").UserValue = "123456";
        eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("33701C3C-98D7-4D01-A475-FE323E7F094E").UserValue = "hotel";
        eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("336E5464-2624-4323-ACD8-0592D5941FFC").UserValue = password;
        return eeb;
    }

    string ExportFile()
    {
        string file = Path.Combine(dir, "BR20240131.xml");
        File.WriteAllText(file, @"<Export>
  <Bookkeeping><D Map=""Date"">20240131</D><A Map=""Account"">1010</A><M Map=""Amount"">-1000</M><C Map=""Currency"">DKK</C><T Map=""Text"">Rooms</T><V Map=""VatCode"">U25</V><Dp Map=""Department"">1</Dp></Bookkeeping>
  <Bookkeeping><D Map=""Date"">20240131</D><A Map=""Account"">5820</A><M Map=""Amount"">1000</M><T Map=""Text"">Bank</T></Bookkeeping>
  <Invoice><D Map=""Date"">20240131</D><N Map=""DebtorInvoiceNumber"">9001</N><Db Map=""Debtor"">777</Db><Nm Map=""Name"">New Guest</Nm><Ct Map=""City"">Aarhus</Ct>
    <Ca Map=""ContraAccount"">1010</Ca><M Map=""Amount"">250</M><C Map=""Currency"">DKK</C><T Map=""Text"">Stay</T><Du Map=""DueDate"">15-02-2024</Du></Invoice>
  <Invoice><D Map=""Date"">20240201</D><N Map=""DebtorInvoiceNumber"">9002</N><Db Map=""Debtor"">500</Db><M Map=""Amount"">80</M></Invoice>
</Export>");
        return file;
    }

    [Fact]
    public void PostingRunCreatesTheMissingDebtorTheInvoicesAndOneVoucherForTheFilesLines()
    {
        var eeb = Template("secret");
        eeb.App.Execute(eeb, new List<string> { ExportFile() });

        var s = XElement.Load(store);
        var debtor = s.Element("Debtors").Elements().Single(d => (string)d.Element("Number") == "777");
        Assert.Equal("New Guest", (string)debtor.Element("Name"));
        Assert.Equal("Aarhus", (string)debtor.Element("City"));
        Assert.Equal("true", (string)debtor.Element("IsAccessible"));

        var entries = s.Element("CashBookEntries").Elements().ToList();
        var invoices = entries.Where(e => (string)e.Element("Type") == "Invoice").ToList();
        Assert.Equal(new[] { "777", "500" }, invoices.Select(e => (string)e.Element("DebtorNumber")));
        Assert.Equal(new[] { "9001", "9002" }, invoices.Select(e => (string)e.Element("DebtorInvoiceNumber")));
        Assert.Equal(new[] { "250", "80" }, invoices.Select(e => (string)e.Element("Amount")));
        Assert.Equal("2024-02-15T00:00:00", (string)invoices[0].Element("DueDate"));
        Assert.Equal("1010", (string)invoices[0].Element("ContraAccountNumber"));
        // The second invoice names no text, contra account, currency or due date: none is carried over.
        Assert.Equal("", (string)invoices[1].Element("Text"));
        Assert.Null(invoices[1].Element("CurrencyCode"));
        Assert.Equal("true", (string)invoices[1].Element("ContraAccountNumber").Attribute(XName.Get("nil", "http://www.w3.org/2001/XMLSchema-instance")));

        var lines = entries.Where(e => (string)e.Element("Type") == "Deposit").ToList();
        Assert.Equal(new[] { "1010", "5820" }, lines.Select(e => (string)e.Element("AccountNumber")));
        Assert.Equal(new[] { "-1000", "1000" }, lines.Select(e => (string)e.Element("Amount")));
        Assert.Equal("U25", (string)lines[0].Element("VatCode"));
        Assert.Equal("1", (string)lines[0].Element("DepartmentNumber"));
        // Both lines share the voucher number taken after the invoices'; the throwaway entry is gone.
        Assert.Equal(new[] { "103", "103" }, lines.Select(e => (string)e.Element("VoucherNumber")));
        Assert.Equal(4, entries.Count);
    }

    [Fact]
    public void WrongPasswordFailsTheRunAsTheAppReportsItAndPostsNothing()
    {
        var eeb = Template("wrong");
        var ex = Assert.Throws<Exception>(() => eeb.App.Execute(eeb, new List<string> { ExportFile() }));

        Assert.StartsWith("Connecting to E-conomic failed with following error: ", ex.Message);
        Assert.Empty(XElement.Load(store).Descendants("CashBookEntry"));
    }
}
