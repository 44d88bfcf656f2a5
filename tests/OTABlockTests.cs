using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using MeldevioDirectService;
using Xunit;

// The console reads UserID.sys from the working folder, so these tests change it and run alone.
[CollectionDefinition("Working folder", DisableParallelization = true)]
public class WorkingFolder
{
}

[Collection("Working folder")]
public class OTABlockTests
{
    static string RunConsole(params string[] args)
    {
        // The entry point of the assembly that holds RoutingInfo is the console's Main. Its
        // string[] is passed as the single element of the object[] argument list.
        var entry = typeof(OTABlockForWebUpdate40FrameWork.RoutingInfo).Assembly.EntryPoint;
        var old = Console.Out;
        var output = new StringWriter();
        // Console.Out is swapped for the run and restored in finally, even if Main throws.
        Console.SetOut(output);
        try { entry.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    /// <summary>The console's result line; the in-process stand-in logs each call to the same console before it.</summary>
    static string Reply(params string[] args)
    {
        // Output is split on '\n' and the last line is trimmed, which also drops a trailing '\r'.
        // For example, "call H1\ncall H2\nHotel X blocked" yields "Hotel X blocked".
        string[] lines = RunConsole(args).Trim().Split('\n');
        return lines[lines.Length - 1].Trim();
    }

    /// <summary>
    /// A hotel database with two routing rows whose address is a MeldevioDirect stand-in started here,
    /// and a working folder whose UserID.sys names that database (or, with noRows, one without rows).
    /// </summary>
    sealed class Hotels : IDisposable
    {
        public readonly MeldevioDirect Service = new MeldevioDirect();
        public readonly string H1, H2;
        readonly string db, folder, oldFolder;
        readonly ServiceHost host;

        /// <param name="firstAddress">The first hotel's address instead of the stand-in's.</param>
        public Hotels(string firstAddress = null)
        {
            db = "OtaTest" + Guid.NewGuid().ToString("N").Substring(0, 12);
            H1 = db + "A";
            H2 = db + "B";
            // A listener on port 0 obtains a free port. It is stopped before the service host
            // binds that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/MeldevioDirect";
            free.Stop();
            host = MeldevioDirectService.Program.Start(address, Service);
            int id = Math.Abs(Guid.NewGuid().GetHashCode() % 1000000000);
            const string insert = "INSERT INTO RoutingInfo (RoutingInfoID, HotelCode, MeldevioDBName, DBServer, MeldevioIPAddress, NumberOfRunningThreads, HotelIsActive, Resent) " +
                                  "VALUES (@p0, @p1, @p2, '127.0.0.1', @p3, 0, 1, 0)";
            SqlServerStandIn.Execute(SqlServerStandIn.Central, insert, id, H1, db, firstAddress ?? address);
            SqlServerStandIn.Execute(SqlServerStandIn.Central, insert, id + 1, H2, db, address);
            folder = Path.Combine(Path.GetTempPath(), db);
            Directory.CreateDirectory(folder);
            // The previous directory is kept so Dispose can restore it.
            oldFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            UseDatabase(db);
        }

        public void UseDatabase(string name)
        {
            File.WriteAllText(Path.Combine(folder, "UserID.sys"), "[Database]\nServerName=127.0.0.1\nDatabaseName=[" + name + "]\n");
        }

        /// <summary>
        /// No rows are ever inserted for this name, so the console finds nothing to block or
        /// unblock.
        /// </summary>
        public string NoRowsDatabase => db + "x";

        public void Dispose()
        {
            // The directory is restored first, so the temp folder is no longer the working
            // directory when it is deleted.
            Directory.SetCurrentDirectory(oldFolder);
            SqlServerStandIn.Execute(SqlServerStandIn.Central, "DELETE FROM RoutingInfo WHERE MeldevioDBName = @p0", db);
            host.Close();
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void NoArgumentOrAWrongOnePrintsTheHelpText()
    {
        // With no argument, and with the unknown "stop", the console prints its help text.
        Assert.StartsWith("Parameter :", RunConsole());
        Assert.Contains("UnBlock   :", RunConsole("stop"));
    }

    [Fact]
    public void BlockBlocksEveryHotelOfTheDatabaseAndPrintsTheLastReply()
    {
        using (var hotels = new Hotels())
        {
            // The command is given in mixed case here, in upper case at "UNBLOCK" and in lower
            // case at "unblock". The printed reply is H2's, the last hotel handled.
            Assert.Equal("Hotel " + hotels.H2 + " blocked (WebUpdate)", Reply("Block"));
            Assert.True(hotels.Service.IsBlocked(hotels.H1));
            Assert.True(hotels.Service.IsBlocked(hotels.H2));
        }
    }

    [Fact]
    public void AnUnreachableHotelIsReportedAndTheOthersAreStillBlocked()
    {
        // The listener is closed right after getting its port, so nothing answers at that address.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        string nobody = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/MeldevioDirect";
        closed.Stop();
        using (var hotels = new Hotels(nobody))
        {
            string output = RunConsole("block");
            // H1's name followed by ": " shows its failure was reported, while H2 was still
            // blocked.
            Assert.Contains(hotels.H1 + ": ", output);
            Assert.False(hotels.Service.IsBlocked(hotels.H1));
            Assert.True(hotels.Service.IsBlocked(hotels.H2));
        }
    }

    [Fact]
    public void UnblockRemovesTheBlocks()
    {
        using (var hotels = new Hotels())
        {
            RunConsole("block");
            Assert.Equal("Block removed on hotel " + hotels.H2, Reply("UNBLOCK"));
            Assert.False(hotels.Service.IsBlocked(hotels.H1));
            Assert.False(hotels.Service.IsBlocked(hotels.H2));
        }
    }

    [Fact]
    public void AHotelDatabaseWithoutRoutingRowsChangesNothing()
    {
        using (var hotels = new Hotels())
        {
            RunConsole("block");
            hotels.UseDatabase(hotels.NoRowsDatabase);
            // With no rows the console prints "false", and the blocks from the earlier run stay in
            // place.
            Assert.Equal("false", Reply("unblock"));
            Assert.True(hotels.Service.IsBlocked(hotels.H1));
            Assert.True(hotels.Service.IsBlocked(hotels.H2));
        }
    }
}
