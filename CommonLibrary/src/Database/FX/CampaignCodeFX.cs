/*
 * Reads the campaign code table and returns it keyed by PK_CampaignCode. GetCampaignCodeTable
 * opens a data context on the caller's connection, sets the session to read uncommitted and hands
 * back an unexecuted query. GetCampaignCodeToDictinary orders that query and runs it while
 * building the dictionary.
 */
using CommonLibrary.Database.Logic;

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class CampaignCodeFX
    {
        public static IQueryable<CampaignCode> GetCampaignCodeTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            // Under read uncommitted, the later read can see changes that other transactions have
            // not yet committed, instead of waiting on their locks.
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var campaignCodeTable = from re in DB.CampaignCodes
                               select re;
            return campaignCodeTable;
        }
        public static Dictionary<short, CampaignCode> GetCampaignCodeToDictinary(IDbConnection conn)
        {
            IQueryable<CampaignCode> campaignCodeResults = GetCampaignCodeTable(conn);

            var campaignCodeTable = from re in campaignCodeResults
                                    orderby re.PK_CampaignCode
                                    select re;

            // ToDictionary throws if two rows share a PK_CampaignCode. The orderby does not affect
            // lookups in the dictionary.
            return campaignCodeTable.ToDictionary(se => se.PK_CampaignCode);
        }
    }
}
