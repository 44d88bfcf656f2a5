using System;
using System.Linq;
using DataHelper;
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
}
