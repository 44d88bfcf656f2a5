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

    const string Guests = "<DebtorGroups><DebtorGroup><Number>1</Number><Name>Guests</Name></DebtorGroup></DebtorGroups>";

    /// <summary>
    /// Runs 11 Feb (to <paramref name="last"/>) with the system template "Economic App", its settings filled in as
    /// the front end does, logging in with the password, and any further settings; the message boxes shown.
    /// </summary>
    List<string> Run(string password, DateTime last, params string[] settings)
    {
        SystemTemplateSettings("Economic App", new[] { "Export path period=" + folder, "Agreement Number=123456", "User Name=hotel", "Password=" + password }.Concat(settings).ToArray());
        return ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod("Economic App", TemplateDB.UserCreated.System, 1, ExportRun.Day11, last));
    }

    /// <summary>The store's text <paramref name="text"/> replaced: e-conomic's data as the case has it.</summary>
    void ChangeStore(string text, string replacement)
    {
        File.WriteAllText(store, File.ReadAllText(store).Replace(text, replacement));
    }

    /// <summary>The store's bookkeeping lines.</summary>
    List<XElement> Deposits()
    {
        return XElement.Load(store).Descendants("CashBookEntry").Where(e => (string)e.Element("Type") == "Deposit").ToList();
    }

    [Fact]
    public void PostingRunCreatesTheMissingDebtorTheInvoiceAndOneVoucherForTheDaysLines()
    {
        Assert.Equal("Done", Run("secret", ExportRun.Day11).Last());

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
        var boxes = Run("wrong", ExportRun.Day11);

        Assert.Contains("Executing App 'MeldevioEconomyAppsEconomic.dll' failed with following error message: Connecting to E-conomic failed with following error: ", boxes.Last());
        Assert.Empty(XElement.Load(store).Descendants("CashBookEntry"));
    }

    [Fact]
    public void RunOverTwoDaysPostsEachDaysLinesOnAVoucherOfItsOwn()
    {
        Assert.Equal("Done", Run("secret", ExportRun.Day12).Last());

        // A file per day: the invoice took 101, the days' lines 102 and 103.
        var vouchers = Deposits().GroupBy(e => (string)e.Element("Date")).Select(day => day.Select(e => (string)e.Element("VoucherNumber")).Distinct().Single());
        Assert.Equal(new[] { "102", "103" }, vouchers);
    }

    [Theory]
    // The diff account is missing in e-conomic.
    [InlineData("", "Account '92099' where not found i E-conomic.")]
    // The diff account is a heading in e-conomic, which refuses lines on it.
    [InlineData("<Account><Number>92099</Number><Type>Heading</Type></Account>", "Account 92099 cannot be posted to.")]
    public void ALineOnAnAccountEconomicRefusesFailsTheRunAndPostsNoLines(string diffAccount, string error)
    {
        ChangeStore("<Account><Number>92099</Number><Type>Enterable</Type></Account>", diffAccount);

        var boxes = Run("secret", ExportRun.Day11);

        Assert.Contains("Executing App 'MeldevioEconomyAppsEconomic.dll' failed with following error message: " + error, boxes.Last());
        Assert.Empty(Deposits());
    }

    [Theory]
    // No debtor group in e-conomic to create the invoice's debtor in.
    [InlineData("", "Daglig", "there are no debtor groups available in E-conomic for holding new customers.")]
    // The invoice cashbook setting names a cashbook e-conomic lacks.
    [InlineData(Guests, "Invoices", "could not create Cashbook from name: Invoices")]
    public void AnInvoiceThatCannotBeCreatedFailsTheRun(string debtorGroups, string invoiceCashbook, string error)
    {
        ChangeStore(Guests, debtorGroups);

        var boxes = Run("secret", ExportRun.Day11, "Cashbook invoice name=" + invoiceCashbook);

        Assert.Contains("Executing App 'MeldevioEconomyAppsEconomic.dll' failed with following error message: ", boxes.Last());
        Assert.Contains(error, boxes.Last());
        Assert.Empty(XElement.Load(store).Descendants("CashBookEntry").Where(e => (string)e.Element("Type") == "Invoice"));
    }
}
