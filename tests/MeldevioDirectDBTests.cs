/*
 * Checks the RoutingInfo lookups (hotel existence, route info, OTA DLL name and the two ping
 * lists) against the hotels seeded in the central database.
 */
using System.Linq;
using MeldevioDirect_DB;
using Xunit;

// 008's RoutingInfo helpers over the seeded hotels of db/51-central-seed.sql (EF6 database-first model).
public class MeldevioDirectDBTests
{
    [Fact]
    public void RoutingInfoHelpersAnswerFromTheSeededHotels()
    {
        SqlServerStandIn.EnsureRunning();
        using (var db = new MeldevioDirectDB())
        {
            Assert.True(RoutingInfo.DoHotelExists(db, "CPH01"));
            Assert.False(RoutingInfo.DoHotelExists(db, "NOHOTEL"));
            RoutingInfo cph = RoutingInfo.GetHotelRouteInfoByHotelCode(db, "CPH01");
            Assert.Equal("Hotel Copenhagen", cph.HotelName);
            Assert.Equal("http://127.0.0.1:8090/MeldevioDirect", cph.MeldevioIPAddress);
            // An unknown hotel code yields null rather than an exception.
            Assert.Null(RoutingInfo.GetHotelRouteInfoByHotelCode(db, "NOHOTEL"));
            Assert.Equal("MeldevioOTA2.dll", RoutingInfo.GetMeldevioOtaDLL(db, "AAR01"));

            // The seed puts CPH01 only in the OTA ping list and AAR01 only in the reward ping
            // list. Each assertion pins one side of that split.
            var ota = cph.GetBWOtaPingHotelsWhichNeedAping(db).Select(h => h.HotelCode).ToList();
            var reward = cph.GetBWRewardPingHotelsWhichNeedAping(db).Select(h => h.HotelCode).ToList();
            Assert.Contains("CPH01", ota);
            Assert.DoesNotContain("AAR01", ota);
            Assert.Contains("AAR01", reward);
            Assert.DoesNotContain("CPH01", reward);
        }
    }
}
