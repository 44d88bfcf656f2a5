using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;

public class SplitXmlAppTests
{
    [Fact]
    public void TheTemplatesAppSplitsTheExportedXmlIntoOneFilePerChildAndDeletesTheOriginal()
    {
        string dir = Path.Combine(Path.GetTempPath(), "splitxml_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            string export = Path.Combine(dir, "DB20240131.xml");
            File.WriteAllText(export, "<Export Hotel=\"12\"><Invoice No=\"1\" /><Invoice No=\"2\" /><Bookkeeping No=\"3\" /></Export>");

            // The template names the App; the engine loads it and runs it on the files the export wrote.
            var eeb = new InvoiceClass { AppPath = "SplitXMLFile.dll" };
            eeb.UserInterfaceClass.UserInterFaceCollection.Add(new UserInterfaceItemClass
            {
                Name = "DeleteOriginalFile", ID = "split-delete", Type = UserInterfaceItemType.String,
                UserValue = "true", DefaultValue = "false", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.User
            });
            eeb.LoadApp();
            Assert.Equal("SplitXMLFile.E_conomicAppMain", eeb.App.GetType().FullName);
            Assert.NotNull(eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("040A6E3D-EEF6-4987-A46A-C7E2D36F777D"));
            eeb.App.Execute(eeb, new List<string> { export });

            Assert.False(File.Exists(export));
            string[] names = { "Invoice", "Invoice", "Bookkeeping" };
            for (int i = 0; i < names.Length; i++)
            {
                XElement root = XElement.Load(Path.Combine(dir, string.Format("DB20240131_{0:0000}.xml", i + 1)));
                Assert.Equal("Export", root.Name.LocalName);
                Assert.Equal("12", (string)root.Attribute("Hotel"));
                XElement child = Assert.Single(root.Elements());
                Assert.Equal(names[i], child.Name.LocalName);
                Assert.Equal((i + 1).ToString(), (string)child.Attribute("No"));
            }
            Assert.Equal(3, Directory.GetFiles(dir).Length);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
