using System;
using System.Linq;
using System.Web;
using OnlineSettings;
using ShoppingBasket;

namespace DataHelper
{
    /// <summary>
    /// This class contains some helper methods that allow sub websites to access information from the ASP.NET
    /// website and also provide the ability to abstract the details away from the pages themselves.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// This method returns the hotel as defined by the user in the ASP.NET web site, 
        /// rather than having to keep re-loading it in each sub website.
        /// </summary>
        /// <returns></returns>
        public static Hotel GetHotel()
        {
            // This requires a current HTTP context with session state, whereas the ID getters
            // below also accept no context.
            if (HttpContext.Current.Session["hotel"] != null)
            {
                return (Hotel)HttpContext.Current.Session["hotel"];
            }

            // A missing hotel yields a new Hotel that is not stored, so changes to it do not
            // persist between calls.
            return new Hotel();
        }

        public static String GetHotelIDAsString()
        {
            if (HttpContext.Current != null && HttpContext.Current.Session["dbID"] != null)
            {
                return HttpContext.Current.Session["dbID"].ToString();
            }

            // An empty string means there is no request or no stored ID.
            return "";
        }

        public static Int32 GetHotelIDAsInt32()
        {
            // -1 covers no request, no stored ID, or a value that does not parse as Int32.
            int id = -1;
            if (HttpContext.Current != null && HttpContext.Current.Session["dbID"] != null)
            {
                try
                {
                    id = Int32.Parse(HttpContext.Current.Session["dbID"].ToString());
                }
                catch
                {
                    id = -1;
                }
            }

            return id;
        }

        /// <summary>
        /// This method returns the basket as defined by the user in the ASP.NET web site, 
        /// rather than having to keep re-loading it in each sub website.
        /// </summary>
        /// <returns></returns>
        public static Basket GetBasket()
        {
            if (HttpContext.Current.Session["basket"] != null)
            {
                return (Basket)HttpContext.Current.Session["basket"];
            }

            // As with the hotel, this fresh Basket is not saved to the session.
            return new Basket();
        }

        /// <summary>
        /// This method returns whatever object is referenced in the SessionState with the supplied variableName
        /// </summary>
        /// <param name="variableName">The variable name of the object in the session state</param>
        /// <returns></returns>
        public static object GetVariable(String variableName)
        {
            if (HttpContext.Current.Session[variableName] != null)
            {
                return HttpContext.Current.Session[variableName];
            }

            // A missing entry returns an empty string, not null, so ToString is always callable,
            // but a missing entry cannot be told from a stored empty string.
            return string.Empty;
        }

        public static int GetVariableAsInteger(String variableName)
        {
            int variableValue = 0;
            if (HttpContext.Current.Session[variableName] != null)
            {
                try
                {
                    variableValue = int.Parse(HttpContext.Current.Session[variableName].ToString());
                }
                catch
                {
                    // 0 covers both missing and unparsable values, so a stored 0 looks the same.
                    variableValue = 0;
                }
            }

            return variableValue;
        }

        public static String GetVariableAsInternationalISODate(String variableName)
        {
            String variableValue = String.Empty;
            if (HttpContext.Current.Session[variableName] != null)
            {
                try
                {
                    // The value is parsed with the current culture and reformatted as
                    // year-month-day with dashes. The time of day is dropped.
                    variableValue = DateTime.Parse(SessionHelper.GetVariable(variableName).ToString()).ToString("yyyy-MM-dd");
                }
                catch
                {
                    variableValue = String.Empty;
                }
            }

            return variableValue;
        }
    }
}
