using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using DataHelper;
using MeldevioDirect_DB;
using Microsoft.CSharp.RuntimeBinder;
using OnlineSettings;
using ShoppingBasket;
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
        // Under Mono a current HttpContext sends configuration reads to the web configuration, for good once
        // one is made, and sections this domain has not read yet are then found empty here too: the reads run
        // in their own application domain, after this domain has read the sections the other tests read.
        System.Configuration.ConfigurationManager.GetSection("appSettings");
        System.Configuration.ConfigurationManager.GetSection("connectionStrings");
        var domain = AppDomain.CreateDomain("web session", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.DoCallBack(SessionReads);
            Assert.Equal(new[] { "new hotel", "-1", "same hotel", "same basket", "42", "42", "2024-03-05", "0", "" },
                (string[])domain.GetData("reads"));
        }
        finally { AppDomain.Unload(domain); }
    }

    static void SessionReads()
    {
        var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
        SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        HttpContext.Current = context;
        var hotel = new Hotel();
        var basket = new Basket();
        string before = SessionHelper.GetHotel() != null ? "new hotel" : "no hotel";
        string idBefore = SessionHelper.GetHotelIDAsInt32().ToString();
        context.Session["hotel"] = hotel;
        context.Session["basket"] = basket;
        context.Session["dbID"] = "42";
        context.Session["arrival"] = "2024-03-05 14:00";
        context.Session["nights"] = "three";
        AppDomain.CurrentDomain.SetData("reads", new[] {
            before, idBefore,
            SessionHelper.GetHotel() == hotel ? "same hotel" : "other hotel",
            SessionHelper.GetBasket() == basket ? "same basket" : "other basket",
            SessionHelper.GetHotelIDAsString(), SessionHelper.GetHotelIDAsInt32().ToString(),
            SessionHelper.GetVariableAsInternationalISODate("arrival"),
            SessionHelper.GetVariableAsInteger("nights").ToString(),
            (string)SessionHelper.GetVariable("missing") });
    }
}
