/*
 * Shows, one after another, what a set of shared libraries return against a hotel's databases. It
 * first uses the configured hotel code to query the central routing database. It then points a
 * second context at another catalogue and login. Next it reads look-ups and MIS budget rows from
 * the hotel database, and adds rows that it then deletes. Last it builds a web request by hand,
 * fills its session and reads the values back through SessionHelper. The routing ID found in the
 * first block is carried down to become the session's dbID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using CommonLibrary.Database;
using CommonLibrary.Database.FX;
using CommonLibrary.Database.Logic;
using DataHelper;
using Meldevio.TypeLibrary;
using MeldevioDirect_DB;
using OnlineSettings;
using ShoppingBasket;

namespace LibrariesExample
{
    /// <summary>
    /// Calls the library members no program here calls, against the SQL Server stand-in: 008's RoutingInfo
    /// helpers, 002's DBHelper, AppHelper and SessionHelper, and 007's look-ups, MIS budget reads and deletes.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The hotel code drives the routing look-ups below, so every result in the first block
            // belongs to this one hotel.
            string hotelCode = AppHelper.AppSettings.HotelCode;
            Console.WriteLine("AppHelper.AppSettings.HotelCode = " + hotelCode);

            // 008: the RoutingInfo helpers over the central database
            int routingInfoID;
            // Each database block has its own using, so its context is disposed at the end of the
            // block.
            using (MeldevioDirectDB db = new MeldevioDirectDB())
            {
                Console.WriteLine("DoHotelExists(" + hotelCode + ") = " + RoutingInfo.DoHotelExists(db, hotelCode)
                    + ", DoHotelExists(NOHOTEL) = " + RoutingInfo.DoHotelExists(db, "NOHOTEL"));
                // The found route's RoutingInfoID is kept outside the block so the session part at
                // the end can store it as dbID.
                RoutingInfo route = RoutingInfo.GetHotelRouteInfoByHotelCode(db, hotelCode);
                routingInfoID = route.RoutingInfoID;
                Console.WriteLine("GetHotelRouteInfoByHotelCode: #" + route.RoutingInfoID + " " + route.HotelName + " at " + route.MeldevioIPAddress);
                Console.WriteLine("GetMeldevioOtaDLL = " + RoutingInfo.GetMeldevioOtaDLL(db, hotelCode));
                // The two ping queries are instance methods of the found route, so they need the
                // route and the open context.
                Console.WriteLine("OTA ping due: " + string.Join(", ", route.GetBWOtaPingHotelsWhichNeedAping(db).Select(r => r.HotelCode)));
                Console.WriteLine("Reward ping due: " + string.Join(", ", route.GetBWRewardPingHotelsWhichNeedAping(db).Select(r => r.HotelCode)));
            }

            // 002: repoint a context at another catalogue and login (SQL login: integrated security is off)
            using (MeldevioDirectDB db = new MeldevioDirectDB())
            {
                // Named arguments are matched to the method's parameters, including
                // integratedSecuity as it is spelled there.
                db.ChangeDatabase(initialCatalog: "MeldevioDirect", dataSource: "127.0.0.1,1433", userId: "ota", password: "ota", integratedSecuity: false);
                // The connection string is read back after the change to show the data source,
                // catalogue and user now in effect. The Count after it then runs against the new
                // database.
                SqlConnectionStringBuilder changed = new SqlConnectionStringBuilder(db.Database.Connection.ConnectionString);
                Console.WriteLine("ChangeDatabase: " + changed.DataSource + "/" + changed.InitialCatalog + " as " + changed.UserID
                    + ", hotels there: " + db.RoutingInfo.Count());
            }

            // 007: look-ups, MIS budget reads and the deletes over the hotel database
            using (SqlConnection conn = new SqlConnection(AppHelper.AppSettings.HotelDatabase))
            {
                // Each dictionary is printed as its keys, each followed by one field of its value,
                // in the order the dictionary enumerates them.
                Print("Campaign codes", CampaignCodeFX.GetCampaignCodeToDictinary(conn).Select(c => c.Key + " " + c.Value.Text));
                Print("Conference room types", ConferenceRoomTypeFX.GetConferenceRoomTypeToDictinary(conn).Select(c => c.Key + " " + c.Value.Text));
                Print("Conference room types as type", ConferenceRoomTypeFX.GetConferenceRoomTypeToDictinaryAsType(conn).Select(c => c.Key + " " + c.Value));
                Print("Staff", PersonelFX.GetPersonelToDictinary(conn).Select(p => p.Key + " " + p.Value.UserIDCode));
                Print("Points of sale", PointOfSalesFX.GetPointOfSalesToDictinary(conn).Select(p => p.Key.ToString()));
                Print("Products", ProductsFX.GetProductsToDictinary(conn).Select(p => p.Key + " " + p.Value.ProductName));
                Print("Project codes", ProjectCodeFX.GetProjectCodeToDictinary(conn).Select(p => p.Key + " " + p.Value.Name));
                Print("Room types", RoomTypeFX.GetRoomTypeToDictinary(conn).Select(r => r.Key + " " + r.Value.Text));
                Print("Room types by sort number", RoomTypeFX.GetRoomTypeToDictinaryBySortNumber(conn).Select(r => r.Key + " " + r.Value.Type));
                Print("Room types as type", RoomTypeFX.GetRoomTypeToDictinaryAsType(conn).Select(r => r.Key + " " + r.Value));
                Print("Segments", SegmentsFX.GetSegmentsToDictinary(conn).Select(s => s.Key.ToString()));

                // ToList runs the read once, so the grouping below works on rows already in
                // memory.
                List<AnalyticMISBudget> budgets = AnalyticMISBudgetFX.GetAnalyticMISBudgetTable(conn).ToList();
                Print("MIS budget rows by template", budgets.GroupBy(b => b.TemplateNumber).Select(g => g.Key + ": " + g.Count()));

                // The deletes act on rows the example adds first, so every run prints the same.
                DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
                // Three rows of type 9 are queued, for months 1 to 3 with amounts 1000, 2000 and
                // 3000. Nothing reaches the database until SubmitChanges.
                for (short month = 1; month <= 3; month++)
                    DB.AnalyticBudgets.InsertOnSubmit(new AnalyticBudget { TurnoverGroupNumber = 1, Type = 9, Year = 2024, Month = month, Amount = 1000m * month });
                Template template = new Template { TemplateGroup = (short)TemplateTL.TemplateGroup.tgAnalyticMISBudget, Name = "Example budget template", UserCreated = 2, TemplateType = 1 };
                // The two empty budget rows are attached through the template's association, so
                // LINQ to SQL inserts them along with the template.
                template.AnalyticMISBudgets.Add(new AnalyticMISBudget());
                template.AnalyticMISBudgets.Add(new AnalyticMISBudget());
                DB.Templates.InsertOnSubmit(template);
                // A single SubmitChanges writes the queued budget rows, the template and its
                // attached rows together.
                DB.SubmitChanges();

                // The count goes through the DataContext, while the delete goes through the plain
                // connection. On a database with no earlier type 9 rows, this prints 3 and then 0.
                Console.Write("AnalyticBudget type 9 rows: " + DB.AnalyticBudgets.Count(a => a.Type == 9));
                AnalyticBudgetMX.DeleteAnalyticBudgetDataByType(conn, 9);
                Console.WriteLine(", after DeleteAnalyticBudgetDataByType: " + DB.AnalyticBudgets.Count(a => a.Type == 9));

                // The number is read after SubmitChanges, so it is the value the stored template
                // row has.
                int number = template.TemplateNumber;
                Console.Write("Template " + number + " MIS budget rows: " + AnalyticMISBudgetFX.GetAnalyticMISBudgetByTemplateNumber(conn, number).Count());
                TemplateMX.DeleteTemplateByTemplateNumber(conn, number);
                // The MIS budget rows are counted again after the template delete, and
                // TemplateExists is compared with null to show whether the template row is left.
                Console.WriteLine(", after DeleteTemplateByTemplateNumber: " + AnalyticMISBudgetFX.GetAnalyticMISBudgetByTemplateNumber(conn, number).Count()
                    + ", template left: " + (TemplateFX.TemplateExists(conn, number) != null));
                // This second delete is for a template number that is already gone. The line after
                // it prints fixed text, not a result from the call.
                TemplateMX.DeleteTemplateByTemplateNumber(conn, number);
                Console.WriteLine("DeleteTemplateByTemplateNumber again (no such template): nothing to delete");
            }

            // 002: the session reads inside a web request whose session holds a hotel and a basket. Last, since
            // under Mono a current HttpContext sends configuration reads to the web configuration.
            Hotel hotel = new Hotel();
            Basket basket = new Basket();
            // The request has an empty file name and query string, and the response writes to a
            // throwaway StringWriter.
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            // The session has id "example", a 20-minute timeout, cookies, in-process storage, and
            // is marked new and not read-only.
            HttpSessionStateContainer session = new HttpSessionStateContainer("example", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            // SessionHelper's methods are static and take no context, so HttpContext.Current must
            // be set before they are called.
            HttpContext.Current = context;
            // GetHotel and GetBasket are checked with ==, a reference comparison, against these
            // exact objects.
            context.Session["hotel"] = hotel;
            context.Session["basket"] = basket;
            context.Session["dbID"] = routingInfoID;
            // Both values are stored as strings, so the typed SessionHelper reads have to convert
            // them.
            context.Session["arrival"] = "2024-03-05 14:00";
            context.Session["nights"] = "3";
            // The key "note" is never stored, so GetVariable is shown on a key the session does
            // not have.
            Console.WriteLine("SessionHelper: hotel from session " + (SessionHelper.GetHotel() == hotel)
                + ", basket from session " + (SessionHelper.GetBasket() == basket)
                + ", hotel id " + SessionHelper.GetHotelIDAsString() + " / " + SessionHelper.GetHotelIDAsInt32()
                + ", arrival " + SessionHelper.GetVariableAsInternationalISODate("arrival")
                + ", nights " + SessionHelper.GetVariableAsInteger("nights") + ", note '" + SessionHelper.GetVariable("note") + "'");
        }

        /// <summary>
        /// The title and items are joined with ", ". An empty sequence prints only the title and a
        /// colon.
        /// </summary>
        static void Print(string title, IEnumerable<string> items)
        {
            Console.WriteLine(title + ": " + string.Join(", ", items));
        }
    }
}
