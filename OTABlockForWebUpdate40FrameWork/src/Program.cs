/*
 * Reads the database and server names from the UserID.sys INI file. It then looks up every
 * RoutingInfo row in a central database whose MeldevioDBName and DBServer match those names. Each
 * matching hotel is sent a block or unblock call through MeldevioDirectClient, depending on the
 * single command-line argument. The INI read, the configuration read and the query all finish
 * before any service call, so a failure in any of them ends the run without contacting a hotel.
 * BlockHotel and UnBlockHotel each build a fresh client per hotel, and Main keeps only the reply
 * text of the last call that returned, which it prints at the end.
 */
using IniParser;
using IniParser.Model;
using OTABlockForWebUpdate40FrameWork.MeldevioDirectService;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.ServiceModel;

namespace OTABlockForWebUpdate40FrameWork
{
    /// <summary>
    /// Meldevio OTA Block Hotels
    /// 
    /// Console parameter:
    ///     block   - to block new hotel requests to be accepted and unloads the MeldevioOTA.dll
    ///     unblock - removes hotel request lock and starts run the hotel again on normal conditions.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Connection to the central database named by the MeldevioDirect* app settings; it is
        /// opened once in Main.
        /// </summary>
        static SqlConnection conn;
        /// <summary>
        /// Reader over the RoutingInfo query; every row is copied into a RoutingInfo before any
        /// hotel is contacted.
        /// </summary>
        static SqlDataReader sqlReader;

