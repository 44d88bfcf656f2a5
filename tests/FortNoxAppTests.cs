using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FortNoxApp;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;
using NodeFormat = Meldevio.Economy.ExportDLL.TreeNodeDataClass.NodeFormatTypes;

/// <summary>
/// The Fortnox App (003) against the FortnoxAPILibrary stand-in's store: run by an export run whose template
/// writes the day's lines as <c>&lt;Bookeeping&gt;</c> and its invoices as <c>&lt;Invoice&gt;</c> elements in the
/// shape the App reads; its error report, by the engine's loader on a file written by hand.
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

    static TreeNode Add(TreeNode parent, string name, NodeFormat format, string text = "")
    {
        TreeNode node = parent.Nodes.Add(name);
        node.Tag = new TreeNodeDataClass(node) { NodeFormat = format, Text = text };
        return node;
    }

    [Fact]
    public void ImportRunStoresCustomerAccountsArticleInvoiceAndOneVoucher()
    {
        ExportRun.SeedInvoice();
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.XML);
        eeb.OutputFileName = "DB{DateEnum}.xml";
        AppSettings(eeb);
        ExportRun.XmlGroup(eeb.TemplateOut.TreeView.Nodes[0].Nodes[0], "Bookeeping");
        // The invoice's fields named as the App reads them, the row's under Rows/Row (the group reads a line per
        // invoice row, so an invoice of one row, as the day's is, makes one <Invoice>).
        TreeNode invoice = ExportRun.InvoiceGroup(eeb, "Invoice", ExportRun.BillNumber, ExportRun.Customer, ExportRun.LastName, ExportRun.Date,
            "3C512A73-49C2-4ED2-9202-FDDCB13E310B", "9455588C-3795-417F-B11E-2CD667ECA192", "9F4C4981-1DEF-4570-A343-709A9D2081A5", ExportRun.InvoiceAmount, "7242A688-BFE9-4297-B7C7-201DB0D2396C");
        string[] names = { "DocumentNumber", "CustomerNumber", "CustomerName", "InvoiceDate", "AccountNumber", "ArticleNumber", "ArticleName", "Price", "Quantity" };
        for (int i = 0; i < names.Length; i++)
            eeb.FieldCollections[1].List[i].OutputName = names[i];
        ExportRun.XmlGroup(invoice, "Invoice");
        List<TreeNode> rowFields = invoice.Nodes.Cast<TreeNode>().Skip(4).ToList();
        TreeNode row = Add(Add(invoice, "Rows", NodeFormat.None), "Row", NodeFormat.None);
        foreach (TreeNode n in rowFields)
        {
            n.Remove();
            row.Nodes.Add(n);
        }
        Add(row, "VatProcent", NodeFormat.Text, "12");
        foreach (FieldCollectionClass group in eeb.FieldCollections)
            group.GetFieldByFieldID(ExportRun.Date, true).FieldFormat = "yyyy-MM-dd";
        string template = Save(eeb);

        var boxes = ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));

        Assert.Equal("Done", boxes.Last());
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
        Assert.Equal(new[] { "0", "0", "-990.00", "-300.00", "-1260.00" }, voucherRows.Select(r => (string)r.Element("Credit")));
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
