using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;
using ExportFormats = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats;

// The export writer's formats (010 TemplateOutClass through EconomyExportWriter), each from a period run
// of the small hotel in ExportRun.
[Collection(SqlServerStandIn.Shared)]
public class ExportWriterTests : ExportRunTestBase
{
    /// <summary>Runs the template for the period and returns the files it wrote to the period folder.</summary>
    System.Collections.Generic.SortedDictionary<string, string> Run(EconomyExportBase eeb, DateTime from, DateTime to)
    {
        string template = Save(eeb);
        ExportRun.AnsweringBoxes(() => TemplateExecuterClass.ExecuteTemplatePeriod(template, TemplateDB.UserCreated.User, 1, from, to));
        return ExportRun.Files(Path.Combine(folder, "period"));
    }

    /// <summary>The default tree with element names XML allows (no spaces).</summary>
    static TreeNode XmlNames(EconomyExportBase eeb)
    {
        TreeNode group = eeb.TemplateOut.TreeView.Nodes[0].Nodes[0];
        group.Text = "Line";
        foreach (TreeNode n in group.Nodes)
            n.Text = n.Text.Replace(" ", "");
        return group;
    }

    [Fact]
    public void XmlWritesAnElementPerLineLeavesOutExcludedLinesAndZeroDiffs()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.XML);
        eeb.OutputFileName = "BR{DateEnum}.xml";
        var group = (TreeNodeDataClass)XmlNames(eeb).Tag;
        // Only the hotel's own lines: the second hotel's are left out by the node's condition.
        group.ConditionFilterString = "[Hotel Number] <> 72";
        group.ConditionFilterEnabled = true;

        var files = Run(eeb, ExportRun.Day11, ExportRun.Day12);

        XElement day11 = XElement.Parse(files["BR20190211.xml"]);
        Assert.Equal("RootNode", day11.Name.LocalName);
        Assert.Equal(new[] { "\"92010\"", "\"92020\"", "\"92099\"" }, day11.Elements("Line").Select(l => (string)l.Element("AccountNumber")).ToArray());
        Assert.Equal(new[] { "\"1000.00\"", "\"-990.00\"", "\"-10.00\"" }, day11.Elements("Line").Select(l => (string)l.Element("PriceOverWrite")).ToArray());
        Assert.Equal("\"Rounding\"", (string)day11.Elements("Line").Last().Element("AccountText"));
        // 12 Feb is paid in full: no diff line.
        Assert.Empty(day11.Elements("Line").Where(l => (string)l.Element("HotelNumber") == "\"72\""));
        XElement day12 = XElement.Parse(files["BR20190212.xml"]);
        Assert.Equal(new[] { "\"92010\"", "\"92020\"" }, day12.Elements("Line").Select(l => (string)l.Element("AccountNumber")).ToArray());
    }

    /// <summary>
    /// Links the template to a second one (saved first) and runs it for 11 Feb: each writes its lines, the second's
    /// after the first's, into the one file.
    /// </summary>
    System.Collections.Generic.SortedDictionary<string, string> RunLinked(EconomyExportBase owner, EconomyExportBase linked)
    {
        owner.TemplateLinkInfo.Name = Save(linked);
        owner.TemplateLinkInfo.CreatedBy = TemplateDB.UserCreated.User;
        return Run(owner, ExportRun.Day11, ExportRun.Day11);
    }

    [Fact]
    public void LinkedTemplateWithoutTheOwnersSkipDiffSettingWritesItsLinesAndDiffLine()
    {
        foreach (ExportFormats format in new[] { ExportFormats.CSV, ExportFormats.XML })
        {
            EconomyExportBase owner = ExportRun.Bookkeeping(folder, format), linked = ExportRun.Bookkeeping(folder, format);
            string file = "BR20190211." + format.ToString().ToLower();
            owner.OutputFileName = "BR{DateEnum}." + format.ToString().ToLower();
            // Only the owner has the setting (no diff line on its groups named Invoice).
            ExportRun.NamedSettings(owner, "SkipDiffOnNodeType=Invoice");
            if (format == ExportFormats.XML)
            {
                XmlNames(owner);
                XmlNames(linked);
            }

            var files = RunLinked(owner, linked);

            string[] accounts = { "\"92010\"", "\"92010\"", "\"92020\"", "\"92020\"", "\"92099\"" };
            if (format == ExportFormats.XML)
                Assert.Equal(accounts.Concat(accounts), XElement.Parse(files[file]).Elements("Line").Select(l => (string)l.Element("AccountNumber")));
            else
                Assert.Equal(accounts.Concat(accounts), files[file].Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(';')[1]));
            Directory.Delete(Path.Combine(folder, "period"), true);
        }
    }

    [Fact]
    public void DistinctOutputLeavesOutTheLinkedTemplatesLinesTheOwnerWrote()
    {
        EconomyExportBase owner = ExportRun.Bookkeeping(folder, ExportFormats.CSV), linked = ExportRun.Bookkeeping(folder, ExportFormats.CSV);
        owner.OutputFileName = "BR{DateEnum}.csv";
        // Both groups distinct; the linked template writes the same lines as the owner.
        foreach (EconomyExportBase eeb in new[] { owner, linked })
            ((TreeNodeDataClass)eeb.TemplateOut.TreeView.Nodes[0].Nodes[0].Tag).DistinctOutputForGroup = true;

        string file = RunLinked(owner, linked)["BR20190211.csv"];

        Assert.Equal(new[] { "\"92010\";\"1000.00\"", "\"92010\";\"300.00\"", "\"92020\";\"-990.00\"", "\"92020\";\"-300.00\"", "\"92099\";\"-10.00\"" },
            file.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(';')[1] + ";" + l.Split(';')[3]));
    }

    [Fact]
    public void TextFormatWritesTheTreeLikeXml()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.Text);
        XmlNames(eeb);

        var files = Run(eeb, ExportRun.Day12, ExportRun.Day12);

        // The default file name of a bookkeeping template; every format but the CSV ones goes to the XML writer.
        XElement root = XElement.Parse(files["BR20190212.dat"]);
        Assert.Equal(2, root.Elements("Line").Count());
        Assert.Equal("\"Cash\"", (string)root.Elements("Line").Last().Element("AccountText"));
    }

    [Fact]
    public void CsvWritesCaptionsDelimiterAndDecimalSeparatorOfTheTemplate()
    {
        var eeb = ExportRun.Bookkeeping(folder, ExportFormats.NewCsv);
        var group = (TreeNodeDataClass)eeb.TemplateOut.TreeView.Nodes[0].Nodes[0].Tag;
        group.ConditionFilterString = "[Hotel Number] <> 72";
        group.ConditionFilterEnabled = true;
        eeb.OutputFileName = "BR{DateEnum}.csv";
        eeb.ShowCaptions = true;
        eeb.Delimiter = '\t';
        ExportRun.Setting(eeb, "8B005219-D42B-4B14-A3EE-63E447F3FBFB", ",");
        foreach (FieldClass f in eeb.FieldCollections[0].List)
            f.QuoteWith = "";

        var files = Run(eeb, ExportRun.Day11, ExportRun.Day11);

        // The second hotel's lines are left out by the group's condition, the diff line is not.
        Assert.Equal(
            "DateStamp\tAccount Number\tAccount Text\tPriceOverWrite\tAccounts Code\tDepartment Number\tHotel Number" + Environment.NewLine +
            "11.02.2019\t92010\tRoom\t1000,00\tR\t1\t71" + Environment.NewLine +
            "11.02.2019\t92020\tCash\t-990,00\tC\t1\t71" + Environment.NewLine +
            "11.02.2019\t92099\tRounding\t-10,00\tD\t\t" + Environment.NewLine, files["BR20190211.csv"]);
    }
}
