/*
 * Holds one economy export template in memory and moves it to and from an XMLIniClass document,
 * with most settings under the "//Properties" path. Loading names the template, parses the XML and
 * raises BeforeInitialize. It then reads the base settings, the user interface, the field
 * collections and the output template, merges the user interface with the copy stored in
 * TemplateDB, and raises AfterInitialize. Saving clears the document, writes the same parts in the
 * same order, and adds a declaration, a comment and a Time and Version stamp on the root. The two
 * subclasses supply default fields and SQL, reset a template through InitializeToDefault, and
 * write an ExportType, which the static helpers read back.
 */
namespace Meldevio.Economy.ExportDLL
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Xml;
    using CommonLibrary.Database;
    using Meldevio.Utilities;
    using Meldevio.TypeLibrary;
    using static Meldevio.TypeLibrary.EconomyExportTL;
    using static Meldevio.Economy.ExportDLL.TypeLibLocal;

    /// <summary>
    /// Base for every export template. Its constructor does not raise AfterConstruction, so each
    /// subclass raises it at the end of its own constructor.
    /// </summary>
    public abstract class EconomyExportBase
    {
        #region Private members

        // Private members
        private static String ID = "68513214-022d-41a2-8220-4d12088da06b";
        /// <summary>
        /// Written only as the Version attribute on the root element. Nothing in this class reads
        /// it back.
        /// </summary>
        private static String Version = "1.0";
        private Meldevio.TypeLibrary.EconomyExportTL.ExportFormats mExportFormat;
        private TemplateOutClass mTemplateOut;
        private UserInterfaceClass mUserInterfaceClass;
        /// <summary>
        /// The constructor seeds this list with a single collection. Loading, CopyFieldCollection
        /// and the subclass defaults all index element 0, so they rely on at least one collection
        /// being present.
        /// </summary>
        private List<FieldCollectionClass> mFieldCollections;

        /// <summary>
        /// Filled by the subclass constructor with the list from its definition class. The
        /// DefaultFieldCollection property returns this same reference.
        /// </summary>
        protected List<FieldClass> mDefaultFieldCollection;
        protected GlobalSQLClass mDefaultGlobalSQL;
        #endregion

        #region Private properties
        private object ExportFormatObject { get; set; }
        #endregion

        #region Private methods
        /// <summary>
        /// Shared by the three Load methods once the XML is parsed. The initialize events bracket
        /// the virtual read, so handlers see the state before and after every part, including the
        /// user-interface merge, has been loaded.
        /// </summary>
        private void LoadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            DoBeforeInitializeEvent();

            ReadPropertiesFromXMLDoc(xic);

            DoAfterInitializeEvent();

            //Make sure no ENUMERATION error occured when format was loaded
            if (FieldCollections[0].ErrorSummation != "")
                throw new Exception(FieldCollections[0].ErrorSummation);
        }

        /// <summary>
        /// WritePropertiesToXMLDoc clears the document first, so the declaration, the comment and
        /// the root attributes can only be added after it returns. Both nodes are inserted before
        /// the root in turn, which leaves the order declaration, comment, root.
        /// </summary>
        private void SavePropertiesToXMLDoc(XMLIniClass xic, DateTime timeStamp)
        {
            WritePropertiesToXMLDoc(xic);

            //Add xml declaration at top of the file
            XmlDeclaration xmldecl;
            xmldecl = xic.XmlDoc.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, null);
            xic.XmlDoc.InsertBefore(xmldecl, xic.XmlDoc.DocumentElement);

            XmlComment xmlcom;
            xmlcom = xic.XmlDoc.CreateComment ("This is a template for exporting economy data from Meldevio");
            xic.XmlDoc.InsertBefore(xmlcom, xic.XmlDoc.DocumentElement);

            // DateTime.ToString() without arguments uses the current culture, so the Time text
            // depends on the machine that saves.
            xic.WriteAttributeString(xic.XmlDoc.DocumentElement, "Time", timeStamp.ToString());
            xic.WriteAttributeString(xic.XmlDoc.DocumentElement, "Version", Version);
        }

        private void WriteFieldCollectionsToXMLDoc(XMLIniClass xic)
        {
            // Each collection writes under its own index. ReadFieldCollectionsFromXMLDoc reads
            // them back by the same indexes.
            for (int i = 0; i < mFieldCollections.Count; i++)
            {
                mFieldCollections[i].WritePropertiesToXMLDoc(xic, i);
            }
        }

        /// <summary>
        /// Rebuilds the list from index 0 upward and stops at the first index whose read returns
        /// false. For example, a document with collections 0, 1 and 2 yields three entries and
        /// stops at 3. Earlier collections, including the one made by the constructor, are
        /// discarded by Clear.
        /// </summary>
        private void ReadFieldCollectionsFromXMLDoc(XMLIniClass xic)
        {
            int i = 0;
            mFieldCollections.Clear();

            while (true)
            {
                FieldCollectionClass fcc;
                if (i == 0)
                {
                    //First creatation is default constructor
                    fcc = new FieldCollectionClass(this );
                }
                else
                {
                    fcc = new FieldCollectionClass(this );
                }

                if (!fcc.ReadPropertiesFromXMLDoc(xic, i))
                    return;

                mFieldCollections.Add(fcc);
                i++;
            }
        }

        /// <summary>
        /// Fetches the stored user interface for the given template. It returns null when
        /// TemplateDB has none, and throws when the stored template is not in the economy export
        /// group.
        /// </summary>
        private UserInterfaceClass LoadUserInterface(TemplateListClass tlc)
        {
            Template t = TemplateDB.GetUserInterface(tlc);
            if (t == null)
                return null;
            
            //User interface must be an Economy export user interface
            if ((t.TemplateGroup == null || t.TemplateGroup.Value != (short)TemplateTL.TemplateGroup.tgEconomyExport))
            {
                throw new Exception(String.Format("Specified userinterface: '{0}' cannot be loaded by Economy Export System.", t.Name));
            }

            // The blob is copied into a fresh stream and rewound to 0, so LoadInterfaceFromStream
            // reads from the first byte.
            MemoryStream stream = new MemoryStream();
            stream.Write(t.Blob.ToArray(), 0, t.Blob.Length);
            stream.Position = 0;

            UserInterfaceClass uifc = new UserInterfaceClass(this);
            uifc.LoadInterfaceFromStream(stream);
    
            return uifc;
        }

        /// <summary>
        /// uifc is the stored copy and mUserInterfaceClass is the local one read from the template
        /// XML. Remote items survive only if their ID exists locally, in local order. They take the
        /// local Name, DefaultValue, Group, Type and Enabled but keep their own UserValue.
        /// Local-only items are then cloned and appended. Example: local A, B, C and remote B, D
        /// give B (remote value), A, C, and D is dropped.
        /// </summary>
        void DoMergeUserInterfaceItems(UserInterfaceClass uifc)
        {
            // Deprecated IDs in the stored copy are replaced first, so older stored items can
            // still match local IDs in the comparisons below.
            UserInterfaceClass.ReplaceDepricatedUserinterfaceIDItems(uifc.UserInterFaceCollection);

            //Reverse override
            List<UserInterfaceItemClass> outList = new List<UserInterfaceItemClass>();

            foreach (UserInterfaceItemClass uifc_Local in mUserInterfaceClass.UserInterFaceCollection)
            {
                foreach (UserInterfaceItemClass uifc_Merge in uifc.UserInterFaceCollection)
                {
                    if (uifc_Local.ID == uifc_Merge.ID)
                    {
                        uifc_Merge.Name = uifc_Local.Name;
                        uifc_Merge.DefaultValue = uifc_Local.DefaultValue;
                        uifc_Merge.Group = uifc_Local.Group;
                        uifc_Merge.Type = uifc_Local.Type;
                        uifc_Merge.Enabled = uifc_Local.Enabled;
                        // A disabled item cannot keep a user choice, so its value is reset to the
                        // local default.
                        if (uifc_Local.Enabled == false)
                            uifc_Merge.UserValue = uifc_Local.DefaultValue;

                        outList.Add(uifc_Merge);
                        // Only the first stored item with a matching ID is kept. Later duplicates
                        // fall out when the collection is replaced below.
                        break;
                    }
                }
            }

            // outList holds the same item objects, so clearing the collection before AddRange
            // loses nothing.
            uifc.UserInterFaceCollection.Clear();
            uifc.UserInterFaceCollection.AddRange(outList);
            
            //Add default userinterface items that may only be in Local and not in Remote (e.g. new items in upgrades)
            foreach (UserInterfaceItemClass uifc_Local in mUserInterfaceClass.UserInterFaceCollection)
            {
                bool found = false;
                foreach (UserInterfaceItemClass uifc_Merge in uifc.UserInterFaceCollection)
                {
                    if (uifc_Local.ID == uifc_Merge.ID)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // A clone is added rather than the local object itself, so the merged
                    // interface does not share items with mUserInterfaceClass. Its value starts at
                    // the default because the user has never set it.
                    uifc.UserInterFaceCollection.Add(uifc_Local.Clone());
                    uifc.UserInterFaceCollection[uifc.UserInterFaceCollection.Count - 1].UserValue = uifc_Local.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Rebuilds the node-control list from the enabled tree nodes of TemplateOut. Stored
        /// entries whose ID matches no such node are dropped. A matched node takes UserEnabled from
        /// the stored entry and DefaultEnabled from the local node. An unmatched node starts with
        /// both flags set to the node's default.
        /// </summary>
        void DoMergeUserInterFace_NodeControlItems(UserInterfaceClass uifc)
        {
            List<UserInterfaceNodeControlItemClass> outList = new List<UserInterfaceNodeControlItemClass>();
            
            //Add all nodecontrol items
            foreach (TreeNode n in TemplateOut.GetUserInterfaceNodeControlCollection_Enabled (null))
            {
                TreeNodeDataClass tnd = (TreeNodeDataClass)n.Tag;

                bool found = false;
                // The search runs from the end, so with duplicate IDs the last stored entry wins.
                for (int i = uifc.UserInterfaceNodeControlCollection.Count - 1; i >= 0; i--)
                {
                    //Found in remote. Set userenabled as remote and defaultenabled as local
                    if (tnd.ID == uifc.UserInterfaceNodeControlCollection[i].ID)
                    {
                        UserInterfaceNodeControlItemClass nc = new UserInterfaceNodeControlItemClass();
                        nc.ID = tnd.ID;
                        nc.Name = TemplateOutClass.GetNodeText(n);
                        nc.UserEnabled = uifc.UserInterfaceNodeControlCollection[i].UserEnabled;
                        // The stored choice is also written back into the tree node's data, so
                        // TemplateOut reflects the same enabled state as the user interface list.
                        tnd.UserNodeControl.UserEnabled = uifc.UserInterfaceNodeControlCollection[i].UserEnabled;
                        nc.DefaultEnabled = tnd.UserNodeControl.DefaultEnabled;

                        nc.Group = TemplateOutClass.GetParentGroupNodeAsText(n);
                        outList.Add(nc);
                        found = true;
                        break;
                    }
                }
                //First time usageserializing/ deserializing, simply add it with values from local and set userenabled to default value (has to be this one)
                if (!found)
                {
                    UserInterfaceNodeControlItemClass nc = new UserInterfaceNodeControlItemClass();
                    nc.ID = tnd.ID;
                    nc.Name = TemplateOutClass.GetNodeText(n);
                    nc.UserEnabled = tnd.UserNodeControl.DefaultEnabled;
                    nc.DefaultEnabled = tnd.UserNodeControl.DefaultEnabled;
                    nc.Group = TemplateOutClass.GetParentGroupNodeAsText(n);
                    outList.Add(nc);
                }
            }

            //Update user interface nodecontrol collection
            uifc.UserInterfaceNodeControlCollection = outList;
        }

        /// <summary>
        /// Called at the end of reading, after TemplateOut is loaded, because the node-control
        /// merge walks its tree. With no stored interface, an empty one is used, so the result
        /// consists only of local items at their defaults. The field is replaced, so earlier
        /// references to the old UserInterfaceClass no longer see later changes.
        /// </summary>
        void MergeUserinterface()
        {
            UserInterfaceClass uifc = null;
            uifc = LoadUserInterface(TemplateListInfo);

            if (uifc == null)
            {
                uifc = new UserInterfaceClass (this);
            }

            DoMergeUserInterfaceItems(uifc);
            DoMergeUserInterFace_NodeControlItems(uifc);

            mUserInterfaceClass = uifc;
        }
        #endregion

        /// <summary>
        /// Sets the state of a new, unloaded template. The default field list is not copied into
        /// the first collection here; the subclass InitializeToDefault or a later load fills it.
        /// </summary>
        public EconomyExportBase(List<FieldClass> DefaultFieldCollection, GlobalSQLClass DefaultGlobalSQL)
        {
            mDefaultFieldCollection = DefaultFieldCollection;
            mDefaultGlobalSQL = DefaultGlobalSQL;

            mFieldCollections = new List<FieldCollectionClass>() { new FieldCollectionClass(this ) };
            mFieldCollections[0].FieldCollectionName = "Default group";
            // Only this constructor-made collection gets diff handling switched on. Collections
            // created while reading keep whatever their own read sets.
            mFieldCollections[0].DiffHandlingEnabled = true;

            mUserInterfaceClass = new UserInterfaceClass (this);
            ExportFormat = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.Text; 
            Description = "Type description of the template here.";
            Author = "";
            mTemplateOut = new TemplateOutClass(this);
            Delimiter = ',';
            DeepScanAsked = false;
            TemplateLinkInfo = new TemplateLinkClass();
            TemplateLinkInfo.Name = "";
            TemplateListInfo = new TemplateLinkClass();
            TemplateListInfo.Name = "No name";
        }

        #region Events
        /// <summary>
        ///  Is invoked whenever the contructor is done 
        /// </summary>
        public event EventHandler AfterConstruction;

        /// <summary>
        /// Raised by LoadPropertiesFromXMLDoc and by the subclass InitializeToDefault before they
        /// change the template.
        /// </summary>
        public event EventHandler BeforeInitialize;
        /// <summary>
        /// Raised after loading or default initialization has finished, before the error check on
        /// the first field collection.
        /// </summary>
        public event EventHandler AfterInitialize;
        #endregion

        #region Virtual Properties
        /// <summary>
        /// Reads the user value of a fixed user-interface item and returns an empty string when
        /// that item is absent. The next two properties follow the same pattern with other item
        /// IDs.
        /// </summary>
        public virtual String ExportPathDay
        {
            get
            {
                UserInterfaceItemClass uifc = this.UserInterfaceClass.GetUserInterFaceCollectionItem("E42CE1B5-6B05-4854-81B5-F2060742C6E1");
                if (uifc != null)
                    return uifc.UserValue;
                else
                    return "";
            }
        }

        public virtual String ExportPathPeriod
        {
            get
            {
                UserInterfaceItemClass uifc = this.UserInterfaceClass.GetUserInterFaceCollectionItem("14C68163-DF08-42EB-ADB3-39D13DD38A9F");
                if (uifc != null)
                    return uifc.UserValue;
                else
                    return "";
            }
        }

        public virtual String DecimalDelimiter
        {
            get
            {
                UserInterfaceItemClass uifc = this.UserInterfaceClass.GetUserInterFaceCollectionItem("8B005219-D42B-4B14-A3EE-63E447F3FBFB");
                if (uifc != null)
                    return uifc.UserValue;
                else
                    return "";
            }
        }

        /// <summary>
        /// True only when the item exists and its UserValue converts to true. Convert.ToBoolean
        /// accepts "True" or "false" in any case and gives false for a null string. Any other text
        /// throws a FormatException.
        /// </summary>
        public virtual bool SplitDominoExportFiles
        {
            get
            {
                UserInterfaceItemClass uifc = this.UserInterfaceClass.GetUserInterFaceCollectionItem("5E800E9C-9C81-4695-8482-2D2DCFCA009E");
                return !(uifc == null || Convert.ToBoolean(uifc.UserValue) == false);
            }
        }
        public virtual bool IgnoreExportFileIfEmpty
        {
            get
            {
                UserInterfaceItemClass uifc = this.UserInterfaceClass.GetUserInterFaceCollectionItem("F23F9349-685D-4E13-8869-E874128C8301");

                return !(uifc == null || Convert.ToBoolean(uifc.UserValue) == false);

            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Replaces dest with clones of the source fields. Each clone is owned by
        /// FieldCollections[0] whatever list dest belongs to. The control entries on each clone are
        /// re-pointed at that clone, so none of them still refers to the source field.
        /// </summary>
        protected void CopyFieldCollection(List<FieldClass> source, List<FieldClass> dest)
        {
            dest.Clear();

            foreach (FieldClass fc in source)
            {
                FieldClass clone = fc.Clone(FieldCollections[0]);
                foreach (ControlFieldByHSClass cf in clone.ControlByCollection)
                {
                    cf.Owner_FieldClass = clone;
                }
                dest.Add(clone);
            }
        }

        /// <summary>
        /// Reads each setting with a default for a missing key, then the nested parts in the same
        /// order WritePropertiesToXMLDoc uses. Field collections and TemplateOut must be read
        /// before MergeUserinterface, which needs the loaded tree. Subclasses override this and
        /// call the base.
        /// </summary>
        protected virtual void ReadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            // Compared against the private ID, so a document without an ID key, which reads as an
            // empty string, is rejected too.
            if (xic.ReadValue("//Properties", "ID", "") != ID)
                throw new Exception("This is not a valid template.");

            // The stored integer is cast straight to the enum. A missing key gives Text.
            ExportFormat = (Meldevio.TypeLibrary.EconomyExportTL.ExportFormats)xic.ReadValue("//Properties", "ExportFormat", (int)Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.Text);
            OutputFileName = xic.ReadValue("//Properties", "OutputFileName", "");
            ShowCaptions = xic.ReadValue("//Properties", "ShowCaptions", true);
            Description = xic.ReadValue("//Properties", "Description", "Type description of the template here.");
            Author = xic.ReadValue("//Properties", "Author", "");
            TemplateLinkInfo.Name = xic.ReadValue("//Properties", "TemplateLinkName", "");
            TemplateLinkInfo.CreatedBy = (TemplateDB.UserCreated)xic.ReadValue("//Properties", "TemplateUserCreated", TemplateDB.UserCreated.None);
            MergeDays = xic.ReadValue("//Properties", "MergeDays", false);
            JumpExportDayType = (JumpExportDayEnum)xic.ReadValue("//Properties", "JumpExportDayType", JumpExportDayEnum.Day);
            IgnoreExportDayType = (IgnoreExportDayEnum)xic.ReadValue("//Properties", "IgnoreExportDayType", IgnoreExportDayEnum.Month);
            IgnoreExportDay = xic.ReadValue("//Properties", "IgnoreExportDay", false);
            Protected = xic.ReadValue("//Properties", "Protected", false);
            Delimiter = xic.ReadValue("//Properties", "Delimiter", ',');
            AppPath = xic.ReadValue("//Properties", "AppPath", "");
            ScanTypePerformed = (ScanType)xic.ReadValue("//Properties", "ScanTypePerformed", ScanType.None);

            mUserInterfaceClass.ReadPropertiesFromXMLDoc(xic);
            ReadFieldCollectionsFromXMLDoc(xic);
            mTemplateOut.ReadPropertiesFromXMLDoc(xic);

            MergeUserinterface();

            // For the Text format, the delimiter is always forced back to a comma, whatever the
            // document stored.
            if (ExportFormat == Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.Text)
                Delimiter = ',';
        }

        /// <summary>
        /// Clear comes first, so a reused XMLIniClass does not keep earlier content. The keys
        /// mirror ReadPropertiesFromXMLDoc, and ExportType is left to the subclass overrides.
        /// </summary>
        protected virtual void WritePropertiesToXMLDoc(XMLIniClass xic)
        {
            xic.Clear();
            xic.WriteValue("//Properties", "ID", ID);
            xic.WriteValue("//Properties", "ExportFormat", (int)ExportFormat);
            xic.WriteValue("//Properties", "OutputFileName", OutputFileName);
            xic.WriteValue("//Properties", "ShowCaptions", ShowCaptions);
            xic.WriteValue("//Properties", "Description", Description);
            xic.WriteValue("//Properties", "Author", Author);
            xic.WriteValue("//Properties", "TemplateLinkName", TemplateLinkInfo.Name);
            xic.WriteValue("//Properties", "TemplateUserCreated", TemplateLinkInfo.CreatedBy);
            xic.WriteValue("//Properties", "MergeDays", MergeDays);
            xic.WriteValue("//Properties", "JumpExportDayType", JumpExportDayType);
            xic.WriteValue("//Properties", "IgnoreExportDayType", IgnoreExportDayType);
            xic.WriteValue("//Properties", "IgnoreExportDay", IgnoreExportDay);
            xic.WriteValue("//Properties", "Protected", Protected);
            xic.WriteValue("//Properties", "Delimiter", Delimiter);
            xic.WriteValue("//Properties", "AppPath", AppPath);
            xic.WriteValue("//Properties", "ScanTypePerformed", ScanTypePerformed);

            mUserInterfaceClass.WritePropertiesToXMLDoc(xic);
            WriteFieldCollectionsToXMLDoc(xic);
            mTemplateOut.WritePropertiesToXMLDoc(xic);
        }

        /// <summary>
        /// Each of these three raisers invokes its event only when at least one handler is
        /// attached.
        /// </summary>
        protected void DoAfterConstructionEvent()
        {
            if (AfterConstruction != null)
                AfterConstruction(this, new EventArgs());
        }

        protected void DoBeforeInitializeEvent()
        {
            if (BeforeInitialize != null)
                BeforeInitialize(this, new EventArgs());
        }

        protected void DoAfterInitializeEvent()
        {
            if (AfterInitialize != null)
                AfterInitialize(this, new EventArgs());
        }
        #endregion

        #region Lists
        public List<FieldCollectionClass> FieldCollections
        {
            get
            {
                return mFieldCollections;
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public String Description{get; set;}

        /// <summary>
        /// Gets or sets the Author.
        /// </summary>
        public String Author { get; set; }
        /// <summary>
        /// Gets or sets the OutputFilename.
        /// </summary>
        public String OutputFileName { get; set; }

        /// <summary>
        /// Gets or sets the ShowCaptions.
        /// </summary>
        public Boolean ShowCaptions { get; set; }

        /// <summary>
        /// Gets or sets the Delimiter.
        /// </summary>
        public Char Delimiter { get; set; }

        /// <summary>
        /// Gets or sets the AppPath.
        /// </summary>
        public String AppPath { get; set; }

        /// <summary>
        /// Gets or sets the ScanTypePerformed.
        /// </summary>
        public ScanType ScanTypePerformed { get; set; }

        /// <summary>
        /// Gets or sets the DeepScanAsked. (Used to prevent that the user is asked again and a previous deep scan has not fould any APPS

        /// </summary>
        public Boolean DeepScanAsked { get; set; }

        /// <summary>
        /// Gets or sets the MergeDays.
        /// </summary>
        public Boolean MergeDays { get; set; }

        /// <summary>
        /// Gets or sets the JumpExportDayType.
        /// </summary>
        public JumpExportDayEnum JumpExportDayType { get; set; }
        /// <summary>
        /// Gets or sets the IgnoreExportDayType.
        /// </summary>
        public IgnoreExportDayEnum IgnoreExportDayType { get; set; }
        /// <summary>
        /// Gets or sets the IgnoreExportDay.
        /// </summary>
        public Boolean IgnoreExportDay { get; set; }

        /// <summary>
        /// Gets or sets the App object
        /// </summary>
        public AppsBaseClass App { get; set; }

        /// <summary>
        /// Gets the default field collection. This one cannot be altered
        /// </summary>
        public  List<FieldClass> DefaultFieldCollection
        {
            get
            {
                return mDefaultFieldCollection;
            }
        }

        public GlobalSQLClass DefaultGlobalSQL
        {
            get
            {
                return mDefaultGlobalSQL;
            }
        }
        /// <summary>
        /// Get the output template
        /// </summary>
        public TemplateOutClass TemplateOut
        {
            get
            {
                return mTemplateOut;

            }
        }

        public UserInterfaceClass UserInterfaceClass
        {
            get
            {
                return mUserInterfaceClass;
            }
        }

        /// <summary>
        /// Gets or sets the ExportFormat.
        /// </summary>
        public Meldevio.TypeLibrary.EconomyExportTL.ExportFormats ExportFormat
        {
            get
            {
                return mExportFormat;
            }
            set
            {
                mExportFormat = value;
            }
        }

        public TemplateListClass TemplateListInfo { get; set; }
        public TemplateLinkClass TemplateLinkInfo { get; set; }


        /// <summary>
        /// Gets or sets the Protected.
        /// </summary>
        public Boolean Protected { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns the joins that apply right now. A join without a condition is always kept. A
        /// conditional join compares either a HotelSetup setting's KeyValue or a user-interface
        /// item's UserValue with Value_Value, and every sign other than Equal is treated as
        /// not-equal. Example: sign Equal with value "1" keeps the join when the setting reads "1"
        /// and drops it when it reads "0". A missing setting or item throws.
        /// </summary>
        public static List<GlobalJoins> GetGlobalJoinsComputed(List<GlobalJoins> globalJoins)
        {
            List<GlobalJoins> validItems = new List<GlobalJoins>();

            foreach (GlobalJoins glJoin in globalJoins)
            {
                if (glJoin.ConditionEnabled_Value == false)
                {
                    validItems.Add(glJoin);
                }
                else
                {
                    //Hotelsetup control (Query)
                    if (glJoin.ControlFieldType_Value == ControlFieldType.HotelSetup)
                    {
                        HOTELSETUP hs = HotelSetupClass.GetItem((String)glJoin.Argument1_Value);
                        if (hs == null)
                        {
                            throw new Exception(String.Format("HotelSetupSetting: \"{0}\" is not contained in the registered settings in HotelSetup. Please select a valid HotelSetup setting.", (String)glJoin.Argument1_Value));
                        }
                        else
                        {
                            if ((ComparesDef.CompareSign)(int)glJoin.Compare_Value == ComparesDef.CompareSign.Equal)
                            {

                                if (hs.KeyValue == (String)glJoin.Value_Value)
                                {
                                    validItems.Add(glJoin);
                                }
                            }
                            else
                            {
                                if (hs.KeyValue != (String)glJoin.Value_Value)
                                {
                                    validItems.Add(glJoin);
                                }
                            }
                        }
                    }
                    else //Userinteface
                    {
                        // The method is static, so it reaches the owning template's interface
                        // through the join's field collection.
                        UserInterfaceItemClass uif = glJoin.Owner_FieldCollectionClass.EconomyExportBaseOwner.mUserInterfaceClass.GetUserInterFaceCollectionItem((String)glJoin.Argument1_Value);

                        if (uif == null)
                        {
                            throw new Exception(String.Format("Userinterface item with id: \"{0}\" is not contained in the registered settings in Userinterface. Please select a valid userinterface item.", glJoin.GetArgument1_DisplayName ()));
                        }
                        else
                        {
                            if ((ComparesDef.CompareSign)(int)glJoin.Compare_Value == ComparesDef.CompareSign.Equal)
                            {
                                if (uif.UserValue == (String)glJoin.Value_Value)
                                {
                                    validItems.Add(glJoin);
                                }
                            }
                            else
                            {
                                if (uif.UserValue != (String)glJoin.Value_Value)
                                {
                                    validItems.Add(glJoin);
                                }
                            }
                       }

                    }
                }
            }

            return validItems;
        }

        /// <summary>
        /// Registry.GetValue returns null when the key is missing, which maps to 0, and returns the
        /// supplied 0 when only the value is missing. The cast assumes a DWORD value; any other
        /// stored type throws an InvalidCastException.
        /// </summary>
        public int GetFilterIndexFromRegistry()
        {
            object o;
            int filterIndex;

            o = Registry.GetValue("HKEY_CURRENT_USER\\Meldevio\\EconomyExport", "FieldViewFilter", 0);

            filterIndex = (o == null) ? 0 : (int)o;
            return filterIndex;
        }

        /// <summary>
        /// Finds the collection by == comparison and returns -1 when it is not in this template's
        /// list. The static overload does the same on any given list.
        /// </summary>
        public int GetFieldCollectionIndex(FieldCollectionClass fcc)
        {
            for ( int i = 0; i < mFieldCollections.Count ; i ++)
            {
                if (fcc == mFieldCollections[i])
                    return i;
            }
            return -1;
        }
        public static int GetFieldCollectionIndex(FieldCollectionClass fcc, List<FieldCollectionClass> fieldCollections)
        {
            for (int i = 0; i < fieldCollections.Count; i++)
            {
                if (fcc == fieldCollections[i])
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the first collection whose name matches exactly (case-sensitive) and null when
        /// none matches or the name is null.
        /// </summary>
        public FieldCollectionClass GetFielCollectionClassByName(String name)
        {
            if (name == null)
                return null;

            foreach (FieldCollectionClass fcc in FieldCollections)
            {
                if (fcc.FieldCollectionName == name)
                    return fcc;
            }

            return null;
        }

        /// <summary>
        /// Reports where a user-interface item is used and appends one line per hit to list.
        /// Pre-field control entries and global joins are matched by ID. Post-field edits and the
        /// composed SQL are matched by the item's Name, which is looked up first. The result is
        /// true if any hit was found.
        /// </summary>
        public bool IsUserInterfaceItemUsed(String ID, out String list)
        {
            list = "";
            bool found = false;
            
            String Name = mUserInterfaceClass.GetUserInterFaceCollectionItem(ID).Name;

            //Search in control object id
            //Search for all field collections
            foreach (FieldCollectionClass fcc in FieldCollections)
            {
                //Search in all fields 
                foreach (FieldClass fc in fcc.List)
                {
                    //Search in control objects
                    if (fc.IsUserInterfaceItemInUse_ControlByCollection(ID))
                    {
                        list += String.Format ("Group '{0}' in Field '{1}' in Pre Field Edit section\n", fcc.FieldCollectionName, fc.OutputName);
                        found = true;
                    }

                    //Search in post field edit
                    if (fc.IsUserInterfaceItemInUse_PostFieldEdit(Name))
                    {
                        list += String.Format("Group '{0}' in Field '{1}' in Post Field Edit section\n", fcc.FieldCollectionName, fc.OutputName);
                        found = true;
                    }
                }
                
                //Search in globaljoins
                foreach (GlobalJoins glJoin in fcc.GlobalSQL.GlobalJoins)
                {
                    if (glJoin.ControlFieldType_Value == ControlFieldType.UserInterface && ((String)glJoin.Argument1_Value) == ID)
                    {
                        list += String.Format("Group '{0}' in Global Join item '{1}'\n", fcc.FieldCollectionName, glJoin.Condition1_Value);
                        found = true;
                    }
                }

                //Search in sql composer result
                BaseParamFunc[] functionObjects = StringFuncResolver.ResolveFunction(
                    SQLComposerClass.ComposeSQL(fcc, SQLComposerClass.ComposeType.Normal), true, false).FunctionObjects;

                foreach (BaseParamFunc obj in functionObjects)
                {
                    if (obj is GetUserInterfaceItemValue)
                    {
                        String usedName = (obj as GetUserInterfaceItemValue).GetUserInterfaceNameUsed();
                        if (Name == usedName)
                        {
                            list += String.Format("Group '{0}' in sql result\n", fcc.FieldCollectionName);
                            found = true;
                        }
                    }
                }
            }
            return found;
        }

        public void RemoveUserInterfaceReferences(string ID)
        {
        }

        /// <summary>
        /// The template name and creator are set before loading because MergeUserinterface uses
        /// TemplateListInfo to fetch the stored interface. The two stream overloads below follow
        /// the same order.
        /// </summary>
        public void LoadXMLDocFromFile(string FileName)
        {
            TemplateListInfo.Name = FileName;
            TemplateListInfo.CreatedBy = TemplateDB.UserCreated.User;
            XMLIniClass xic = new XMLIniClass();
            xic.Load(FileName);
            LoadPropertiesFromXMLDoc(xic);

        }
        public void LoadXMLDocFromStream(Stream inStream, String templateName)
        {
            TemplateListInfo.Name = templateName;
            TemplateListInfo.CreatedBy = TemplateDB.UserCreated.User;
            XMLIniClass xic = new XMLIniClass();
            // The stream is read from its current position. GetExportTypeFromStream leaves it at
            // the end after its own read, so a caller using both must rewind in between.
            xic.Load(inStream);
            LoadPropertiesFromXMLDoc(xic);
        }

        public void LoadXMLDocFromStream(TextReader reader, String templateName)
        {
            TemplateListInfo.Name = templateName;
            TemplateListInfo.CreatedBy = TemplateDB.UserCreated.User;
            XMLIniClass xic = new XMLIniClass();
            xic.Load(reader);
            LoadPropertiesFromXMLDoc(xic);
        }

        /// <summary>
        /// Each save builds a fresh document, so nothing from an earlier load or save is carried
        /// over. The stream overloads differ only in the target passed to Save.
        /// </summary>
        public void SaveXMLDocToFile(string FileName, DateTime timeStamp)
        {
            XMLIniClass xic = new XMLIniClass();
            SavePropertiesToXMLDoc(xic, timeStamp);
            xic.Save(FileName);

        }
        public void SaveXMLDocToStream(Stream outStream, DateTime timeStamp)
        {
            XMLIniClass xic = new XMLIniClass();
            SavePropertiesToXMLDoc(xic, timeStamp);
            xic.Save(outStream);
        }

        public void SaveXMLDocToStream(TextWriter writer, DateTime timeStamp)
        {
            XMLIniClass xic = new XMLIniClass();
            SavePropertiesToXMLDoc(xic, timeStamp);
            xic.Save(writer);
        }

        /// <summary>
        /// Does nothing in the base. Both subclasses call it between their own default setup and
        /// AfterInitialize.
        /// </summary>
        public virtual void InitializeToDefault()
        {

        }

        /// <summary>
        /// App is assigned before the user interface is asked to handle app items, so that handling
        /// runs against the newly loaded App.
        /// </summary>
        public void LoadApp()
        {
            //Get App class if it exists
            App = AppsUtilsClass.LoadApp(this);

            //Call the appclass to do userinterface tweaks
            mUserInterfaceClass.HandleAppUserinterfaceItems();
        }
        #endregion

        #region Static methods
        /// <summary>
        /// A missing ExportType key reads as 0 and is rejected. Only the subclass write overrides
        /// store this key.
        /// </summary>
        public static ExportTypes GetExportTypeFromFile(string FileName)
        {
            XMLIniClass xic = new XMLIniClass();
            xic.Load(FileName);
            int export = xic.ReadValue("//Properties", "ExportType", 0);
            if (export == 0)
                throw new Exception(String.Format("Unable to determine the Export type for filename: {0}. \nIs this a valid template?", FileName));
            return (ExportTypes)export;
        }
        public static Meldevio.TypeLibrary.EconomyExportTL.ExportTypes GetExportTypeFromStream(Stream inStream, String templateName)
        {
            XMLIniClass xic = new XMLIniClass();
            // The stream is rewound first, so it must be seekable. It is left at the end after
            // loading.
            inStream.Position = 0;
            xic.Load(inStream);
            int export = xic.ReadValue("//Properties", "ExportType", 0);
            if (export == 0)
                throw new Exception(String.Format("Unable to determine the Export type for template: {0}. \nIs this a valid template?", templateName));
            return (ExportTypes)export;

        }
        /// <summary>
        /// Any instance that is not a BookkeepingClass maps to Invoice.
        /// </summary>
        public static Meldevio.TypeLibrary.EconomyExportTL.ExportTypes GetExportTypeFromClass(EconomyExportBase eeb)
        {
            if (eeb is BookkeepingClass)
                return Meldevio.TypeLibrary.EconomyExportTL.ExportTypes.Bookkeeping;
            else
                return Meldevio.TypeLibrary.EconomyExportTL.ExportTypes.Invoice;
        }
        #endregion

    }

    /// <summary>
    /// Bookkeeping template: default fields and SQL come from BookkeepingDefintion, and saves are
    /// tagged with ExportType Bookkeeping.
    /// </summary>
    public class BookkeepingClass : EconomyExportBase
    {
        #region Constructors
        public BookkeepingClass() 
            : base (BookkeepingDefintion.DefaultFieldCollection, BookkeepingDefintion.DefaultGlobalSQL)
        {
            // The "{DateEnum}" text is stored as is; nothing in this class expands it.
            OutputFileName = "BR{DateEnum}.dat";
            // Raised last, so handlers see the subclass file name as well as the base defaults.
            DoAfterConstructionEvent();
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Resets the template to the Bookkeeping defaults: Text format, the first collection's
        /// fields cloned from the definition, then its global SQL, the output template and the user
        /// interface. All of this runs between the initialize events.
        /// </summary>
        public override void InitializeToDefault()
        {
            DoBeforeInitializeEvent();

            ExportFormat = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.Text;
            // Only the first collection is reset. Any other collections are left untouched.
            CopyFieldCollection(BookkeepingDefintion.DefaultFieldCollection, FieldCollections[0].List);
            
            FieldCollections[0].InitializeGlobalSQLToDefault();

            TemplateOut.InitializeToDefault();
            UserInterfaceClass.InitializeToDefault();

            base.InitializeToDefault();
            
            DoAfterInitializeEvent();
        }

        protected override void ReadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            base.ReadPropertiesFromXMLDoc(xic);
        }

        protected override void WritePropertiesToXMLDoc(XMLIniClass xic)
        {
            // ExportType is written after the base call because the base clears the document first
            // and would wipe it.
            base.WritePropertiesToXMLDoc(xic);
            xic.WriteValue("//Properties", "ExportType", (int)ExportTypes.Bookkeeping );

        }
        #endregion
    }

    /// <summary>
    /// Invoice template: the same structure as BookkeepingClass, with InvoiceDefintion defaults, a
    /// "DB" output name and ExportType Invoice.
    /// </summary>
    public class InvoiceClass : EconomyExportBase
    {
        #region Constructors
        public InvoiceClass() 
            : base (InvoiceDefintion.DefaultFieldCollection, InvoiceDefintion.DefaultGlobalSQL)
        {
            OutputFileName = "DB{DateEnum}.dat";
            DoAfterConstructionEvent();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Same reset sequence as the Bookkeeping version, using the invoice default fields and
        /// SQL.
        /// </summary>
        public override void InitializeToDefault()
        {
            DoBeforeInitializeEvent();

            ExportFormat = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.Text;
            CopyFieldCollection(InvoiceDefintion.DefaultFieldCollection, FieldCollections[0].List);

            FieldCollections[0].InitializeGlobalSQLToDefault();

            TemplateOut.InitializeToDefault();
            UserInterfaceClass.InitializeToDefault();

            base.InitializeToDefault();
            
            DoAfterInitializeEvent();
        }

        protected override void ReadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            base.ReadPropertiesFromXMLDoc(xic);
        }

        protected override void WritePropertiesToXMLDoc(XMLIniClass xic)
        {
            base.WritePropertiesToXMLDoc(xic);
            // Written after the base call for the same reason as in BookkeepingClass, so the
            // document's clear does not remove it.
            xic.WriteValue("//Properties", "ExportType", (int)ExportTypes.Invoice);
        }
        #endregion
    }
}
