using System;
using System.IO;
using System.Text;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

[Collection(SqlServerStandIn.Shared)]
public class PdfInvoiceAppTests : ExportRunTestBase
{
    [Fact]
    public void TheTemplatesAppHasTheInvoicePrinterWriteOnePdfPerCsvLine()
    {
        ExportRun.SeedInvoice();
        // The day's invoices as CSV lines: date, bill number, hotel number and the PDF's file name.
        var eeb = ExportRun.Template<InvoiceClass>(folder, ExportFormats.CSV);
        eeb.Delimiter = ',';
        eeb.OutputFileName = "DB{DateEnum}.csv";
        eeb.AppPath = "PdfInvoiceFromExport.dll";
        ExportRun.InvoiceGroup(eeb, "Invoice", ExportRun.Date, ExportRun.BillNumber);
        FieldCollectionClass fields = eeb.FieldCollections[0];
        foreach (string[] f in new[] { new[] { "Hotel", "HotelCustomer.HotelNumber", "" }, new[] { "Pdf", "Invoices.BillNumber", "'bill_'0'.pdf'" } })
        {
            FieldClass field = fields.List[1].Clone(fields);
            field.FieldID = Guid.NewGuid().ToString();
            field.OutputName = f[0];
            field.FieldName = f[1];
            field.FieldFormat = f[2];
            fields.List.Add(field);
        }
        TemplateOutClass.SynchronizeGroup(eeb.TemplateOut.TreeView);
        string pdfDir = Path.Combine(folder, "pdf");
        Directory.CreateDirectory(pdfDir);
        ExportRun.NamedSettings(eeb, "UseBillNumber=true", "UsePkInvoice=false", "BillNumberColoumn=1", "HotelNumberColoumn=2",
            "PdfDllToLoad=InterfaceMeldevio.dll", "InvoicePdfPath=" + pdfDir);
        string template = Save(eeb);

        var boxes = ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));

        Assert.Equal("\"11.02.2019\",\"5501\",\"71\",\"bill_5501.pdf\"" + Environment.NewLine, ExportRun.Files(folder)["period/DB20190211.csv"]);
        string printed = Encoding.ASCII.GetString(File.ReadAllBytes(Assert.Single(Directory.GetFiles(pdfDir))));
        Assert.StartsWith("%PDF-1.4", printed);
        Assert.Contains("(Bill number: 5501)", printed);
        Assert.Contains("(Hotel number: 71)", printed);
        Assert.Equal("Done", boxes[boxes.Count - 1]);
    }
}
