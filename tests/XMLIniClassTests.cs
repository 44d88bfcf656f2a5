/*
 * Checks XMLIniClass, which stores settings in an XmlDocument addressed by paths such as
 * //A//B[n]//C[m]. A write creates every missing element on its way, and the bracketed indexes
 * count from zero. The tests also cover the defaults returned for missing nodes and keys, and a
 * round trip of each value type through a file, a stream and text. Clear is tested as well. The
 * last test runs ConnectionDataClass in a separate AppDomain whose base folder holds an ini-style
 * file, and reads back the connection fields it parsed.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Meldevio.Utilities;
using Xunit;

public class XMLIniClassTests
{
    /// <summary>
    /// FieldCollection[1] is the second FieldCollection and Fields[2] the third Fields, so writing
    /// here creates two FieldCollection elements and three Fields under the second one.
    /// </summary>
    const string Rule = "//Properties//FieldCollection[1]//Fields[2]//ControlFieldBy[0]";

    [Fact]
    public void WritesCreateThePathWithZeroBasedIndexesAndTreeNodesAreToldByTheirAttribute()
    {
        var xic = new XMLIniClass();
        xic.WriteValue(Rule, "Compare", 3);
        xic.WriteValue("//Properties", "ID", "x");

        Assert.Equal("Properties", xic.XmlDoc.DocumentElement.Name);
        Assert.Equal(2, xic.XmlDoc.DocumentElement.SelectNodes("FieldCollection").Count);
        // XPath counts from one, so the element written as Fields[2] is found here as Fields[3]
        // under FieldCollection[2].
        Assert.Equal(3, xic.XmlDoc.DocumentElement.SelectNodes("FieldCollection[2]/Fields").Count);
        Assert.Equal("3", xic.XmlDoc.SelectSingleNode("/Properties/FieldCollection[2]/Fields[3]/ControlFieldBy/Compare").InnerText);
        Assert.NotNull(xic.NodeExists("//Properties//FieldCollection[1]//Fields[2]"));
        // Zero-based index 2 would be a third FieldCollection, and none was written, so it reads
        // as null.
        Assert.Null(xic.NodeExists("//Properties//FieldCollection[2]"));
        Assert.Null(xic.NodeExists("//Other"));
        Assert.Equal(3, xic.ReadValue(Rule, "Compare", 0));

        xic.WriteValue("//Properties//TemplateOut//node0", "NodeText", "Root");
        // An attribute with an empty value still marks the node, and reads back as "" while a
        // missing attribute reads as null.
        xic.WriteAttributeString(xic.GetNodeFromPath("//Properties//TemplateOut//node0"), "TreeNode", "");
        Assert.Null(xic.GetChildNodes("//Properties//Missing"));
        XmlNode node0 = xic.GetChildNodes("//Properties//TemplateOut")[0];
        Assert.Equal("", xic.ReadAttributeString(node0, "TreeNode"));
        Assert.Null(xic.ReadAttributeString(node0.FirstChild, "TreeNode"));
    }

    [Fact]
    public void MissingNodeOrKeyReadsAsTheDefaultOfEachOverload()
    {
        var xic = new XMLIniClass();
        xic.WriteValue(Rule, "Value", "v");
        // The test uses two kinds of path: one whose node exists without the key, and one whose
        // node was never written.
        foreach (string path in new[] { Rule, "//Properties//FieldCollection[5]" })
        {
            Assert.Equal("d", xic.ReadValue(path, "Missing", "d"));
            Assert.Null(xic.ReadValue(path, "Missing", (string)null));
            Assert.Equal(7, xic.ReadValue(path, "Missing", 7));
            Assert.True(xic.ReadValue(path, "Missing", true));
            Assert.Equal(';', xic.ReadValue(path, "Missing", ';'));
            Assert.Equal(new[] { "a" }, xic.ReadValue(path, "Missing", new[] { "a" }));
            Assert.Equal(DayOfWeek.Friday, (DayOfWeek)xic.ReadValue(path, "Missing", DayOfWeek.Friday));
        }
        // A null string removes the key, so it reads back as the default.
        xic.WriteValue(Rule, "Value", (string)null);
        Assert.Null(xic.ReadValue(Rule, "Value", (string)null));
        // Removing the key leaves its node in place.
        Assert.NotNull(xic.NodeExists(Rule));
    }

    [Fact]
    public void EveryValueKindSurvivesSaveAndLoadThroughFileStreamAndText()
    {
        var xic = new XMLIniClass();
        // The line break and trailing space must come back unchanged, so both are put in the value
        // on purpose.
        xic.WriteValue("//Properties", "Sql", "SELECT *\r\nFROM Invoice ");
        xic.WriteValue("//Properties", "Indent", ' ');
        xic.WriteValue("//Properties", "Count", -12);
        xic.WriteValue("//Properties", "Enabled", false);
        // The empty entry and the padded entry check that array items keep their position and
        // their whitespace.
        xic.WriteValue("//Properties//Node[1]", "Header", new[] { "line 1", "", "  3  " });
        xic.WriteValue("//Properties//Node[1]", "Day", DayOfWeek.Sunday);
        xic.XmlDoc.InsertBefore(xic.XmlDoc.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, null), xic.XmlDoc.DocumentElement);
        xic.WriteAttributeString(xic.XmlDoc.DocumentElement, "Version", "1");

        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        var stream = new MemoryStream();
        var text = new StringWriter();
        xic.Save(file);
        xic.Save(stream);
        xic.Save(text);

        var loaded = new[] { new XMLIniClass(), new XMLIniClass(), new XMLIniClass() };
        loaded[0].Load(file);
        // The stream must be rewound after Save, or Load would start reading at its end.
        stream.Position = 0;
        loaded[1].Load(stream);
        loaded[2].Load(new StringReader(text.ToString()));
        File.Delete(file);
        foreach (XMLIniClass l in loaded)
        {
            Assert.Equal("SELECT *\r\nFROM Invoice ", l.ReadValue("//Properties", "Sql", ""));
            Assert.Equal(' ', l.ReadValue("//Properties", "Indent", 'x'));
            Assert.Equal(-12, l.ReadValue("//Properties", "Count", 0));
            Assert.False(l.ReadValue("//Properties", "Enabled", true));
            Assert.Equal(new[] { "line 1", "", "  3  " }, l.ReadValue("//Properties//Node[1]", "Header", new string[] { }));
            // Writing Node[1] also created Node[0], empty, so its missing Header reads as the
            // default empty array.
            Assert.Empty(l.ReadValue("//Properties//Node[0]", "Header", new string[] { }));
            Assert.Equal(DayOfWeek.Sunday, (DayOfWeek)l.ReadValue("//Properties//Node[1]", "Day", DayOfWeek.Monday));
            Assert.Equal("1", l.ReadAttributeString(l.XmlDoc.DocumentElement, "Version"));
        }

        xic.Clear();
        Assert.Null(xic.XmlDoc.DocumentElement);
        // Once cleared there is no document element, and reads fall back to their defaults.
        Assert.Equal(0, xic.ReadValue("//Properties", "Count", 0));
    }

    /// <summary>
    /// Runs in a domain whose program folder is a temp folder, as a program started from there.
    /// </summary>
    public class ConnectionProbe : MarshalByRefObject
    {
        /// <summary>
        /// Runs inside the other domain; it derives from MarshalByRefObject so the call is made
        /// through a proxy and only the string array crosses back.
        /// </summary>
        public string[] Read()
        {
            var cd = new ConnectionDataClass(null);
            cd.GetConnectionData();
            return new[] { cd.mServerName, cd.mDatabase, cd.mUserName, cd.mPassword, cd.mServiceName };
        }
    }

    [Fact]
    public void ConnectionDataIsReadFromTheIniFileInTheProgramFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        // The spaces around the first '=' and the brackets around the database name are there to
        // check that the expected values come back without them.
        File.WriteAllText(Path.Combine(folder, "UserID.sys"),
            "; hotel\r\n[Database]\r\nServerName = 127.0.0.1\r\nDatabaseName=[Meldevio]\r\nUserName=sa\r\nPassword=pw\r\n\r\n[MeldevioService]\r\nServiceName=Hotel1\r\n");
        AppDomain domain = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = folder });
        try
        {
            // Loads this test assembly into the new domain by path, because the domain's base
            // folder is the temp folder.
            var probe = (ConnectionProbe)domain.CreateInstanceFromAndUnwrap(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll"), typeof(ConnectionProbe).FullName);
            Assert.Equal(new[] { "127.0.0.1", "Meldevio", "sa", "pw", "Hotel1" }, probe.Read());
        }
        finally
        {
            // The domain is unloaded before its base folder and the ini file are deleted.
            AppDomain.Unload(domain);
            Directory.Delete(folder, true);
        }
    }
}
