/*
 * Resolves HotelSetup settings by search key and keeps every resolved entry in a process-wide
 * static list. GetItem looks in that list first, then in the stored HotelSetup rows, then in the
 * default values; it caches a new copy on each hit and throws a logged, wrapped exception when
 * nothing matches. The string, bool and int readers build on GetItem but swallow its failures.
 * SaveItem inserts or updates a row in the database without touching the cache. PopulateCombobox
 * lists only keys already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary.Database;
using Meldevio.Utilities;

namespace Meldevio.Economy.ExportDLL
{
    public static class HotelSetupClass
    {
        /// <summary>
        /// Shared cache for all callers; entries are only added, never refreshed or removed.
        /// </summary>
        private static List<HOTELSETUP> mDataList = new List<HOTELSETUP>();
        public static HOTELSETUP GetItem(string SearchKey)
        {
            // Prefix of every wrapped error message, for example "HotelSetup setting 'abc' could
            // not be resolved.".
            string ErrMsg = string.Format("HotelSetup setting '{0}' could not be resolved.", SearchKey);
            
            // An empty key throws before the try block, so it is neither logged nor prefixed.
            if (SearchKey == "")
            {
                throw new Exception("");
            }
            SearchKey.ToLower();
            try
            {
                // ACHTUNG: Cached hotelsetupvalues are typically not updated..
                HOTELSETUP item = Enumerable.FirstOrDefault(Enumerable.Where(mDataList, te => te.SEARCHKEY == SearchKey));
                // A cached entry whose KeyValue is null is treated as a miss and looked up again.
                if (item != null && item.KeyValue != null)
                {
                    return item;
                }
                // Stored settings take priority over defaults.
                var setupRows = from te in DataClasses.GetAllHotelSetupData() where te.SEARCHKEY == SearchKey select te;
                HOTELSETUP setupRow = setupRows.FirstOrDefault();
                if (setupRow != null)
                {
                    HOTELSETUP cachedItem = new HOTELSETUP()
                    {
                        SEARCHKEY = SearchKey,
                        KeyValue = setupRow.KeyValue
                    };
                    // Caches a copy holding only the key and the value, not the source row.
                    mDataList.Add(cachedItem);
                    return cachedItem;
                }

                var defaultRows = from te in DataClasses.GetAllHotelSetup_DefaultValuesData() where te.SearchKey == SearchKey select te;
                HotelSetup_DefaultValue hsd = defaultRows.FirstOrDefault();
                if (hsd != null )
                {
                    HOTELSETUP cachedItem = new HOTELSETUP()
                    {
                        SEARCHKEY = SearchKey,
                        KeyValue = hsd.DefaultValue,
                    };
                    mDataList.Add(cachedItem);
                    return cachedItem;
                }
                // Throws with an empty message; the catch below turns it into ErrMsg plus a
                // trailing space.
                throw new Exception("");
                
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including the lookups, is logged and rethrown with
                // the key in the message.
                string msg = string.Format("{0} {1}", ErrMsg, ex.Message);
                LogClass.Write(msg, false);
                throw new Exception(msg);
            }
        }

        public static string GetKeyValueAsString(string SearchKey)
        {
            HOTELSETUP item = null;
            try
            {
                // Any resolution failure is swallowed, so callers get null instead of an
                // exception.
                item = GetItem(SearchKey);
            }
            catch
            {
            }
            if (item != null)
                return item .KeyValue ;

            return null;
        }
        public static bool GetKeyValueAsBool(string SearchKey)
        {
            // Null converts to 0 and therefore false, "1" or "2" gives true, and non-numeric text
            // throws FormatException.
            return Convert.ToBoolean(Convert.ToInt16(GetKeyValueAsString(SearchKey)));
        }
        public static int GetKeyValueAsInt(string SearchKey)
        {
            // A null value converts to 0.
            return Convert.ToInt32(GetKeyValueAsString(SearchKey));
        }

        public static void SaveItem(HOTELSETUP item)
        {
            // Save item to database.
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                // Reads the existing row without waiting on other transactions' locks.
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                // get existing HOTELSETUP
                HOTELSETUP AHotelSetup = (from te in dc.HOTELSETUPs
                                          where te.SEARCHKEY == item.SEARCHKEY
                                          select te).SingleOrDefault();
                // Upsert: a new key inserts the passed object, an existing key only updates its
                // KeyValue.
                if (AHotelSetup == null)
                {
                    dc.HOTELSETUPs.InsertOnSubmit(item);
                }
                else
                {
                    AHotelSetup.KeyValue = item.KeyValue;
                }
                // The static cache is not updated, so GetItem keeps returning the old value for
                // keys it has already resolved.
                dc.SubmitChanges();
                
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error saving Hotelsetup setting: '{0}'.\n{1}",item .SEARCHKEY,ex.Message ));
            } 
            finally
            {
                // Runs on success and on failure, so the context is always released.
                dc.Dispose();
            }
        }
        
        /// <summary>
        /// Shows only keys resolved earlier in this process, not every stored setting.
        /// </summary>
        public static void PopulateCombobox(ComboBox cb)
        {
            cb.Items.Clear();
            foreach (HOTELSETUP item in mDataList)
            {
                cb.Items.Add(item.SEARCHKEY);
            }
        }
    }
}
