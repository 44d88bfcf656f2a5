/*
 * These tests cover DataHelper's date parsing and checks, its DateTime rounding extensions and
 * DistinctBy. One test runs the LibrariesExample program in its own mono process and checks the
 * lines it writes to standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataHelper;
using Xunit;

public class DataHelperTests
{
    [Fact]
    public void ParseDateFromStringReadsTheFormatAndGivesMinValueOnFailure()
    {
        Assert.Equal(new DateTime(2024, 3, 5), DateHelper.ParseDateFromString("20240305"));
        // ParseDateFromString reads only the compact year-month-day form shown above. A dashed
        // string or null gives DateTime.MinValue instead of an exception.
        Assert.Equal(DateTime.MinValue, DateHelper.ParseDateFromString("2024-03-05"));
        Assert.Equal(DateTime.MinValue, DateHelper.ParseDateFromString(null));
    }

    [Fact]
    public void IsDateAndIsIntegerTellGoodFromBad()
    {
        // IsDate accepts the dashed form that ParseDateFromString rejects.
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
        // With 15-minute steps, 10:05 rounds up to 10:15, while 10:00 is already aligned and stays
        // as it is.
        Assert.Equal(ten.AddMinutes(15), ten.AddMinutes(5).RoundUp(quarter));
        Assert.Equal(ten, ten.AddMinutes(14).RoundDown(quarter));
        // 10:07:30 lies exactly halfway between 10:00 and 10:15 and goes down to 10:00; 10:08 goes
        // up to 10:15.
        Assert.Equal(ten, ten.AddMinutes(7.5).RoundToNearest(quarter));
        Assert.Equal(ten.AddMinutes(15), ten.AddMinutes(8).RoundToNearest(quarter));
    }

    [Fact]
    public void DistinctByKeepsTheFirstOfEachKeyInOrder()
    {
        var words = new[] { "apple", "avocado", "banana", "Apricot", "blueberry" };
        // The first letters are a, a, b, A and b, so the first of each distinct key gives apple,
        // banana and Apricot. With OrdinalIgnoreCase, Apricot matches a and is dropped.
        Assert.Equal(new[] { "apple", "banana", "Apricot" }, words.DistinctBy(w => w[0]).ToArray());
        Assert.Equal(new[] { "apple", "banana" },
            words.DistinctBy(w => w.Substring(0, 1), StringComparer.OrdinalIgnoreCase).ToArray());
        // The lambda never enumerates the result, so this passes only if the null check runs when
        // DistinctBy is called.
        Assert.Throws<ArgumentNullException>(() => ((string[])null).DistinctBy(w => w));
    }

    [Fact]
    public void AppSettingsChangeDatabaseAndSessionReadsRunAsTheLibrariesExampleCallsThem()
    {
        // Configuration reads in the test process are not reliable under Mono once other tests have run (a
        // current HttpContext, for one, turns them all to the web configuration), so these reads run where the
        // libraries example runs them, in its own process with its App.config.
        SqlServerStandIn.EnsureRunning();
        // The path climbs three levels from the test output folder, so the example must already be
        // built in its Debug folder.
        string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "examples", "LibrariesExample", "bin", "Debug"));
        // UseShellExecute must be false for RedirectStandardOutput to be allowed.
        var start = new ProcessStartInfo("mono", "LibrariesExample.exe") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
        using (var example = Process.Start(start))
        {
            // All output is read before WaitForExit, so the child cannot block on a full pipe.
            // TrimEnd drops the final newline so that Last is the last real line.
            string[] output = example.StandardOutput.ReadToEnd().TrimEnd().Split('\n');
            example.WaitForExit();
            Assert.Equal("AppHelper.AppSettings.HotelCode = CPH01", output[0]);
            Assert.Contains("ChangeDatabase: 127.0.0.1,1433/MeldevioDirect as ota, hotels there: 2", output);
            Assert.Equal("SessionHelper: hotel from session True, basket from session True, hotel id 1 / 1, arrival 2024-03-05, nights 3, note ''",
                output.Last());
        }
    }
}
