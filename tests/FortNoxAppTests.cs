using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using FortNoxApp;
using Meldevio.Economy.ExportDLL;
using Xunit;

/// <summary>
/// The Fortnox App (003) as the engine runs it: an invoice template whose AppPath names the App is loaded
/// by the engine's own loader, its settings are filled in, and the App is run on export files written by
/// hand, against the FortnoxAPILibrary stand-in's store and an SMTP sink on 127.0.0.1.
/// </summary>
public class FortNoxAppTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "fortnox-" + Guid.NewGuid().ToString("N"));
    readonly string store;
    readonly SmtpSink sink = new SmtpSink();

    public FortNoxAppTests()
    {
        Directory.CreateDirectory(dir);
        store = Path.Combine(dir, "FortnoxStore.xml");
        Environment.SetEnvironmentVariable("FORTNOX_STORE", store);
        File.WriteAllText(store, "<FortnoxStore><AccessToken>tok-1</AccessToken><ClientSecret>sec-1</ClientSecret>" +
            "<Accounts><Account><Number>3010</Number></Account></Accounts></FortnoxStore>");
    }

    public void Dispose()
    {
        sink.Dispose();
        Directory.Delete(dir, true);
    }

    EconomyExportBase Template()
    {
        var eeb = new InvoiceClass();
        eeb.InitializeToDefault();
        var items = eeb.UserInterfaceClass.UserInterFaceCollection;
        // InitializeToDefault shares the definition's item objects; this template's values stay its own.
        for (int i = 0; i < items.Count; i++) items[i] = items[i].Clone();
        eeb.AppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FortNoxApp.dll");
        eeb.LoadApp();

        Set(eeb, "Export path period", dir);
        Set(eeb, "SMPT Host", "127.0.0.1:" + sink.Port);
        Set(eeb, "Email From", "export@hotel.example");
        Set(eeb, "AccessToken", "tok-1");
        Set(eeb, "ClientSecret", "sec-1");
        Set(eeb, "Error report email recipients", "accounts@hotel.example");
        Set(eeb, "Subject", "Fortnox import errors");
        return eeb;
    }

    /// <summary>Sets a setting, adding it as the user's own when the template has none of that name.</summary>
    static void Set(EconomyExportBase eeb, string name, string value)
    {
        var item = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName(name);
        if (item == null)
        {
            item = new UserInterfaceItemClass { Name = name, ID = Guid.NewGuid().ToString().ToUpper(), Type = UserInterfaceItemType.String, Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.User };
            eeb.UserInterfaceClass.UserInterFaceCollection.Add(item);
        }
        item.UserValue = value;
        item.DefaultValue = value;
    }

    string ExportFile(string name, string content)
    {
        string file = Path.Combine(dir, name);
        File.WriteAllText(file, "<Export>" + content + "</Export>");
        return file;
    }

    const string GoodInvoice = @"<Invoice><DocumentNumber>5001</DocumentNumber><CustomerNumber>C42</CustomerNumber><CustomerName>Guest Ltd</CustomerName>
  <City>Lund</City><CostCenter>H1</CostCenter><CostCenterName>Hotel one</CostCenterName><InvoiceDate>2024-01-31</InvoiceDate><Currency>SEK</Currency>
  <Rows>
    <Row><AccountNumber>3010</AccountNumber><ArticleNumber>ROOM</ArticleNumber><ArticleName>Room night</ArticleName><Price>900</Price><Quantity>2</Quantity><HouseWork>true</HouseWork><VatProcent>12</VatProcent></Row>
    <Row><AccountNumber>3020</AccountNumber><ArticleNumber>BRK</ArticleNumber><ArticleName>Breakfast</ArticleName><Price>100</Price><Quantity>2</Quantity><VatProcent>12</VatProcent></Row>
  </Rows></Invoice>";

    [Fact]
    public void ImportRunStoresCustomerAccountsArticlesInvoiceAndOneVoucher()
    {
        var eeb = Template();
        string file = ExportFile("DB20240131.xml", GoodInvoice + @"
  <Bookeeping><DateStamp>2024-01-31</DateStamp><AccountNumber>1910</AccountNumber><AccountText>Cash</AccountText><PriceOverWrite>1000,00</PriceOverWrite><BookVoucherSeries>A</BookVoucherSeries></Bookeeping>
  <Bookeeping><DateStamp>2024-01-31</DateStamp><AccountNumber>3010</AccountNumber><AccountText>Rooms</AccountText><PriceOverWrite>-1000,00</PriceOverWrite></Bookeeping>");

        eeb.App.Execute(eeb, new List<string> { file });

        var s = XElement.Load(store);
        Func<string, string, IEnumerable<string>> values = (list, key) => s.Element(list).Elements().Select(e => (string)e.Element(key));
        Assert.Equal(new[] { "C42" }, values("Customers", "CustomerNumber"));
        Assert.Equal(new[] { "H1" }, values("CostCenters", "Code"));
        Assert.Equal(new[] { "3010", "3020", "1910" }, values("Accounts", "Number"));
        Assert.Equal(new[] { "ROOM", "BRK" }, values("Articles", "ArticleNumber"));

        var invoice = s.Element("Invoices").Elements().Single();
        Assert.Equal("5001", (string)invoice.Element("DocumentNumber"));
        Assert.Equal("C42", (string)invoice.Element("CustomerNumber"));
        var rows = invoice.Element("InvoiceRows").Elements().ToList();
        Assert.Equal(new[] { "ROOM", "BRK" }, rows.Select(r => (string)r.Element("ArticleNumber")));
        Assert.Equal("true", (string)rows[0].Element("HouseWork"));

        var voucher = s.Element("Vouchers").Elements().Single();
        Assert.Equal("A", (string)voucher.Element("VoucherSeries"));
        Assert.Equal("2024-01-31", (string)voucher.Element("TransactionDate"));
        var voucherRows = voucher.Element("VoucherRows").Elements().ToList();
        Assert.Equal(new[] { "1910", "3010" }, voucherRows.Select(r => (string)r.Element("Account")));
        Assert.Equal(new[] { "1000.00", "0" }, voucherRows.Select(r => (string)r.Element("Debit")));
        Assert.Empty(((FortNoxImport)eeb.App).ImportErrorList);
    }

    [Fact]
    public void BadInvoiceGoesToTheErrorReportMail()
    {
        var eeb = Template();
        string file = ExportFile("DB20240201.xml", GoodInvoice + "<Invoice><DocumentNumber>5002</DocumentNumber><CustomerNumber> </CustomerNumber></Invoice>");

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
            Assert.True(sink.Mail.Wait(10000));
            Assert.Contains("Subject: Fortnox import errors", sink.Mail.Result);
            Assert.Contains("Customer number is empty", sink.Mail.Result);
        }
    }

    /// <summary>Takes one SMTP conversation on 127.0.0.1 and keeps the message it was given.</summary>
    sealed class SmtpSink : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly Task<string> Mail;

        public SmtpSink()
        {
            listener.Start();
            Mail = Task.Run(() => Receive());
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        string Receive()
        {
            using (var client = listener.AcceptTcpClient())
            {
                var reader = new StreamReader(client.GetStream());
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                var message = new StringBuilder();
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
}
