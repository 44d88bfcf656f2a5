using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Meldevio.Utilities;
using System.IO;
using System.ComponentModel;

namespace Meldevio.Economy.ExportDLL
{
    public delegate void CallBackTCType(string res);

    /// <summary>
    /// handles event for inserting the functions from the Inserter
    /// </summary>
    public delegate void InsertFunctionEventHandler(object sender, InsertFunctionArgs e);

    public class XmlTextWriterOutput : System.Xml.XmlTextWriter
    {
        private System.Text.Encoding mEncoding;

        public XmlTextWriterOutput(System.IO.Stream w, System.Text.Encoding encoding) : base(w, encoding)
        {
            mEncoding = encoding;
        }
        public XmlTextWriterOutput(string filename, System.Text.Encoding encoding) : base(filename, encoding)
        {
            mEncoding = encoding;
        }

        public string Output
        {
            get
            {
                return GetOutput();
            }
        }

        private string GetOutput()
        {
            // Returns null when there is no stream or it cannot be read back, as with a file
            // opened only for writing; callers must handle null.
            if (this.BaseStream == null)
            {
                return null;
            }
            if (!this.BaseStream.CanRead)
            {
                return null;
            }

            // Flush must come first so everything written so far is in the stream before its
            // length is taken.
            this.Flush();

            // The read starts past the encoding preamble so the byte order mark is not converted
            // into the returned text; the buffer holds just the bytes after it.
            BaseStream.Position = mEncoding.GetPreamble().Length;
            byte[] bytes = new byte[BaseStream.Length - BaseStream.Position];
            BaseStream.Read(bytes, 0, bytes.Length);

            // Re-encodes from the writer's encoding into the system default code page before
            // decoding, so characters that code page cannot hold are replaced during conversion.
            bytes = System.Text.Encoding.Convert(mEncoding, System.Text.Encoding.Default, bytes);

            return System.Text.Encoding.Default.GetString(bytes, 0, bytes.Length);
        }


    }


    /// <summary>
    /// Export system Userinterface class
    /// </summary>
    public class UserInterfaceItemClass : ICloneable
    {
        /// <summary>
        /// One cached control per pair of value item and item type, sized from the two enums;
        /// adding a member to either enum grows the table automatically.
        /// </summary>
        private System.Windows.Forms.Control[,] ControlValueHolders = new Control[Enum.GetValues(typeof(UserInterfaceValueItem)).Length, Enum.GetValues(typeof(UserInterfaceItemType)).Length];

        /// <summary>
        /// owner enum
        /// </summary>
        public enum ItemOwnerType
        {
            /// <summary>
            /// user modified
            /// </summary>
            User,
            /// <summary>
            /// system built in
            /// </summary>
            System,
            /// <summary>
            /// user modified by APP
            /// </summary>
            App
        }

        const string KeyPreName = "UserInterface";

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// name of the item: this will be substituted if add sign used it is the part after the add sign
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// Unique ID, be careful when modifiying it
        /// </summary>
        public string ID
        { get; set; }

        /// <summary>
        /// type, use to correctly represent the data.  ie may have ability to pop a color picker so we would need a color type
        /// </summary>
        public UserInterfaceItemType Type
        { get; set; }

        /// <summary>
        /// value default, used during the inintial run through of a users selections
        /// </summary>
        public string DefaultValue
        { get; set; }

        /// <summary>
        /// this is the value which is provided from the calling user
        /// </summary>
        public string UserValue
        { get; set; }

        /// <summary>
        /// group name for the value, allows for identification by grouping
        /// </summary>
        public string Group
        { get; set; }

        /// <summary>
        /// generic bool variable which can be used to represent, required inputs for this to be enabled, etc
        /// </summary>
        public bool Enabled
        { get; set; }

