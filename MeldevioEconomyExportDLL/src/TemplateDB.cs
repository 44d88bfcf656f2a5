/*
 * Stores and loads economy-export templates and their user-interface layouts. System templates
 * come from embedded resources listed by EmbeddedTemplatesClass. User templates and all stored
 * user interfaces are rows in the Templates table, limited to the economy-export group and told
 * apart by TemplateType and UserCreated. Reads go through GetAllTemplatesDataFromDB, which returns
 * an unexecuted query so callers can add filters before it runs, while each method that writes
 * Templates rows opens its own data context, submits, and disposes it in finally. Before system
 * templates are loaded, ChangeSystemTemplateNameIfDepricated moves the setup entries and the
 * matching stored user-interface rows from deprecated names to current display names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLibrary.Database;
using System.Linq;
using System.IO;
using System.Data.Linq;
using System.Reflection;
using Meldevio.Utilities;
using Meldevio.TypeLibrary;

namespace Meldevio.Economy.ExportDLL
{
    public static class TemplateDB
    {
        /// <summary>
        /// Every Templates query and insert here is restricted to this group, so rows of other
        /// template groups sharing the table are not read, changed or deleted by these methods.
        /// </summary>
        private const short ExportTemplateGroup = (short)TemplateTL.TemplateGroup.tgEconomyExport;

        /// <summary>
        /// Stored as a short in the TemplateType column: Template rows hold the export definition,
        /// and UserInterface rows hold the saved layout for the template of the same name.
        /// </summary>
        public enum TemplateType
        {
            None = 0,
            Template = 1,
            UserInterface = 2
        }

        /// <summary>
        /// Stored in the UserCreated column: System marks templates shipped as embedded resources
        /// and their layout rows, and User marks templates saved by users. None is what
        /// TranslateUserCreatedValue returns for unrecognised text.
        /// </summary>
        public enum UserCreated
        {
            None = 0,
            System = 1,
            User = 2
        }

        /// <summary>
        /// Returns a lazy query sorted by name, so the database is normally hit only when the
        /// caller enumerates or calls FirstOrDefault; that is why each caller also wraps its own
        /// call in a try block. The isolation command, by contrast, executes immediately on
        /// creation.
        /// </summary>
        private static IQueryable<Template> GetAllTemplatesDataFromDB()
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

                return dc.Templates.OrderBy(te => te.Name).Where(te => te.TemplateGroup == ExportTemplateGroup);
            }
            catch(Exception e)
            {
                throw new Exception(string.Format("Error loading templates!\n{0}", e.Message));
            }
        }

        /// <summary>
        /// Checks the two configured export names (setup keys ExportTemplateName1 and
        /// ExportTemplateName2) against every embedded entry, ignoring case. When one still holds a
        /// deprecated name, its stored layout row is renamed, the setup value becomes the display
        /// name, TextValue is set to "1", and the item is saved. Example: KeyValue "Old",
        /// DepricatedName "old" and DisplayName "New" turn both the layout row and the setup value
        /// into "New"; an entry already equal to the display name is left alone.
        /// </summary>
        public static void ChangeSystemTemplateNameIfDepricated()
        {
            HOTELSETUP hs1 = null;
            HOTELSETUP hs2 = null;

            // A failing lookup leaves that entry null, which skips its migration below instead of
            // aborting the whole method.
            try
            {
                hs1 = HotelSetupClass.GetItem("ExportTemplateName1");
                hs2 = HotelSetupClass.GetItem("ExportTemplateName2");
            }
            catch { }

            foreach (EmbeddedTemplatesClass.ResourceEmbClass etr in EmbeddedTemplatesClass.EmbeddedTemplateList)
            {
                if (hs1 != null && etr.DepricatedName.ToLower() == hs1.KeyValue.ToLower() && etr.DisplayName.ToLower() != hs1.KeyValue.ToLower())
                {
                    // This must run before KeyValue is overwritten, because the old name is what
                    // locates the layout row.
                    ChangeSystemUserInterfaceName(hs1.KeyValue, etr.DisplayName);
                    hs1.KeyValue = etr.DisplayName;
                    hs1.TextValue = "1";
                    HotelSetupClass.SaveItem(hs1);
                }

                if (hs2 != null && hs2 != null && etr.DepricatedName.ToLower() == hs2.KeyValue.ToLower() && etr.DisplayName.ToLower() != hs2.KeyValue.ToLower())
                {
                    ChangeSystemUserInterfaceName(hs2.KeyValue, etr.DisplayName);
                    hs2.KeyValue = etr.DisplayName;
                    hs2.TextValue = "1";
                    HotelSetupClass.SaveItem(hs2);
                }
            }
        }

        /// <summary>
        /// Built only from the embedded resource list, in its order, without touching the database;
        /// each entry uses the display name and is marked System.
        /// </summary>
        public static List<TemplateListClass> GetTemplateList_System()
        {
            try
            {
                List<TemplateListClass> lstTlc = new List<TemplateListClass>();

                foreach (EmbeddedTemplatesClass.ResourceEmbClass etr in EmbeddedTemplatesClass.EmbeddedTemplateList)
                {

                    lstTlc.Add(new TemplateListClass() { Name = etr.DisplayName, CreatedBy = UserCreated.System });
                }
                return lstTlc;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error loading system template list!\n{0}", e.Message));
            }
        }

        /// <summary>
        /// Only user-created rows of Template type qualify, so layout rows and system-marked rows
        /// are excluded; results are ordered by name.
        /// </summary>
        public static List<TemplateListClass> GetTemplateList_User()
        {
            try
            {
                IQueryable<Template> iTemplate = GetAllTemplatesDataFromDB().OrderBy(te => te.Name).Where(te => te.TemplateGroup == ExportTemplateGroup && te.TemplateType == (short)TemplateType.Template && te.UserCreated == (short)UserCreated.User);
                return iTemplate.Select(te => new TemplateListClass() { Name = te.Name, CreatedBy = (TemplateDB.UserCreated)te.UserCreated }).ToList();
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error loading user template list!\n{0}", e.Message));
            }
        }

        /// <summary>
        /// System templates come first, in embedded order, followed by user templates sorted by
        /// name; a name present in both lists appears twice.
        /// </summary>
        public static List<TemplateListClass> GetTemplateList_System_User()
        {
            List<TemplateListClass> t = TemplateDB.GetTemplateList_System();
            t.AddRange(TemplateDB.GetTemplateList_User());
            return t;
        }

        /// <summary>
        /// Lists the stored layout rows that belong to system templates;
        /// DeleteOldSystemUserInterfacesInDB compares these names with the embedded list.
        /// </summary>
        public static List<TemplateListClass> GetTemplateList_System_UserInterface_StoredInDB()
        {
            try
            {
                IQueryable<Template> iTemplate = GetAllTemplatesDataFromDB().OrderBy(te => te.Name).Where(te => te.TemplateGroup == ExportTemplateGroup && te.UserCreated == (short)UserCreated.System && te.TemplateType == (short)TemplateType.UserInterface);

                return iTemplate.Select(te => new TemplateListClass() { Name = te.Name, CreatedBy = (TemplateDB.UserCreated)te.UserCreated }).ToList();
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error loading system template list!\n{0}", e.Message));
            }
        }

        /// <summary>
        /// System templates are read from resources embedded in SelroTor.dll in the engine's own folder,
        /// and user templates from the database blob. The returned stream is rewound to position 0.
        /// </summary>
        public static Stream GetTemplateAsStream(TemplateListClass tlc)
        {
            Stream stream = new MemoryStream();

            try 
            {
                // Any CreatedBy other than System, including None, is looked up as a user
                // template.
                if (tlc.CreatedBy == UserCreated.System)
                {
                    // Runs the name migration first so the stored setup and layout names match the
                    // display names used by the embedded list.
                    ChangeSystemTemplateNameIfDepricated();

                    EmbeddedTemplatesClass.ResourceEmbClass etr = EmbeddedTemplatesClass.GetResourceEmbInfo(tlc.Name);

                    // When no embedded entry matches the name, the empty MemoryStream created
                    // above is returned instead of an error.
                    if (etr != null)
                    {
                        stream = EmbeddedTemplatesClass.GetEmbeddedFile(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\SelroTor.dll", etr.XMLFile);
                        if (stream == null)
                        {
                            throw new Exception("Could not find specified embedded system template.\n");
                        }
                        stream.Position = 0;
                    }
                }
                else
                {
                    // The name match ignores case; if several rows match, FirstOrDefault takes the
                    // first in name order.
                    Template template = GetAllTemplatesDataFromDB().Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name.ToLower() == tlc.Name.ToLower() && te.TemplateType == (short)TemplateType.Template && te.UserCreated==(short)UserCreated.User).FirstOrDefault();

                    if (template == null)
                    {
                        throw new Exception("Could not find specified user created template.\n");
                    }

                    stream.Write(template.Blob.ToArray(), 0, template.Blob.Length);
                    stream.Position = 0;
                }

                return stream;
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception whose message adds the template name in front
                // of the inner message.
                throw new Exception(string.Format("Error loading template name: '{0}'.\n{1}", tlc.Name, e.Message));
            }
        }

        /// <summary>
        /// Returns the first Template-type row with this name, matched ignoring case and whoever
        /// created it, or null when there is none; callers get the row itself, not a bool.
        /// </summary>
        public static Template TemplateExists(string templateName)
        {
            try
            {
                return GetAllTemplatesDataFromDB().Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name.ToLower() == templateName.ToLower() && te.TemplateType == (short)TemplateType.Template).FirstOrDefault();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error loading template name: '{0}'.\n{1}", templateName, exc.Message));
            }
        }

        /// <summary>
        /// Upserts a Template-type row: the export definition is serialized to XML stamped with the
        /// current time, then either inserted as a new row or written over the existing row's blob.
        /// </summary>
        public static void SaveTemplateToDB(string name, EconomyExportBase eeb, UserCreated userCreated)
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                // SingleOrDefault throws if more than one Template row in the group has this name,
                // and that surfaces as a save error.
                Template template = dc.Templates.Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name == name && te.TemplateType == (short)TemplateType.Template).SingleOrDefault();

                MemoryStream ms = new MemoryStream();
                // The XML is buffered in memory, then copied from the rewound stream into a byte
                // array sized to the stream length.
                eeb.SaveXMLDocToStream(ms, DateTime.Now);
                byte[] data = new byte[ms.Length];

                ms.Position = 0;
                ms.Read(data, 0, data.Length);

                if (template == null)
                {
                    Template t = new Template { TemplateGroup = ExportTemplateGroup, Name = name, Blob = data, UserCreated = (int)userCreated, TemplateType = (short)TemplateType.Template };
                    dc.Templates.InsertOnSubmit(t);
                }
                else
                {
                    // On update only group, name and blob change and the stored UserCreated is
                    // kept, so the userCreated argument affects new rows only.
                    template.TemplateGroup = ExportTemplateGroup;
                    template.Name = name;
                    template.Blob = data;
                }

                // Nothing reaches the database until this call, which submits the insert or update
                // as one unit.
                dc.SubmitChanges();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error saving template: '{0}'.\n{1}", name, exc.Message));
            }
            finally
            {
                dc.Dispose();
            }
        }

        /// <summary>
        /// Returns null when no row matches; a failing query throws, so it is not taken for a
        /// template without a stored user interface.
        /// </summary>
        public static Template GetUserInterface(TemplateListClass tlc)
        {
            try
            {
                return GetAllTemplatesDataFromDB().Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name == tlc.Name && te.UserCreated == (short)tlc.CreatedBy && te.TemplateType == (short)TemplateType.UserInterface).FirstOrDefault();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error loading user interface: '{0}'.\n{1}", tlc.Name, exc.Message));
            }
        }

        /// <summary>
        /// Upserts the layout row for eeb's template. Unlike SaveTemplateToDB, an update here also
        /// rewrites UserCreated and the type from eeb.TemplateListInfo.
        /// </summary>
        public static void SaveUserInterface(EconomyExportBase eeb)
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                // The lookup ignores CreatedBy, so a system and a user template with the same name
                // resolve to one layout row; SingleOrDefault throws if there are duplicates.
                Template template = dc.Templates.Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name == eeb.TemplateListInfo.Name && te.TemplateType == (short)TemplateType.UserInterface).SingleOrDefault();

                MemoryStream ms = new MemoryStream();
                eeb.UserInterfaceClass.SaveUserInterfaceToStream(ms);
                byte[] data = new byte[ms.Length];

                ms.Position = 0;
                ms.Read(data, 0, data.Length);

                if (template == null)
                {
                    Template t = new Template { TemplateGroup = ExportTemplateGroup, Name = eeb.TemplateListInfo.Name, Blob = data, UserCreated = (int)eeb.TemplateListInfo.CreatedBy, TemplateType = (short)TemplateType.UserInterface };
                    dc.Templates.InsertOnSubmit(t);
                }
                else
                {
                    template.TemplateGroup = ExportTemplateGroup;
                    template.Name = eeb.TemplateListInfo.Name;
                    template.Blob = data;
                    template.UserCreated = (int)eeb.TemplateListInfo.CreatedBy;
                    template.TemplateType = (short)TemplateType.UserInterface;
                }

                dc.SubmitChanges();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error saving template: '{0}'.\n{1}", eeb.TemplateListInfo.Name, exc.Message));
            }
            finally
            {
                dc.Dispose();
            }
        }

        /// <summary>
        /// Renames one stored layout row. It does nothing when no row has fromName and throws if
        /// several do.
        /// </summary>
        public static void ChangeSystemUserInterfaceName(string fromName, string toName)
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
                Template template = dc.Templates.Where(te => te.TemplateGroup == ExportTemplateGroup && te.Name == fromName && te.TemplateType == (short)TemplateType.UserInterface).SingleOrDefault();

                if (template != null)
                {
                    template.Name = toName;
                    dc.SubmitChanges();
                }
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error changing name for userinterface template: '{0}'.\n{1}", fromName, exc.Message));
            }
            finally
            {
                dc.Dispose();
            }
        }

        /// <summary>
        /// Removes every row in the group with this name, both Template and UserInterface types and
        /// whoever created them, in one submit.
        /// </summary>
        public static void DeleteTemplate(string name)
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

                IEnumerable<Template> foundTemplates = dc.Templates.Where(templates => templates.TemplateGroup == ExportTemplateGroup && templates.Name == name);
                foreach (Template template in foundTemplates)
                {
                    dc.Templates.DeleteOnSubmit(template);
                }
                dc.SubmitChanges();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error deleting template: '{0}'.\n{1}", name, exc.Message));    
            }
            finally
            {
                dc.Dispose();
            }
        }

        /// <summary>
        /// Removes all system-created rows in the group, Template and UserInterface types alike,
        /// and keeps user rows.
        /// </summary>
        public static void DeleteSystemTemplates()
        {
            DataClassesMeldevioDataContext dc = new DataClassesMeldevioDataContext(ConnectionInfoClass.ConnectionString);
            try
            {
                dc.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

                IEnumerable<Template> foundTemplates = dc.Templates.Where(templates => templates.TemplateGroup == ExportTemplateGroup && templates.UserCreated == (int)UserCreated.System);
                foreach (Template template in foundTemplates)
                {
                    dc.Templates.DeleteOnSubmit(template);
                }
                dc.SubmitChanges();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error deleting system templates.\n{0}", exc.Message));
            }
            finally
            {
                dc.Dispose();
            }
        }

        public static void DeleteOldSystemUserInterfacesInDB()
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName an = thisExe.GetName();
            System.Diagnostics.FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(thisExe.ManifestModule.FullyQualifiedName);

            HOTELSETUP ver_info = HotelSetupClass.GetItem("EconomyExportDllVersion");

            string old_ver = "1.0.0.0";
            if (ver_info != null)
                old_ver = ver_info.KeyValue;

            if (ver.FileVersion != old_ver || System.Diagnostics.Debugger.IsAttached || old_ver == "1.0.0.0") // fordi vi udvikler :D
            {
                ChangeSystemTemplateNameIfDepricated();
                foreach (TemplateListClass tlc in GetTemplateList_System_UserInterface_StoredInDB())
                {
                    int foundIndex = EmbeddedTemplatesClass.EmbeddedTemplateList.FindIndex(et => et.DisplayName == tlc.Name);
                    // A stored system layout with no embedded counterpart only sounds a console
                    // beep; no row is removed here.
                    if (foundIndex < 0) 
                        System.Console.Beep();
                }
                // The new version is saved only when the setup entry already exists, so without an
                // entry this block runs on every call.
                if (ver_info != null)
                {
                    ver_info.KeyValue = ver.FileVersion;
                    HotelSetupClass.SaveItem(ver_info);
                }
            }
        }

        /// <summary>
        /// Loads the blob as an XML ini document and reads the Protected value under //Properties,
        /// passing false as the default. A null template counts as unprotected, but a blob that
        /// fails to load throws.
        /// </summary>
        public static bool IsTemplateProtected(Template template)
        {
            if(template == null)
                return false;

            try
            {
                XMLIniClass xIni = new XMLIniClass();
                System.IO.MemoryStream ms = new MemoryStream();
                ms.Write(template.Blob.ToArray(), 0, template.Blob.Length);

                ms.Position = 0;
                xIni.Load(ms);
                return xIni.ReadValue("//Properties", "Protected", false);
            }
            catch(Exception exc)
            {
                throw new Exception(string.Format("Unable to determ if template is protected.\n{0}",exc.Message));
            }
        }

        /// <summary>
        /// Maps the text "1" to System and "2" to User. Anything else, including null, empty or
        /// padded text, gives None, so Convert only ever sees "1" or "2".
        /// </summary>
        public static UserCreated TranslateUserCreatedValue(string UserCreated)
        {
            if (UserCreated != "1" && UserCreated != "2")
            {
                return TemplateDB.UserCreated.None;
            }
            else
            {
                return (TemplateDB.UserCreated)Convert.ToInt16(UserCreated);
            }
        }
    }
}
