using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

[Collection(SqlServerStandIn.Shared)]
public class SplitXmlAppTests : ExportRunTestBase
{
    [Fact]
    public void TheTemplatesAppSplitsTheExportedXmlIntoOneFilePerLineAndDeletesTheOriginal()
    {
        // The template names the App; the export run loads it and runs it on the files it wrote.
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.XML);
        eeb.AppPath = "SplitXMLFile.dll";
        eeb.OutputFileName = "BR{DateEnum}.xml";
        ExportRun.XmlGroup(eeb.TemplateOut.TreeView.Nodes[0].Nodes[0], "Line");
        string template = Save(eeb);

        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day12, ExportRun.Day12));

        // 12 Feb: two lines (Room, Cash), so two files, each with the root and one line.
        var files = ExportRun.Files(Path.Combine(folder, "period"));
        Assert.Equal(new[] { "BR20190212_0001.xml", "BR20190212_0002.xml" }, files.Keys);
        string[] accounts = { "Room", "Cash" };
        for (int i = 0; i < accounts.Length; i++)
        {
            XElement root = XElement.Parse(files.Values.ElementAt(i));
            Assert.Equal("RootNode", root.Name.LocalName);
            XElement line = Assert.Single(root.Elements());
            Assert.Equal(accounts[i], (string)line.Element("AccountText"));
        }
    }

    [Fact]
    public void AFileTheAppCannotLoadFailsTheRunAndStaysAsWritten()
    {
        // The template writes CSV, which the App cannot load as XML.
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        eeb.AppPath = "SplitXMLFile.dll";
        eeb.OutputFileName = "BR{DateEnum}.csv";
        string template = Save(eeb);

        var boxes = ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, ExportRun.Day12, ExportRun.Day12));

        Assert.Contains("Executing App 'SplitXMLFile.dll' failed with following error message: ", boxes.Last());
        Assert.Equal(new[] { "BR20190212.csv" }, ExportRun.Files(Path.Combine(folder, "period")).Keys);
    }
}
