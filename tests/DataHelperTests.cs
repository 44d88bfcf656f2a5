using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataHelper;
using MeldevioDirect_DB;
using Microsoft.CSharp.RuntimeBinder;
using Xunit;

public class DataHelperTests
{
    [Fact]
    public void ParseDateFromStringReadsTheFormatAndGivesMinValueOnFailure()
    {
        Assert.Equal(new DateTime(2024, 3, 5), DateHelper.ParseDateFromString("20240305"));
        Assert.Equal(DateTime.MinValue, DateHelper.ParseDateFromString("2024-03-05"));
        Assert.Equal(DateTime.MinValue, DateHelper.ParseDateFromString(null));
    }

    [Fact]
    public void IsDateAndIsIntegerTellGoodFromBad()
    {
        Assert.True(DateHelper.IsDate("2024-03-05"));
        Assert.False(DateHelper.IsDate("not a date"));
        Assert.True(DateHelper.IsInteger("-42"));
        Assert.False(DateHelper.IsInteger("4.2"));
        Assert.False(DateHelper.IsInteger(null));
    }

    [Fact]
    public void RoundingKeepsAlignedTimesAndRoundsTheMidpointDown()
    {
        var quarter = TimeSpan.FromMinutes(15);
        var ten = new DateTime(2024, 3, 5, 10, 0, 0);
        Assert.Equal(ten, ten.RoundUp(quarter));
        Assert.Equal(ten.AddMinutes(15), ten.AddMinutes(5).RoundUp(quarter));
        Assert.Equal(ten, ten.AddMinutes(14).RoundDown(quarter));
        Assert.Equal(ten, ten.AddMinutes(7.5).RoundToNearest(quarter));
        Assert.Equal(ten.AddMinutes(15), ten.AddMinutes(8).RoundToNearest(quarter));
    }

    [Fact]
    public void DistinctByKeepsTheFirstOfEachKeyInOrder()
    {
        var words = new[] { "apple", "avocado", "banana", "Apricot", "blueberry" };
        Assert.Equal(new[] { "apple", "banana", "Apricot" }, words.DistinctBy(w => w[0]).ToArray());
        Assert.Equal(new[] { "apple", "banana" },
            words.DistinctBy(w => w.Substring(0, 1), StringComparer.OrdinalIgnoreCase).ToArray());
        Assert.Throws<ArgumentNullException>(() => ((string[])null).DistinctBy(w => w));
    }

    [Fact]
    public void AppSettingsReadsAKeyAsAMemberAndThrowsOnAMissingOne()
    {
        Assert.Equal("MeldevioDirect", (string)AppHelper.AppSettings.MeldevioDirectDatabase);
        Assert.Throws<RuntimeBinderException>(() => (string)AppHelper.AppSettings.NoSuchKey);
    }

    [Fact]
    public void ChangeDatabaseRepointsTheContextFromItsConfiguredConnection()
    {
        SqlServerStandIn.EnsureRunning();
        using (var db = new MeldevioDirectDB())
        {
            db.ChangeDatabase(initialCatalog: "Meldevio", userId: "other", password: "pw", integratedSecuity: false);
            var changed = new SqlConnectionStringBuilder(db.Database.Connection.ConnectionString);
            Assert.Equal("127.0.0.1", changed.DataSource);
            Assert.Equal("Meldevio", changed.InitialCatalog);
            Assert.Equal("other", changed.UserID);
            // The hotel database has no RoutingInfo table: the query now goes there.
            Assert.ThrowsAny<Exception>(() => RoutingInfo.DoHotelExists(db, "CPH01"));
        }
        using (var db = new MeldevioDirectDB())
        {
            db.ChangeDatabase(dataSource: "127.0.0.1,1433", integratedSecuity: false);
            Assert.True(RoutingInfo.DoHotelExists(db, "CPH01"));
        }
    }

    [Fact]
    public void SessionHelperReadsTheHotelBasketAndVariablesOfTheCurrentSession()
    {
        // Under Mono a current HttpContext sends the whole process's configuration reads to the web
        // configuration, so the session reads run where the libraries example runs them: last, in its own process.
        SqlServerStandIn.EnsureRunning();
        string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "examples", "LibrariesExample", "bin", "Debug"));
        var start = new ProcessStartInfo("mono", "LibrariesExample.exe") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
        using (var example = Process.Start(start))
        {
            string output = example.StandardOutput.ReadToEnd();
            example.WaitForExit();
            Assert.EndsWith("SessionHelper: hotel from session True, basket from session True, hotel id 1 / 1, arrival 2024-03-05, nights 3, note ''",
                output.TrimEnd());
        }
    }
}
