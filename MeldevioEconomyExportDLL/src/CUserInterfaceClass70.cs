/*
 * Exposes one loaded export template through index-based getters and ID-based setters for its user
 * settings and node-control flags, and stores the whole object back through TemplateDB.
 * LoadTemplateObject must run first, because most members read meeb, which is null until then.
 * GetUserInterfaceCount must run before GetUserInterfaceInfo, because it fills the cached list
 * that method indexes. The run, schema and email methods take a template name instead and forward
 * it to TemplateExecuterClass, which loads its own fresh copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Meldevio.Economy.ExportDLL;

namespace Meldevio.Economy.ExportDLL
{
    public class CUserInterfaceClass70 : IUserInterfaceClass70
    {
        private EconomyExportBase meeb;
        /// <summary>
        /// Starts empty, so GetUserInterfaceInfo returns false for every index until
        /// GetUserInterfaceCount has taken the active collection from the loaded template.
        /// LoadTemplateObject does not refresh it, so after loading another template the count must
        /// be asked for again.
        /// </summary>
        private List<UserInterfaceItemClass> mUserInterfaceItems_Active = new List<UserInterfaceItemClass>();

        #region IUserInterfaceClass.cs methods and propperties
        /// <summary>
        /// Each call replaces meeb with a freshly loaded object, so edits made to the previous one
        /// are dropped unless SaveTemplateObject ran first.
        /// </summary>
        public void LoadTemplateObject(string templateName, string UserCreated)
        {
            meeb = TemplateExecuterClass.CreateEcononomyExportClass(templateName,
                TemplateDB.TranslateUserCreatedValue(UserCreated));
        }
        public void SaveTemplateObject()
        {
            TemplateDB.SaveUserInterface(meeb);
        }
        public int GetUserInterfaceCount()
        {
            mUserInterfaceItems_Active = meeb.UserInterfaceClass.UserInterFaceCollection_Active;
            return mUserInterfaceItems_Active.Count;
        }
        /// <summary>
        /// Every out value gets a blank default first, so the caller has defined values even when
        /// false is returned. With 3 cached items, index 2 reads the last item and index 3 returns
        /// false.
        /// </summary>
        public bool GetUserInterfaceInfo(int index, out string name, out string id, out UserInterfaceItemType type, out string userValue, out string defaultValue, out string group)
        {
            name = "";
            id = "";
            type = UserInterfaceItemType.Radio;
            userValue = "";
            defaultValue = "";
            group = "";
            if (mUserInterfaceItems_Active.Count == 0) return false;
            if (index > mUserInterfaceItems_Active.Count - 1) return false;
            
            name = mUserInterfaceItems_Active[index].Name;
            id = mUserInterfaceItems_Active[index].ID;
            type = mUserInterfaceItems_Active[index].Type;
            userValue = mUserInterfaceItems_Active[index].UserValue;
            defaultValue = mUserInterfaceItems_Active[index].DefaultValue;
            group = mUserInterfaceItems_Active[index].Group;
            return true;
        }
        /// <summary>
        /// The item is found by id alone; name only goes into the error text. A null or empty
        /// userValue is stored as an empty string.
        /// </summary>
        public void SetUserInterfaceInfo(string name, string userValue, string id)
        {
            UserInterfaceItemClass uil = meeb.UserInterfaceClass.GetUserInterFaceCollectionItem(id);
            if (uil != null)
            {
                if (string.IsNullOrEmpty(userValue)) userValue = "";
                uil.UserValue = userValue;
            }
            else
            {
                // The error is both shown in a message box and thrown, so the caller sees the
                // dialog and must still handle the exception.
                string err = string.Format("Error saving user setting: '{0}' for Economy Export template: '{1}'.",
                    name, meeb.TemplateListInfo.Name);
                MessageBox.Show(err);
                throw new Exception(err);
            }
        }
        public int GetUserInterfaceNodeControlItemsCount()
        {
            return meeb.UserInterfaceClass.UserInterfaceNodeControlCollection.Count;
        }
        /// <summary>
        /// Reads the template's collection directly rather than a cache, so no count call is needed
        /// first. Both enabled flags come back as bool.ToString() text, "True" or "False".
        /// </summary>
        public bool GetUserInterfaceNodeControlItemsInfo(int index, out string name, out string id, out string UserEnabled, out string DefaultEnabled, out string group)
        {
            name = "";
            id = "";
            UserEnabled = "";
            DefaultEnabled = "";
            group = "";
            if (meeb.UserInterfaceClass.UserInterfaceNodeControlCollection.Count == 0) return false;
            if (index > meeb.UserInterfaceClass.UserInterfaceNodeControlCollection.Count - 1) return false;
            
            name = meeb.UserInterfaceClass.UserInterfaceNodeControlCollection[index].Name;
            id = meeb.UserInterfaceClass.UserInterfaceNodeControlCollection[index].ID;
            UserEnabled = meeb.UserInterfaceClass.UserInterfaceNodeControlCollection[index].UserEnabled.ToString();
            DefaultEnabled = meeb.UserInterfaceClass.UserInterfaceNodeControlCollection[index].DefaultEnabled.ToString();
            group = meeb.UserInterfaceClass.UserInterfaceNodeControlCollection[index].Group;
            return true;
        }
        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any case and turns null into false; any
        /// other text throws FormatException before the item is changed.
        /// </summary>
        public void SetUserInterfaceNodeControlItemsInfo(string name, string UserEnabled, string id)
        {
            UserInterfaceNodeControlItemClass uicl = meeb.UserInterfaceClass.GetUserInterfaceNodeControlCollectionItem(id);
            if (uicl != null)
            {
                uicl.UserEnabled = Convert.ToBoolean(UserEnabled);
            }
            else
            {
                string err = string.Format("Error saving user node control setting: '{0}' for Economy Export template: '{1}'.",
                    name, meeb.TemplateListInfo.Name);
                MessageBox.Show(err);
                throw new Exception(err);
            }
        }
        /// <summary>
        /// Runs the stored template named here, not meeb, so unsaved edits on the loaded object do
        /// not take part in the run.
        /// </summary>
        public void RunExportNow(string templateName, string UserCreated, int templateExportNumber)
        {
            TemplateExecuterClass.ExecuteTemplateNow(templateName,
                TemplateDB.TranslateUserCreatedValue(UserCreated), templateExportNumber);
        }
        /// <summary>
        /// Both dates must be exactly eight digits, year then month then day; anything else makes
        /// ParseExact throw before the export starts.
        /// </summary>
        public void RunExportPeriod(string templateName, string UserCreated, int templateExportNumber, string fromDateStr, string toDateStr)
        {
            DateTime fromDate = DateTime.ParseExact(fromDateStr, "yyyyMMdd", null);
            DateTime toDate = DateTime.ParseExact(toDateStr, "yyyyMMdd", null);
            TemplateExecuterClass.ExecuteTemplatePeriod(templateName,
                TemplateDB.TranslateUserCreatedValue(UserCreated), templateExportNumber, fromDate, toDate);
        }
        public string ExportSchema(string templateName, string UserCreated) 
        {
            return TemplateExecuterClass.ExportSchema(templateName,
                TemplateDB.TranslateUserCreatedValue(UserCreated));
        }
        public string EmailTest(string templateName, string UserCreated)
        {
            return TemplateExecuterClass.EmailTest(templateName,
                TemplateDB.TranslateUserCreatedValue(UserCreated));
        }
        public string GetTemplateDescription()
        {
            return meeb.Description;
        }
        public int GetSystemTemplateCount()
        {
            return EmbeddedTemplatesClass.EmbeddedTemplateList.Count;
        }
        public bool GetSystemTemplateInfo(int index, out string templateName)
        {
            templateName = "";
            if (EmbeddedTemplatesClass.EmbeddedTemplateList.Count == 0) return false;
            if (index > EmbeddedTemplatesClass.EmbeddedTemplateList.Count - 1) return false;

            templateName = EmbeddedTemplatesClass.EmbeddedTemplateList[index].DisplayName;
            return true;
        }
        /// <summary>
        /// Compares case-insensitively and returns the DisplayName of the first embedded template
        /// whose deprecated name matches the input while its display name does not. On such a
        /// match, TemplateDB.ChangeSystemTemplateNameIfDepricated runs before the return. With no
        /// match the input comes back unchanged, and null comes back as an empty string.
        /// </summary>
        public string GetTemplateNameIfDepricated(string templateName)
        {
            if (string.IsNullOrEmpty(templateName)) templateName = "";
            foreach (EmbeddedTemplatesClass.ResourceEmbClass rec in EmbeddedTemplatesClass.EmbeddedTemplateList)
            {
                if (rec.DepricatedName.ToLower() == templateName.ToLower() && rec.DisplayName.ToLower() != templateName.ToLower())
                {
                    TemplateDB.ChangeSystemTemplateNameIfDepricated();
                    return rec.DisplayName;
                }
            }
            return templateName;
        }
        #endregion
    }
}
