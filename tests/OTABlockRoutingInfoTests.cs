using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// 005's parameterised RoutingInfo query, run the way its users run it: mono, UserID.sys in the working folder.
public class OTABlockRoutingInfoTests
{
    /// <summary>
    /// Returns all of standard output followed by all of standard error. Both streams are read to
    /// their end before the wait for exit.
    /// </summary>
    static string RunBlock(string folder)
    {
        string exe = Path.Combine(SqlServerStandIn.RepositoryRoot, "OTABlockForWebUpdate40FrameWork", "bin", "Debug", "OTABlockForWebUpdate40FrameWork.exe");
        var start = new ProcessStartInfo("mono", "\"" + exe + "\" block")
        {
            WorkingDirectory = folder,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        // MONO_IOMAP=all makes mono match file paths regardless of case and of backslash
        // separators.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var p = Process.Start(start))
        {
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void BlockCallsTheAddressOfTheRowForTheHotelsDatabaseAndServer()
    {
        string central = SqlServerStandIn.Central;
        // The 12 GUID characters make the name unique per run. It names the rows, the temp folder
        // and the URL path, so runs do not share any of these.
        string hotelDb = "TestHotel" + Guid.NewGuid().ToString("N").Substring(0, 12);
        // The remainder keeps the value within ±999,999,999, and Math.Abs makes it non-negative.
        // The second row uses id + 1, which still fits in an int.
        int id = Math.Abs(Guid.NewGuid().GetHashCode() % 1000000000);
        const string insert = "INSERT INTO RoutingInfo (RoutingInfoID, HotelCode, MeldevioDBName, DBServer, MeldevioIPAddress, BWOtaPing, NumberOfRunningThreads, HotelIsActive, Resent) " +
                              "VALUES (@p0, 'H1', @p1, @p2, @p3, 1, 0, 1, 0)";
        string folder = Path.Combine(Path.GetTempPath(), hotelDb);
        Directory.CreateDirectory(folder);
        // The hotel's web service: records each request line and answers 500, which ends the run.
        var service = new TcpListener(IPAddress.Loopback, 0);
        service.Start();
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        string address = "http://127.0.0.1:" + ((IPEndPoint)service.LocalEndpoint).Port + "/" + hotelDb;
        var requests = new List<string>();
        Task.Run(() =>
        {
            // Stopping the listener in finally makes AcceptTcpClient throw, and the empty catch
            // ends the loop quietly.
            try
            {
                while (true)
                    using (var client = service.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        // Only the request line is kept, e.g. "POST /TestHotel…/ours HTTP/1.1".
                        // The lock is needed because the test thread reads the list.
                        lock (requests) requests.Add(new StreamReader(stream).ReadLine());
                        var reply = Encoding.ASCII.GetBytes("HTTP/1.1 500 Error\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(reply, 0, reply.Length);
                    }
            }
            catch (Exception) { }
        });
        try
        {
            SqlServerStandIn.Execute(central, insert, id, hotelDb, "otherserver", address + "/other");
            SqlServerStandIn.Execute(central, insert, id + 1, hotelDb, "127.0.0.1", address + "/ours");
            File.WriteAllText(Path.Combine(folder, "UserID.sys"), "[Database]\nServerName=127.0.0.1\nDatabaseName=[" + hotelDb + "]\n");
            RunBlock(folder);
            // Exactly one request is expected: the matching row, called once.
            lock (requests) Assert.Equal(new[] { "POST /" + hotelDb + "/ours HTTP/1.1" }, requests);

            // The appended "x" gives a database name with no rows, so nothing is called.
            File.WriteAllText(Path.Combine(folder, "UserID.sys"), "[Database]\nServerName=127.0.0.1\nDatabaseName=[" + hotelDb + "x]\n");
            Assert.Equal("false", RunBlock(folder).Trim());
        }
        finally
        {
            SqlServerStandIn.Execute(central, "DELETE FROM RoutingInfo WHERE MeldevioDBName = @p0", hotelDb);
            service.Stop();
            Directory.Delete(folder, true);
        }
    }
}
