/*
 * Entity for one hotel's routing row, holding its codes, connection and service settings, ping
 * flags and counters, along with query helpers. Each helper takes a caller-supplied context, runs
 * a LINQ query against its RoutingInfo set and rethrows any exception. The two ping helpers are
 * instance methods but read no instance state. The hotel-code lookups use the first row whose
 * HotelCode equals the argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldevioDirect_DB
{
    public class RoutingInfo
    {
        public int RoutingInfoID { get; set; }

        public string BrandCode { get; set; }

        public string ChainCode { get; set; }

        public string HotelCode { get; set; }

        public string HotelName { get; set; }

        public string MeldevioIPAddress { get; set; }

        public string MeldevioTransportType { get; set; }

        public string MeldevioDBName { get; set; }

        public string MeldevioWCFAction { get; set; }

        public string MeldevioWCFSecurityMode { get; set; }

        public string MeldevioWCFTransportClientCredentialType { get; set; }

        public string DBServer { get; set; }

        public string DBUser { get; set; }

        public string DBPwd { get; set; }

        public string HotelCodeAlt { get; set; }

        public short? BWOtaPing { get; set; }

        public short? BWRewardPing { get; set; }

        public string MeldevioOTA_DLL { get; set; }

        public int NumberOfRunningThreads { get; set; }

        public int HotelIsActive { get; set; }

        public int Resent { get; set; }

        public List<RoutingInfo> GetBWOtaPingHotelsWhichNeedAping(MeldevioDirectDB db)
        {
            List<RoutingInfo> hotels = new List<RoutingInfo>();
            try
            {
                // Rows whose BWOtaPing is null or any value other than 1 fail the comparison; when
                // no row matches, the result is an empty list.
                hotels = db.RoutingInfo.Where(x => x.BWOtaPing == 1).ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return hotels;
        }

        public List<RoutingInfo> GetBWRewardPingHotelsWhichNeedAping(MeldevioDirectDB db)
        {
            List<RoutingInfo> hotels = new List<RoutingInfo>();
            try
            {
                // Same rule as the OTA ping query: only rows with BWRewardPing exactly 1 are
                // returned, and a null flag is excluded.
                hotels = db.RoutingInfo.Where(x => x.BWRewardPing == 1).ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return hotels;
        }

        /// <summary>
        /// Returns true only when a row is found for the code and that row carries a non-empty
        /// HotelCode or HotelCodeAlt.
        /// </summary>
        public static Boolean DoHotelExists(MeldevioDirectDB db, string hotelCode)
        {
            Boolean retBool = false;
            try
            {
                RoutingInfo Info = new RoutingInfo();
                // Only the first matching row is inspected, even if several rows share the same
                // hotel code.
                Info = db.RoutingInfo.Where(x => x.HotelCode == hotelCode).FirstOrDefault();
                if (Info != null)
                {
                    // A null HotelCode also passes this test, because null differs from the empty
                    // string; HotelCodeAlt is checked only when HotelCode is exactly empty.
                    if (Info.HotelCode != "")
                        retBool = true;
                    else if (Info.HotelCodeAlt != "")
                        retBool = true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return retBool;
        }

        /// <summary>
        /// Precondition: a row with this hotel code must exist. Otherwise FirstOrDefault yields
        /// null and reading MeldevioOTA_DLL throws NullReferenceException.
        /// </summary>
        public static string GetMeldevioOtaDLL(MeldevioDirectDB db, string hotelCode)
        {
            string dll = string.Empty;
            try
            {
                dll = db.RoutingInfo.Where(x => x.HotelCode == hotelCode).FirstOrDefault().MeldevioOTA_DLL;
            }
            catch (Exception e)
            {
                throw e;
            }
            return dll;
        }

        /// <summary>
        /// Returns null when no row has the given hotel code, so callers must check the result
        /// before reading any field.
        /// </summary>
        public static RoutingInfo GetHotelRouteInfoByHotelCode(MeldevioDirectDB db, string hotelCode)
        {
            RoutingInfo retHotel = null;
            try
            {
                retHotel = db.RoutingInfo.Where(x => x.HotelCode == hotelCode).FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            return retHotel;
        }
    }
}
