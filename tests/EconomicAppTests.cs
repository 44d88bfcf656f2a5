using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;

/// <summary>
/// The e-conomic App (001) run by an export run of the system template "Economic App", which writes the day's
/// lines as <c>&lt;Bookkeeping&gt;</c> and its invoices as <c>&lt;Invoice&gt;</c> elements, each value with the
/// Map attribute the App reads, and names the App; the run posts them to the e-conomic stand-in's store.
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

    /// <summary>
    /// Runs 11 Feb with the system template "Economic App", its settings filled in as the front end does,
    /// logging in with the password; the message boxes shown.
    /// </summary>
    List<string> Run(string password)
    {
        SystemTemplateSettings("Economic App", "Export path period=" + folder, "Agreement Number=123456", "User Name=hotel", "Password=" + password);
        return ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod("Economic App", TemplateDB.UserCreated.System, 1, ExportRun.Day11, ExportRun.Day11));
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
