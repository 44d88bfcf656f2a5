/*
 * Checks that an invoice export whose App is PdfInvoiceFromExport.dll passes each CSV line to the
 * invoice printer, which writes one PDF per line into a pdf subfolder. Run builds a CSV template
 * grouped by date and bill number and clones three more fields: hotel number, invoice key and PDF
 * file name. It adds the printer settings, saves the template, executes it for day 11 and returns
 * the message boxes. The column settings tell the printer which CSV column holds which value. The
 * theory blocks the first PDF path so printing it fails, then checks the failure is reported and
 * the second invoice is still printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

[Collection(SqlServerStandIn.Shared)]
public class PdfInvoiceAppTests : ExportRunTestBase
{
    readonly string pdfDir;

    public PdfInvoiceAppTests()
    {
        // Created fresh for each test because the printer writes its PDFs here.
        pdfDir = Path.Combine(folder, "pdf");
        Directory.CreateDirectory(pdfDir);
    }

    /// <summary>
    /// Runs 11 Feb with a template of the day's invoices as CSV lines: date, bill number, hotel number, invoice
    /// key and the PDF's file name; its App this one, writing into the pdf folder, with the settings given.
    /// The message boxes shown.
    /// </summary>
    List<string> Run(params string[] settings)
    {
        var eeb = ExportRun.Template<InvoiceClass>(folder, ExportFormats.CSV);
        eeb.Delimiter = ',';
        eeb.OutputFileName = "DB{DateEnum}.csv";
        eeb.AppPath = "PdfInvoiceFromExport.dll";
        ExportRun.InvoiceGroup(eeb, "Invoice", ExportRun.Date, ExportRun.BillNumber);
        FieldCollectionClass fields = eeb.FieldCollections[0];
        foreach (string[] f in new[] { new[] { "Hotel", "HotelCustomer.HotelNumber", "" }, new[] { "Key", "Invoices.PkInvoice", "" }, new[] { "Pdf", "Invoices.BillNumber", "'bill_'0'.pdf'" } })
        {
            // Each extra field is a clone of the group's second field. It gets a new FieldID so
            // the copies stay distinct, then its name, source and format are overwritten.
            FieldClass field = fields.List[1].Clone(fields);
            field.FieldID = Guid.NewGuid().ToString();
            field.OutputName = f[0];
            field.FieldName = f[1];
            // The format "'bill_'0'.pdf'" turns bill number 5501 into bill_5501.pdf, as the CSV
            // line asserted below shows.
            field.FieldFormat = f[2];
            fields.List.Add(field);
        }
        TemplateOutClass.SynchronizeGroup(eeb.TemplateOut.TreeView);
        // The two fixed settings come first, followed by whatever the test passes.
        ExportRun.NamedSettings(eeb, new[] { "PdfDllToLoad=InterfaceMeldevio.dll", "InvoicePdfPath=" + pdfDir }.Concat(settings).ToArray());
        string template = Save(eeb);

        return ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day11, ExportRun.Day11));
    }

    [Fact]
    public void TheTemplatesAppHasTheInvoicePrinterWriteOnePdfPerCsvLine()
    {
        ExportRun.SeedInvoice();

        // Columns count from zero in the CSV line "11.02.2019","5501","71","92001",…. Column 1 is
        // the bill number 5501 and column 2 is the hotel number 71.
        var boxes = Run("UseBillNumber=true", "UsePkInvoice=false", "BillNumberColoumn=1", "HotelNumberColoumn=2");

        Assert.Equal("\"11.02.2019\",\"5501\",\"71\",\"92001\",\"bill_5501.pdf\"" + Environment.NewLine, ExportRun.Files(folder)["period/DB20190211.csv"]);
        string printed = Encoding.ASCII.GetString(File.ReadAllBytes(Assert.Single(Directory.GetFiles(pdfDir))));
        // The file must start with a PDF header and carry the bill and hotel numbers taken from
        // the chosen columns.
        Assert.StartsWith("%PDF-1.4", printed);
        Assert.Contains("(Bill number: 5501)", printed);
        Assert.Contains("(Hotel number: 71)", printed);
        Assert.Equal("Done", boxes[boxes.Count - 1]);
    }

    [Theory]
    [InlineData("UseBillNumber=true", "UsePkInvoice=false", "(Bill number: 5502)")]
    [InlineData("UseBillNumber=false", "UsePkInvoice=true", "(Invoice key: 92002)")]
    public void AnInvoiceThePrinterCannotWriteFailsTheRunAfterTheOthersArePrinted(string useBillNumber, string usePkInvoice, string second)
    {
        ExportRun.SeedInvoice();
        ExportRun.SeedInvoice(2, "Second AS", null, 1234568, 5502, 800);
        // A folder stands where the first invoice's PDF should go.
        Directory.CreateDirectory(Path.Combine(pdfDir, "bill_5501.pdf"));

        // PkInvoiceColoumn=3 points at the invoice key, 92002 for the second invoice. That key is
        // the value printed when UsePkInvoice is on.
        var boxes = Run(useBillNumber, usePkInvoice, "BillNumberColoumn=1", "HotelNumberColoumn=2", "PkInvoiceColoumn=3");

        Assert.Contains("Executing App 'PdfInvoiceFromExport.dll' failed with following error message: ", boxes.Last());
        Assert.Contains("bill_5501.pdf", boxes.Last());
        // Either way the second PDF is named from its bill number. Its content shows which
        // identifier the printer used.
        Assert.Contains(second, File.ReadAllText(Path.Combine(pdfDir, "bill_5502.pdf")));
    }
}
