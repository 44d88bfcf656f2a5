/*
 * Reads and writes rows of the Templates table. Each public method uses its own data context
 * created on the connection, with the read-uncommitted command issued first. The read methods
 * return all templates, those of one group, a dictionary keyed by TemplateNumber, or one template
 * by number. The write methods delete by Name or insert or update by TemplateNumber, each
 * committing with one SubmitChanges on that same context.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class TemplateFX
    {
        /// <summary>
        /// Shares the caller's context so filters and later deletes or updates apply to entities
        /// tracked by that context.
        /// </summary>
        private static IQueryable<Template> DoGetTemplateTable(DataClassesMeldevioDataContext DB)
        {
            var templateTable = from re in DB.Templates
                               select re;
            return templateTable;
        }

        public static IQueryable<Template> GetTemplateTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var templateTable = from re in DB.Templates
                               select re;
            return templateTable;
        }
        public static IQueryable<Template> GetTemplatesByTemplateGroup(IDbConnection conn, Meldevio.TypeLibrary.TemplateTL.TemplateGroup templateGroup)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var templateTable = DoGetTemplateTable(DB);

            // The enum is cast to short to match the TemplateGroup column, and the comparison runs
            // in SQL.
            var TableResult = from re in templateTable
                              where re.TemplateGroup == (short)templateGroup
                              orderby re.TemplateNumber
                              select re;

            return TableResult;
        
        }
        public static Dictionary<int, Template> GetTemplatesToDictinary(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            IQueryable<Template> templateTable = DoGetTemplateTable(DB);

            var templates = from te in templateTable
                            orderby te.TemplateNumber
                            select te;

            // Throws ArgumentException if two templates share a TemplateNumber. No rows gives an
            // empty dictionary.
            return templates.ToDictionary(te => te.TemplateNumber);
        }

        public static void DeleteTemplateByName(IDbConnection conn, string name)
        {
            DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var namedTemplates = from te in DB.Templates
                                 where te.Name == name
                                 select te;

            // Enumerating runs the query. Every template with that exact Name is queued, and if
            // none match, SubmitChanges has nothing to send.
            foreach (var template in namedTemplates)
                DB.Templates.DeleteOnSubmit(template);

            DB.SubmitChanges();
        }

        /// <summary>
        /// Returns the matching Template or null, not a bool. If several rows share the number,
        /// FirstOrDefault returns one of them.
        /// </summary>
        public static Template TemplateExists(IDbConnection conn, int templateNumber)
        {
            DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var templateTable = DoGetTemplateTable(DB);

            var r = (from te in templateTable
                     where te.TemplateNumber == templateNumber
                     select te).FirstOrDefault();

            return r;

        }

        public static void SaveTemplate(IDbConnection conn, Template template)
        {
            DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var templateTable = DoGetTemplateTable(DB);

            var r = (from te in templateTable
                     where te.TemplateNumber == template.TemplateNumber
                     select te).FirstOrDefault();
            // If TemplateNumber 7 is absent, the passed object is attached and inserted with all
            // its fields. If it is present, only Name and Blob are copied onto the stored row, and
            // other fields of the argument are ignored.
            if (r == null)
                DB.Templates.InsertOnSubmit(template);
            else
            {
                r.Name = template.Name;
                r.Blob = template.Blob;
            }

            DB.SubmitChanges();

        }
    }
}
