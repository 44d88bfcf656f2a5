using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Meldevio.Economy.ExportDLL;
using Xunit;

public class PdfInvoiceAppTests
{
    static UserInterfaceItemClass Setting(string name, string defaultValue)
    {
        return new UserInterfaceItemClass
        {
            Name = name, ID = "pdf-" + name, Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = defaultValue,
            Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.User
        };
    }

    [Fact]
    public void TheTemplatesAppHasTheInvoicePrinterWriteOnePdfPerCsvLine()
    {
        string dir = Path.Combine(Path.GetTempPath(), "pdfinvoice_" + Guid.NewGuid().ToString("N"));
        string pdfDir = Path.Combine(dir, "pdf");
        Directory.CreateDirectory(pdfDir);
        try
        {
            string export = Path.Combine(dir, "DB20240131.csv");
            File.WriteAllText(export, "4711,12,bill_4711.pdf\n4712,12,\"bill_4712.pdf\"\n");

            var eeb = new InvoiceClass { AppPath = "PdfInvoiceFromExport.dll" };
            eeb.UserInterfaceClass.UserInterFaceCollection.AddRange(new[]
            {
                Setting("UseBillNumber", "true"), Setting("UsePkInvoice", "false"),
                Setting("BillNumberColoumn", "0"), Setting("HotelNumberColoumn", "1"),
                Setting("PdfDllToLoad", "InterfaceMeldevio.dll"), Setting("InvoicePdfPath", pdfDir)
            });
            eeb.LoadApp();
            Assert.Equal("PdfInvoiceFromExport.PdfInvoice", eeb.App.GetType().FullName);
            eeb.App.Execute(eeb, new List<string> { export });

            Assert.Equal(2, Directory.GetFiles(pdfDir).Length);
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(pdfDir, "bill_4711.pdf")));
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.Contains("(Bill number: 4711)", pdf);
            Assert.Contains("(Hotel number: 12)", pdf);
            Assert.Contains("(Bill number: 4712)", File.ReadAllText(Path.Combine(pdfDir, "bill_4712.pdf")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
