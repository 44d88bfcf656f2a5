/*
 * Converts template blobs between LINQ to SQL Binary and MemoryStream. It also deletes a template
 * together with every AnalyticMISBudgets row carrying its number.
 */
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.IO;
namespace CommonLibrary.Database.Logic
{
    public class TemplateMX
    {
        public static MemoryStream BlobToStream(System.Data.Linq.Binary BlobArray)
        {
            MemoryStream MS = new MemoryStream();
            MS.Write(BlobArray.ToArray(), 0, BlobArray.Length);
            // The stream is rewound so callers read the blob from its first byte.
            MS.Position = 0;

            return MS;
        }
        public static System.Data.Linq.Binary StreamToBlob(MemoryStream stream)
        {
            byte[] buffer = new byte[stream.Length];
            // Rewinds first so the whole stream is copied regardless of where the caller left it.
            // The buffer is sized from Length.
            stream.Position = 0;
            stream.Read(buffer, 0, buffer.Length);

            Binary blob = (Binary)buffer;

            return blob;
        }

        public static void DeleteTemplateByTemplateNumber(IDbConnection conn, int templateNumber)
        {
            DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            // Budget rows and the template are queued on one context, so the single SubmitChanges
            // below sends them together.
            var analyticMISBudgets = from a in DB.AnalyticMISBudgets
                                     where a.TemplateNumber == templateNumber
                                     select a;

            foreach (var a in analyticMISBudgets)
                DB.AnalyticMISBudgets.DeleteOnSubmit(a);

            // SingleOrDefault throws if two templates share this number. If none matches, only the
            // budget rows are deleted.
            var template = (from te in DB.Templates
                             where te.TemplateNumber == templateNumber
                             select te).SingleOrDefault();

            if (template != null)
                DB.Templates.DeleteOnSubmit(template);

            DB.SubmitChanges();
        }
    }
}