        static void Main(string[] args)
        {
            // Default output when no hotel call returns. With no matching rows, or when every call
            // throws, the program prints false; with three hotels where only the third throws, it
            // prints the second hotel's reply.
            string result = "false";

            if (args.Length == 0)
            {
                HelpText();
                return;
            }

            // The command is compared after ToLower, so Block, BLOCK and block are all accepted;
            // any arguments after the first are ignored.
            if ((args[0].ToLower() != "block") && (args[0].ToLower() != "unblock"))
            {
                HelpText();
                return;
            }

            // ***************************************************
            // Retrieving the DB values for the DB connection
            // ***************************************************
            FileIniDataParser fileIniData = new FileIniDataParser();
            // Empty default, replaced by whichever of the reads below succeeds.
            IniData parsedData = new IniData();
            bool TryAgain = false;
            try
            {
                // The file is read up to three times, with #, ' and ; as the comment marker in
                // that order. A read that throws moves on to the next marker, and only the third
                // failure prints its message and ends the program.
                fileIniData.Parser.Configuration.CommentString = "#";
                parsedData = fileIniData.ReadFile("UserID.sys");
            }
            catch (Exception)
            {
                TryAgain = true;
            }

            if (TryAgain)
            {
                try
                {
                    fileIniData.Parser.Configuration.CommentString = "'";
                    parsedData = fileIniData.ReadFile("UserID.sys");
                    TryAgain = false;
                }
                catch (Exception)
                {
                    TryAgain = true;
                }
            }

            if (TryAgain)
            {
                try
                {
                    fileIniData.Parser.Configuration.CommentString = ";";
                    parsedData = fileIniData.ReadFile("UserID.sys");
                    TryAgain = false;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return;
                }
            }

            // Both values come from the [Database] section and must equal the RoutingInfo columns
            // exactly for a row to be selected.
            string DBName = parsedData["Database"]["DatabaseName"];
            // Square brackets are stripped so a bracket-quoted name such as "[MyDb]" matches the
            // plain MeldevioDBName stored in RoutingInfo.
            DBName = DBName.Replace("[", "").Replace("]", "");
            string DBServer = parsedData["Database"]["ServerName"];

            List<RoutingInfo> Routings = new List<RoutingInfo>();
            try
            {

                // A missing app setting becomes an empty string rather than null, so the
                // connection string can always be concatenated.
                string MainServer = ConfigurationManager.AppSettings["MeldevioDirectServer"] ?? "";
                string MainDatabase = ConfigurationManager.AppSettings["MeldevioDirectDatabase"] ?? "";
                string MainUser = ConfigurationManager.AppSettings["MeldevioDirectUser"] ?? "";
                string MainPW = ConfigurationManager.AppSettings["MeldevioDirectPW"] ?? "";

                string myDB_ConnectionString = "server='" + MainServer + "'; Database='" + MainDatabase + "'; uid='" + MainUser + "'; pwd='" + MainPW + "'; Connect Timeout=30";
                conn = new SqlConnection(myDB_ConnectionString);

                // A newly created SqlConnection is in the Closed state, so this branch always
                // opens it.
                if ((conn.State) == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }
                // The names are passed as parameters, not pasted into the SQL text; a missing
                // ServerName is sent as an empty string, so only rows with an empty DBServer then
                // match.
                SqlCommand cmdHotels =
                        new SqlCommand("select * from RoutingInfo where MeldevioDBName = @MeldevioDBName and DBServer = @DBServer", conn);
                cmdHotels.Parameters.AddWithValue("@MeldevioDBName", DBName);
                cmdHotels.Parameters.AddWithValue("@DBServer", DBServer ?? "");

                sqlReader = cmdHotels.ExecuteReader();
                while (sqlReader.Read())
                {
                    RoutingInfo ri = new RoutingInfo();

                    // ToString on a database NULL gives an empty string, so the text fields are
                    // never null.
                    ri.BrandCode = sqlReader["BrandCode"].ToString();
                    // The as casts yield null when the column is NULL or holds another type, and
                    // ?? turns that into 0. For example, a smallint stored in HotelIsActive would
                    // read as 0, since a boxed Int16 is not an int?.
                    ri.BWOtaPing = (sqlReader["BWOtaPing"] as Int16?) ?? 0;
                    ri.BWRewardPing = (sqlReader["BWRewardPing"] as Int16?) ?? 0;
                    ri.ChainCode = sqlReader["ChainCode"].ToString();
                    ri.DBPwd = sqlReader["DBPwd"].ToString();
                    ri.DBServer = sqlReader["DBServer"].ToString();
                    ri.DBUser = sqlReader["DBUser"].ToString();
                    ri.HotelCode = sqlReader["HotelCode"].ToString();
                    ri.HotelCodeAlt = sqlReader["HotelCodeAlt"].ToString();
                    ri.HotelIsActive = (sqlReader["HotelIsActive"] as int?) ?? 0;
                    ri.HotelName = sqlReader["HotelName"].ToString();
                    ri.NumberOfRunningThreads = (sqlReader["NumberOfRunningThreads"] as int?) ?? 0;
                    ri.MeldevioDBName = sqlReader["MeldevioDBName"].ToString();
                    ri.MeldevioIPAddress = sqlReader["MeldevioIPAddress"].ToString();
                    ri.MeldevioOTA_DLL = sqlReader["MeldevioOTA_DLL"].ToString();
                    ri.MeldevioTransportType = sqlReader["MeldevioTransportType"].ToString();
                    ri.MeldevioWCFAction = sqlReader["MeldevioWCFAction"].ToString();
                    ri.MeldevioWCFSecurityMode = sqlReader["MeldevioWCFSecurityMode"].ToString();
                    ri.MeldevioWCFTransportClientCredentialType = sqlReader["MeldevioWCFTransportClientCredentialType"].ToString();
                    ri.Resent = (sqlReader["Resent"] as int?) ?? 0;
                    ri.RoutingInfoID = (sqlReader["RoutingInfoID"] as int?) ?? 0;

                    Routings.Add(ri);
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
                return;
            }

            // ***************************************************

            if ((Routings != null) && (Routings.Count > 0))
            {
                // Hotels are handled one at a time in table order. A service fault or unreachable
                // address is printed with the hotel's code, and the hotels after it are still processed.
                foreach (RoutingInfo ri in Routings)
                {
                    try
                    {
                        // ***************************************************
                        // Block all hotels
                        // ***************************************************
                        if (args[0].ToLower() == "block")
                        {
                            // Overwritten on every call that returns, so earlier hotels' replies
                            // are discarded.
                            result = BlockHotel(ri);
                        }
                        // ***************************************************


                        // ***************************************************
                        // Unblock all hotels
                        // ***************************************************
                        else if (args[0].ToLower() == "unblock")
                        {
                            result = UnBlockHotel(ri);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This also catches the exception the EndpointAddress constructor throws
                        // for an empty or malformed MeldevioIPAddress, so such a row is reported
                        // with its hotel code.
                        Console.WriteLine(ri.HotelCode + ": " + ex.Message);
                    }
                }
            }

            // Printed once after the loop; replies from hotels other than the last one that
            // returned are not shown.
            Console.WriteLine(result);
        }

        /// <summary>
        /// Shown for a missing or unknown command; Main then returns before reading the INI file or
        /// the database.
        /// </summary>
        public static void HelpText()
        {
            Console.WriteLine("Parameter :");
            Console.WriteLine("Block     : Is Blocking not started request and unloads the MeldevioOTA.dll");
            Console.WriteLine("UnBlock   : Is removing the request block and starts normal running for the hotel.");
        }

        /// <summary>
        /// Sends a block request with reason "WebUpdate" to the hotel's service over plain HTTP
        /// with no security, at the address stored in MeldevioIPAddress. Returns the service's reply
        /// text.
        /// </summary>
        public static string BlockHotel(RoutingInfo ri)
        {
            // A new binding and client are made for each hotel, so a faulted channel from one
            // hotel is never reused for the next.
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
            basicHttpBinding.Security.Mode = BasicHttpSecurityMode.None;
            EndpointAddress remoteAddress = new EndpointAddress(ri.MeldevioIPAddress);
            MeldevioDirectClient client = new MeldevioDirectClient(basicHttpBinding, remoteAddress);
            // Abort in finally runs after both success and failure. Unlike Close, it does not
            // throw on a faulted channel, so an exception from OTA_BlockHotel reaches Main's
            // per-hotel catch unchanged.
            try { return client.OTA_BlockHotel(ri.HotelCode, "087101098", "WebUpdate"); }
            finally { client.Abort(); }
        }
        /// <summary>
        /// Same binding, address and client handling as BlockHotel, but calls
        /// OTA_RemoveBlockOnHotel with the same second argument BlockHotel passes and no reason.
        /// Returns the service's reply text, and exceptions propagate to Main's per-hotel catch.
        /// </summary>
        public static string UnBlockHotel(RoutingInfo ri)
        {
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
            basicHttpBinding.Security.Mode = BasicHttpSecurityMode.None;
            EndpointAddress remoteAddress = new EndpointAddress(ri.MeldevioIPAddress);
            MeldevioDirectClient client = new MeldevioDirectClient(basicHttpBinding, remoteAddress);
            try { return client.OTA_RemoveBlockOnHotel(ri.HotelCode, "087101098"); }
            finally { client.Abort(); }
        }
    }

    /// <summary>
    /// One row of the central RoutingInfo table. Only MeldevioIPAddress and HotelCode are used when
    /// blocking or unblocking; the other fields are filled in but not read here.
    /// </summary>
    public class RoutingInfo
    {
        public Int32 RoutingInfoID { get; set; }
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
        /// <summary>
        /// Declared nullable, but Main always stores a value here, mapping NULL to 0; the same
        /// holds for BWRewardPing.
        /// </summary>
        public Int16? BWOtaPing { get; set; }
        public Int16? BWRewardPing { get; set; }
        public string MeldevioOTA_DLL { get; set; }
        /// <summary>
        /// Read with as int?, so a NULL column, or one holding another numeric type, becomes 0.
        /// </summary>
        public Int32 NumberOfRunningThreads { get; set; }
        public Int32 HotelIsActive { get; set; }
        public int Resent { get; set; }
    }
}