        /// <summary>
        /// who owns this item, allows for better relation to the inputs and def
        /// </summary>
        public ItemOwnerType ItemOwner
        { get; set; }

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns></returns>
        public UserInterfaceItemClass Clone()
        {
            // Shallow copy of the strings; the clone gets its own cached control table, so it
            // edits its value in controls of its own, not in those of the item it came from.
            UserInterfaceItemClass clone = (UserInterfaceItemClass)this.MemberwiseClone();
            clone.ControlValueHolders = new Control[ControlValueHolders.GetLength(0), ControlValueHolders.GetLength(1)];
            return clone;
        }

        /// <summary> read from XML doc 
        /// </summary>
        /// <param name="xic"></param>        
        /// <param name="index"></param>
        /// <returns></returns>
        public bool ReadPropertiesFromXMLDoc(XMLIniClass xic, string index)
        {
            // Index is an XPath position, so the caller supplies it as text; a missing node
            // returns false and leaves every property unchanged.
            if (xic.NodeExists("//Properties//UserInterface[" + index + "]") != null)
            {
                Name = xic.ReadValue("//Properties//UserInterface[" + index + "]", "Name", "");
                ID = xic.ReadValue("//Properties//UserInterface[" + index + "]", "ID", "");
                // A missing Type falls back to String; Type is stored as its number, so
                // reordering UserInterfaceItemType changes the meaning of every stored Type.
                Type = (UserInterfaceItemType)xic.ReadValue("//Properties//UserInterface[" + index + "]", "Type", (int)UserInterfaceItemType.String);
                UserValue = xic.ReadValue("//Properties//UserInterface[" + index + "]", "UserValue", "");
                DefaultValue = xic.ReadValue("//Properties//UserInterface[" + index + "]", "DefaultValue", "");
                Group = xic.ReadValue("//Properties//UserInterface[" + index + "]", "Group", "");
                Enabled = xic.ReadValue("//Properties//UserInterface[" + index + "]", "Enabled", false);

                // The older System flag wins over ItemOwner, so files that only carry System still
                // load as system owned.
                bool IsSystem = xic.ReadValue("//Properties//UserInterface[" + index + "]", "System", false);
                if (IsSystem)
                {
                    ItemOwner = ItemOwnerType.System;
                }
                else
                {
                    ItemOwner = (ItemOwnerType)xic.ReadValue("//Properties//UserInterface[" + index + "]", "ItemOwner", (Enum)ItemOwnerType.User);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// write to XML doc
        /// </summary>
        /// <param name="xic"></param>
        /// <param name="index"></param>
        public void WritePropertiesToXMLDoc(XMLIniClass xic, string index)
        {
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "Name", Name);
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "ID", ID);
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "Type", (int)Type);
            // UserValue and DefaultValue must be non-null here, since ToString is called on them;
            // Name and Group are written as they are.
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "UserValue", UserValue.ToString());
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "DefaultValue", DefaultValue.ToString());
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "Group", Group);
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "Enabled", Enabled);
            xic.WriteValue("//Properties//UserInterface[" + index + "]", "ItemOwner", (Enum)ItemOwner);
        }

        /// <summary>
        /// ValueControlHolder, used inside of these items to hold the form controls which would be used to edit the value
        /// </summary>
        /// <param name="valueItem"></param>
        /// <returns></returns>
        public Control ValueControlHolder(UserInterfaceValueItem valueItem)
        {
            // The cache is keyed on the current Type, so changing Type later gives a different,
            // fresh control rather than reusing the old one.
            int typeIndex = (int)Type;
            Control rVal = ControlValueHolders[(int)valueItem, typeIndex];
            // The finally stores whatever control was found or built, so each slot is created once
            // and then reused; an unknown Type stores null and returns null.
            try
            {
                switch (Type)
                {
                    case UserInterfaceItemType.Radio:
                        {
                            if (rVal == null)
                            {
                                ComboBox cb = new ComboBox();
                                cb.Dock = DockStyle.Fill;
                                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                                cb.DataSource = Enum.GetValues(typeof(ComparesDef.TruthTypes));
                                // Each combo box gets its own binding context so boxes bound to
                                // the same enum list do not share one selected position.
                                cb.BindingContext = new BindingContext();
                                rVal = cb;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Check:
                        {
                            if (rVal == null)
                            {
                                ComboBox cb = new ComboBox();
                                cb.Dock = DockStyle.Fill;
                                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                                cb.DataSource = Enum.GetValues(typeof(ComparesDef.TruthTypes));
                                cb.BindingContext = new BindingContext();
                                rVal = cb;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.String:
                        {
                            if (rVal == null)
                            {
                                TextBox tb = new TextBox();
                                tb.Dock = DockStyle.Fill;
                                rVal = tb;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Path:
                        {
                            if (rVal == null)
                            {
                                TextBox tb = new TextBox();
                                tb.Dock = DockStyle.Fill;
                                rVal = tb;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Int:
                        {
                            if (rVal == null)
                            {
                                NumericUpDown nud = new NumericUpDown();
                                nud.DecimalPlaces = 0;
                                nud.Maximum = int.MaxValue;
                                nud.Minimum = int.MinValue;
                                nud.Dock = DockStyle.Fill;
                                rVal = nud;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Numeric:
                        {
                            if (rVal == null)
                            {
                                NumericUpDown nud = new NumericUpDown();
                                nud.DecimalPlaces = 2;
                                // The limits span the full decimal range, so any value that
                                // Convert.ToDecimal accepts can be assigned without an
                                // out-of-range error.
                                nud.Maximum = decimal.MaxValue;
                                nud.Minimum = decimal.MinValue;
                                nud.Dock = DockStyle.Fill;
                                rVal = nud;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Char:
                        {
                            if (rVal == null)
                            {
                                TextBox tb = new TextBox();
                                tb.MaxLength = 1;
                                tb.Dock = DockStyle.Fill;
                                rVal = tb;
                            }
                            return rVal;
                        }
                    case UserInterfaceItemType.Password:
                        {
                            if (rVal == null)
                            {
                                TextBox tb = new TextBox();
                                tb.Dock = DockStyle.Fill;
                                rVal = tb;
                            }
                            return rVal;
                        }
                }
            }
            finally
            {
                ControlValueHolders[(int)valueItem, typeIndex] = rVal;
            }
            return null;

        }

        /// <summary>
        /// GetValueFromControl
        /// </summary>
        /// <param name="valueItem"></param>
        /// <returns></returns>
        public string GetValueFromControl(UserInterfaceValueItem valueItem)
        {
            switch (Type)
            {
                case UserInterfaceItemType.Radio:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        // The selected index is turned into a boolean, so index 0 reads as False
                        // and any other index, including -1 for no selection, reads as True.
                        return Convert.ToString(Convert.ToBoolean((cont as ComboBox).SelectedIndex));
                    }
                case UserInterfaceItemType.Check:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return Convert.ToString(Convert.ToBoolean((cont as ComboBox).SelectedIndex));
                    }
                case UserInterfaceItemType.String:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as TextBox).Text;
                    }
                case UserInterfaceItemType.Password:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as TextBox).Text;
                    }
                case UserInterfaceItemType.Path:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as TextBox).Text;
                    }
                case UserInterfaceItemType.Int:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as NumericUpDown).Value.ToString();
                    }
                case UserInterfaceItemType.Numeric:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as NumericUpDown).Value.ToString();
                    }
                case UserInterfaceItemType.Char:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        return (cont as TextBox).Text;
                    }
            }
            return "";
        }

        /// <summary>
        /// SetValueToControl
        /// </summary>
        /// <param name="valueItem"></param>
        /// <param name="value"></param>
        public void SetValueToControl(UserInterfaceValueItem valueItem, string value)
        {
            switch (Type)
            {
                case UserInterfaceItemType.Radio:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as ComboBox).SelectedItem = (ComparesDef.TruthTypes)Convert.ToInt32(Convert.ToBoolean(value));
                        break;
                    }
                case UserInterfaceItemType.Check:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as ComboBox).SelectedItem = (ComparesDef.TruthTypes)Convert.ToInt32(Convert.ToBoolean(value));
                        break;
                    }
                case UserInterfaceItemType.String:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as TextBox).Text = value;
                        break;
                    }
                case UserInterfaceItemType.Path:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as TextBox).Text = value;
                        break;
                    }
                case UserInterfaceItemType.Password:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as TextBox).Text = value;
                        (cont as TextBox).PasswordChar = '*';
                        break;
                    }
                case UserInterfaceItemType.Int:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as NumericUpDown).Value = Convert.ToInt32(value);
                        break;
                    }
                case UserInterfaceItemType.Numeric:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as NumericUpDown).Value = Convert.ToDecimal(value);
                        break;
                    }
                case UserInterfaceItemType.Char:
                    {
                        Control cont = ValueControlHolder(valueItem);
                        (cont as TextBox).Text = value;
                        break;
                    }
            }
        }

    }

    /// <summary>
    /// define the user interface types
    /// </summary>
    public enum UserInterfaceItemType
    {
        /// <summary>
        /// radio
        /// </summary>
        Radio,
        /// <summary>
        /// check
        /// </summary>
        Check,
        /// <summary>
        /// string
        /// </summary>
        String,
        /// <summary>
        /// path
        /// </summary>
        Path,
        /// <summary>
        /// int
        /// </summary>
        Int,
        /// <summary>
        /// numeric
        /// </summary>
        Numeric,        
        /// <summary>
        /// single character
        /// </summary>
        Char,
        /// <summary>
        /// password can hold phrases
        /// </summary>
        Password        
    }

    /// <summary>
    /// user interface value items
    /// </summary>
    public enum UserInterfaceValueItem
    {
        /// <summary>
        /// the value direct from the user which is provided to the export
        /// </summary>
        User,
        /// <summary>
        /// the preset value by the developer
        /// </summary>
        Default,
        /// <summary>
        /// a switch whenever the items value is modified on the user control the parent value should be updated
        /// </summary>
        ControlByValue
    }


    /// <summary>
    /// Export system UserInterfaceNodeControl class
    /// </summary>
    public class UserInterfaceNodeControlItemClass : ICloneable
    {
        const string KeyPreName = "UserInterfaceNodeControl";

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Unique ID, be careful when modifiying it
        /// </summary>
        public string ID
        { get; set; }

        /// <summary>
        /// name of the item: this will be substituted if add sign used it is the part after the add sign
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// NodeEnabled - whether or not this node is enabled for the user to enter in the tree; is controlled by the user
        /// </summary>
        public bool UserEnabled
        { get; set; }

        /// <summary>
        /// default for whether or not this node is enabled in the tree; this is the system default only read once
        /// </summary>
        public bool DefaultEnabled
        { get; set; }

        /// <summary>
        /// group name for the value, allows for identification by grouping
        /// </summary>
        public string Group
        { get; set; }

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns></returns>
        public UserInterfaceNodeControlItemClass Clone()
        {
            return (UserInterfaceNodeControlItemClass)this.MemberwiseClone();
        }

        /// <summary> ReadPropertiesFromXMLDoc
        /// </summary>
        /// <param name="xic"></param>        
        /// <param name="index"></param>
        /// <returns></returns>
        public bool ReadPropertiesFromXMLDoc(XMLIniClass xic, string index)
        {
            if (xic.NodeExists("//Properties//" + KeyPreName + "[" + index + "]") != null)
            {
                ID = xic.ReadValue("//Properties//" + KeyPreName + "[" + index + "]", "ID", "");
                Name = xic.ReadValue("//Properties//" + KeyPreName + "[" + index + "]", "Name", "");
                UserEnabled = xic.ReadValue("//Properties//" + KeyPreName + "[" + index + "]", "UserEnabled", false);
                DefaultEnabled = xic.ReadValue("//Properties//" + KeyPreName + "[" + index + "]", "DefaultEnabled", false);
                Group = xic.ReadValue("//Properties//" + KeyPreName + "[" + index + "]", "Group", "");
                return true;
            }
            return false;
        }

        /// <summary>
        /// WritePropertiesToXMLDoc
        /// </summary>
        /// <param name="xic"></param>
        /// <param name="index"></param>
        public void WritePropertiesToXMLDoc(XMLIniClass xic, string index)
        {
            xic.WriteValue("//Properties//" + KeyPreName + "[" + index + "]", "ID", ID);
            xic.WriteValue("//Properties//" + KeyPreName + "[" + index + "]", "Name", Name);
            xic.WriteValue("//Properties//" + KeyPreName + "[" + index + "]", "UserEnabled", UserEnabled);
            xic.WriteValue("//Properties//" + KeyPreName + "[" + index + "]", "DefaultEnabled", DefaultEnabled);
            xic.WriteValue("//Properties//" + KeyPreName + "[" + index + "]", "Group", Group);
        }
    }

    /// <summary>
    /// UserInterfaceClass
    /// </summary>
    public class UserInterfaceClass
    {
        EconomyExportBase mOwner;
        List<UserInterfaceItemClass> mUserInterFaceCollection = new List<UserInterfaceItemClass>();
        List<UserInterfaceNodeControlItemClass> mUserInterfaceNodeControlCollection = new List<UserInterfaceNodeControlItemClass>();

        /// <summary>
        /// Merges the built-in System items of the owner's definition into the loaded list: missing
        /// ones are added, existing ones are replaced by a fresh copy that keeps the stored user
        /// value, default value and enabled flag, so names, types and groups always come from the
        /// definition.
        /// </summary>
        void HandleSystemItems()
        {
            List<UserInterfaceItemClass> SysItems;
            if (mOwner is BookkeepingClass)
            {
                // Any owner that is not a BookkeepingClass is treated as an invoice export.
                SysItems = BookkeepingDefintion.DefaultUserInterfaceItems.Where(u => u.ItemOwner == UserInterfaceItemClass.ItemOwnerType.System).ToList();
            }
            else
            {
                SysItems = InvoiceDefintion.DefaultUserInterfaceItems.Where(u => u.ItemOwner == UserInterfaceItemClass.ItemOwnerType.System).ToList();
            }
            foreach (UserInterfaceItemClass uiic in SysItems)
            {
                int index = mUserInterFaceCollection.FindIndex(u => u.ID == uiic.ID);
                if (index < 0)
                {
                    mUserInterFaceCollection.Add(uiic.Clone());
                }
                else
                {
                    string userval = mUserInterFaceCollection[index].UserValue;
                    string defaultval = mUserInterFaceCollection[index].DefaultValue;
                    bool Enabled = mUserInterFaceCollection[index].Enabled;

                    mUserInterFaceCollection[index] = uiic.Clone();
                    mUserInterFaceCollection[index].UserValue = userval;
                    mUserInterFaceCollection[index].DefaultValue = defaultval;
                    mUserInterFaceCollection[index].Enabled = Enabled;
                }
            }
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="owner"></param>
        public UserInterfaceClass(EconomyExportBase owner)
        {
            mOwner = owner;
        }

        /// <summary>
        /// ReplaceDepricatedUserinterfaceIDItems
        /// </summary>
        public static void ReplaceDepricatedUserinterfaceIDItems(List<UserInterfaceItemClass> uific)
        {
            // Renames retired ids in place so saved settings keep matching the current
            // definitions; each id is mapped once, and a new id is never itself mapped again.
            foreach (UserInterfaceItemClass uic in uific)
            {
                switch (uic.ID)
                {
                    case "D8EE699B-5445-4247-96C0-94932520DED4":
                        {
                            uic.ID = "E42CE1B5-6B05-4854-81B5-F2060742C6E1";
                            break;
                        }
                    case "9E9F1E8D-E091-43C2-893F-1B754A4C87F1":
                        {
                            uic.ID = "14C68163-DF08-42EB-ADB3-39D13DD38A9F";
                            break;
                        }
                    case "7E9634D8-FBEC-47E9-BD6A-6C694243E053":
                        {
                            uic.ID = "8B005219-D42B-4B14-A3EE-63E447F3FBFB";
                            break;
                        }
                    case "DF63A9F3-56DD-4FD0-A026-D382DDA27562":
                        {
                            uic.ID = "5E800E9C-9C81-4695-8482-2D2DCFCA009E";
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// used by the dataview to display 
        /// </summary>
        public List<UserInterfaceItemClass> UserInterFaceCollection
        {
            get { return mUserInterFaceCollection; }
        }

        /// <summary>
        /// Used by the actual export, this is the variable which is really used during processing to get at user interface variables and
        /// tell the usr interface which items are being used and which ones are not
        /// </summary>
        public List<UserInterfaceItemClass> UserInterFaceCollection_Active
        {
            get
            {
                string list = "";
                // An item is active only when enabled and either referenced by the owner or owned
                // by System or App; the list of places it is used is discarded.
                return mUserInterFaceCollection.Where(uiic => uiic.Enabled == true && (mOwner.IsUserInterfaceItemUsed(uiic.ID, out list) || uiic.ItemOwner == UserInterfaceItemClass.ItemOwnerType.System || uiic.ItemOwner == UserInterfaceItemClass.ItemOwnerType.App)).ToList();
            }
        }

        /// <summary>
        /// user interface node control
        /// </summary>
        public List<UserInterfaceNodeControlItemClass> UserInterfaceNodeControlCollection
        {
            get { return mUserInterfaceNodeControlCollection; }
            set { mUserInterfaceNodeControlCollection = value; }
        }

        /// <summary>
        /// read from XML
        /// </summary>
        /// <param name="xic"></param>
        public void ReadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            // Items are read at positions 0, 1, 2 and onward until the first gap, so a missing
            // position hides everything after it.
            int i = 0;
            while (true)
            {
                UserInterfaceItemClass uiic = new UserInterfaceItemClass();
                if (!uiic.ReadPropertiesFromXMLDoc(xic, i.ToString()))
                {
                    break;
                }
                mUserInterFaceCollection.Add(uiic);
                i++;
            }

            // Order matters: app items merge first, then old ids are renamed so the system merge
            // can match them; renaming after the merge would leave a duplicate of each renamed
            // item.
            HandleAppUserinterfaceItems();
            ReplaceDepricatedUserinterfaceIDItems(mUserInterFaceCollection);

            //handle system items, these will always be added from Meldevio source
            HandleSystemItems();


            i = 0;
            while (true)
            {
                UserInterfaceNodeControlItemClass uiic = new UserInterfaceNodeControlItemClass();
                if (!uiic.ReadPropertiesFromXMLDoc(xic, i.ToString()))
                {
                    break;
                }
                mUserInterfaceNodeControlCollection.Add(uiic);
                i++;
            }
        }


        /// <summary>
        /// write to XML import document read previously
        /// </summary>
        /// <param name="xic"></param>
        public void WritePropertiesToXMLDoc(XMLIniClass xic)
        {
            for (int i = 0; i < mUserInterFaceCollection.Count; i++)
            {
                mUserInterFaceCollection[i].WritePropertiesToXMLDoc(xic, i.ToString());
            }

            for (int i = 0; i < mUserInterfaceNodeControlCollection.Count; i++)
            {
                mUserInterfaceNodeControlCollection[i].WritePropertiesToXMLDoc(xic, i.ToString());
            }
        }

        /// <summary>
        /// SaveUserInterfaceToStream
        /// </summary>
        /// <param name="outStream"></param>
        public void SaveUserInterfaceToStream(Stream outStream)
        {
            XMLIniClass xic = new XMLIniClass();

            WritePropertiesToXMLDoc(xic);

            System.Xml.XmlDeclaration xmldecl;
            xmldecl = xic.XmlDoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.BodyName, null);
            // The declaration and comment are inserted ahead of the root, so the properties must
            // already be written for the root element to exist.
            xic.XmlDoc.InsertBefore(xmldecl, xic.XmlDoc.DocumentElement);

            System.Xml.XmlComment xmlcmt;
            xmlcmt = xic.XmlDoc.CreateComment("XML for holding exported user interface for Meldevio Economy Export System");
            xic.XmlDoc.InsertBefore(xmlcmt, xic.XmlDoc.DocumentElement);
            //attribute
            xic.WriteAttributeString(xic.XmlDoc.DocumentElement, "Time", System.DateTime.Now.ToString());
            xic.Save(outStream);
        }

        /// <summary>
        /// LoadInterfaceFromStream
        /// </summary>
        /// <param name="inStream"></param>
        public void LoadInterfaceFromStream(Stream inStream)
        {
            XMLIniClass xic = new XMLIniClass();
            xic.Load(inStream);
            ReadPropertiesFromXMLDoc(xic);
        }

        /// <summary>
        /// InitializeToDefault
        /// </summary>
        public void InitializeToDefault()
        {
            if (mOwner is BookkeepingClass)
            {
                // The definition items are added without cloning, so later edits change the shared
                // default objects themselves.
                foreach (UserInterfaceItemClass uiic in BookkeepingDefintion.DefaultUserInterfaceItems)
                {
                    mUserInterFaceCollection.Add(uiic);
                }
            }
            else
            {
                foreach (UserInterfaceItemClass uiic in InvoiceDefintion.DefaultUserInterfaceItems)
                {
                    mUserInterFaceCollection.Add(uiic);
                }
            }
        }

        /// <summary>
        /// PopulateCombobox
        /// </summary>
        /// <param name="cb"></param>
        public void PopulateCombobox(ComboBox cb)
        {
            cb.DataSource = mUserInterFaceCollection;
            cb.DisplayMember = "Name";
            cb.ValueMember = "DefaultValue";

            // Clears the selection that binding makes automatically, so nothing is chosen until
            // the user picks an item.
            cb.SelectedIndex = -1;
        }

        /// <summary>
        /// GetUserInterFaceCollectionItem
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public UserInterfaceItemClass GetUserInterFaceCollectionItem(string ID)
        {
            // Returns the first match or null; duplicate ids are not detected.
            foreach (UserInterfaceItemClass uiic in mUserInterFaceCollection)
            {
                if (ID == uiic.ID)
                {
                    return uiic;
                }
            }
            return null;
        }

        /// <summary>
        /// GetUserInterFaceCollectionItemByName
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public UserInterfaceItemClass GetUserInterFaceCollectionItemByName(string name)
        {
            foreach (UserInterfaceItemClass uiic in mUserInterFaceCollection)
            {
                if (name == uiic.Name)
                {
                    return uiic;
                }
            }
            return null;
        }

        /// <summary>
        /// GetUserInterfaceNodeControlCollectionItem
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public UserInterfaceNodeControlItemClass GetUserInterfaceNodeControlCollectionItem(string ID)
        {
            foreach (UserInterfaceNodeControlItemClass uiic in mUserInterfaceNodeControlCollection)
            {
                if (ID == uiic.ID)
                {
                    return uiic;
                }
            }
            return null;
        }


        /// <summary>
        /// handles the items which pertain to the APP
        /// </summary>
        public void HandleAppUserinterfaceItems()
        {
            // Without an app there is nothing to merge and the list is left as read.
            if (mOwner.App == null)
            {
                return;
            }

            List<UserInterfaceItemClass> appitems = mOwner.App.UserInterfaceItems;
            if (appitems != null)
            {


                foreach (UserInterfaceItemClass uiic in appitems)
                {
                    int index = mUserInterFaceCollection.FindIndex(u => u.ID == uiic.ID);
                    if (index < 0)
                    {
                        mUserInterFaceCollection.Add(uiic.Clone());
                    }
                    else
                    {
                        // Unlike the system merge, the enabled flag comes from the app item rather
                        // than the stored value.
                        string userval = mUserInterFaceCollection[index].UserValue;
                        string defaultval = mUserInterFaceCollection[index].DefaultValue;

                        mUserInterFaceCollection[index] = uiic.Clone();
                        mUserInterFaceCollection[index].UserValue = userval;
                        mUserInterFaceCollection[index].DefaultValue = defaultval;
                    }
                }
            }
        }
    }
}
