using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Meldevio.Utilities
{
    /// <summary>
    /// An ini-like store over an XML document. A path such as
    /// "//Properties//FieldCollection[0]//Fields[1]" names nested elements; "[i]" is the 0-based
    /// position among the siblings of that name, and a segment without it means position 0. The
    /// first segment is the document element. A key is a child element of the path's element
    /// holding the value as its text. Writes create every missing element on the way; a read of a
    /// missing element or key, or of a value that does not parse, gives the default.
    /// </summary>
    public class XMLIniClass
    {
        private const string mARRAYITEM = "Item";

        private XmlDocument mXmlDoc = new XmlDocument();

        public XMLIniClass()
        {
            // Whitespace is kept, so values such as " " or "\t" read back as written.
            mXmlDoc.PreserveWhitespace = true;
        }

        public XmlDocument XmlDoc
        {
            get { return mXmlDoc; }
        }

        #region Load, save and clear
        public void Clear()
        {
            mXmlDoc.RemoveAll();
        }

        public void Load(string fileName)
        {
            mXmlDoc.Load(fileName);
        }

        public void Load(Stream inStream)
        {
            mXmlDoc.Load(inStream);
        }

        public void Load(TextReader reader)
        {
            mXmlDoc.Load(reader);
        }

        public void Save(string fileName)
        {
            using (XmlWriter w = XmlWriter.Create(fileName, GetWriterSettings()))
                mXmlDoc.Save(w);
        }

        /// <summary>
        /// The stream is left open.
        /// </summary>
        public void Save(Stream outStream)
        {
            using (XmlWriter w = XmlWriter.Create(outStream, GetWriterSettings()))
                mXmlDoc.Save(w);
        }

        public void Save(TextWriter writer)
        {
            using (XmlWriter w = XmlWriter.Create(writer, GetWriterSettings()))
                mXmlDoc.Save(w);
        }

        /// <summary>
        /// Line breaks inside values are written as character references, so "\r\n" survives the
        /// line-end normalisation of the reader.
        /// </summary>
        private static XmlWriterSettings GetWriterSettings()
        {
            XmlWriterSettings s = new XmlWriterSettings();
            s.Indent = true;
            s.NewLineHandling = NewLineHandling.Entitize;
            s.Encoding = Encoding.UTF8;
            return s;
        }
        #endregion

        #region Nodes
        /// <summary>
        /// The element at the path, or null when it does not exist.
        /// </summary>
        public XmlNode NodeExists(string path)
        {
            return FindNode(path, false);
        }

        /// <summary>
        /// The element at the path, created when it does not exist.
        /// </summary>
        public XmlNode GetNodeFromPath(string path)
        {
            return FindNode(path, true);
        }

        /// <summary>
        /// All child nodes of the element at the path, or null when it does not exist.
        /// </summary>
        public XmlNodeList GetChildNodes(string path)
        {
            XmlNode node = FindNode(path, false);
            if (node == null)
                return null;
            return node.ChildNodes;
        }

        /// <summary>
        /// Null when the node has no such attribute.
        /// </summary>
        public string ReadAttributeString(XmlNode node, string name)
        {
            if (node == null || node.Attributes == null)
                return null;
            XmlAttribute a = node.Attributes[name];
            if (a == null)
                return null;
            return a.Value;
        }

        public void WriteAttributeString(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }

        private XmlElement FindNode(string path, bool create)
        {
            string[] segments = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            XmlElement current = null;
            for (int s = 0; s < segments.Length; s++)
            {
                string name = segments[s];
                int index = 0;
                int bracket = name.IndexOf('[');
                if (bracket >= 0)
                {
                    index = int.Parse(name.Substring(bracket + 1, name.IndexOf(']') - bracket - 1), CultureInfo.InvariantCulture);
                    name = name.Substring(0, bracket);
                }

                if (current == null)
                {
                    // The first segment is the document element; a document has only one.
                    XmlElement root = mXmlDoc.DocumentElement;
                    if (root == null)
                    {
                        if (!create)
                            return null;
                        root = mXmlDoc.CreateElement(name);
                        mXmlDoc.AppendChild(root);
                    }
                    if (root.Name != name || index != 0)
                    {
                        if (!create)
                            return null;
                        throw new Exception(String.Format("XMLIniClass: the path \"{0}\" does not start at the document element \"{1}\".", path, root.Name));
                    }
                    current = root;
                    continue;
                }

                XmlElement child = GetChildElement(current, name, index);
                if (child == null)
                {
                    if (!create)
                        return null;
                    // Missing siblings before the index are created as well.
                    while (child == null)
                    {
                        current.AppendChild(mXmlDoc.CreateElement(name));
                        child = GetChildElement(current, name, index);
                    }
                }
                current = child;
            }
            return current;
        }

        private static XmlElement GetChildElement(XmlNode parent, string name, int index)
        {
            int n = 0;
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                {
                    if (n == index)
                        return (XmlElement)child;
                    n++;
                }
            }
            return null;
        }

        /// <summary>
        /// The key's element, or null when the path or the key does not exist.
        /// </summary>
        private XmlElement FindKey(string path, string key)
        {
            XmlElement node = FindNode(path, false);
            if (node == null)
                return null;
            return GetChildElement(node, key, 0);
        }

        /// <summary>
        /// The key's element, created with the path when missing.
        /// </summary>
        private XmlElement CreateKey(string path, string key)
        {
            XmlElement node = FindNode(path, true);
            XmlElement k = GetChildElement(node, key, 0);
            if (k == null)
            {
                k = mXmlDoc.CreateElement(key);
                node.AppendChild(k);
            }
            return k;
        }
        #endregion

        #region Read values
        public string ReadValue(string path, string key, string defaultValue)
        {
            XmlElement k = FindKey(path, key);
            if (k == null)
                return defaultValue;
            return k.InnerText;
        }

        public int ReadValue(string path, string key, int defaultValue)
        {
            int value;
            string s = ReadValue(path, key, (string)null);
            if (s == null || !int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return defaultValue;
            return value;
        }

        public bool ReadValue(string path, string key, bool defaultValue)
        {
            bool value;
            string s = ReadValue(path, key, (string)null);
            if (s == null || !bool.TryParse(s, out value))
                return defaultValue;
            return value;
        }

        public char ReadValue(string path, string key, char defaultValue)
        {
            string s = ReadValue(path, key, (string)null);
            if (s == null || s.Length != 1)
                return defaultValue;
            return s[0];
        }

        public string[] ReadValue(string path, string key, string[] defaultValue)
        {
            XmlElement k = FindKey(path, key);
            if (k == null)
                return defaultValue;
            List<string> items = new List<string>();
            foreach (XmlNode item in k.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element && item.Name == mARRAYITEM)
                    items.Add(item.InnerText);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Returns a value of the default's enum type; the stored text may be a member name or a
        /// number.
        /// </summary>
        public Enum ReadValue(string path, string key, Enum defaultValue)
        {
            string s = ReadValue(path, key, (string)null);
            if (s == null)
                return defaultValue;
            try
            {
                return (Enum)Enum.Parse(defaultValue.GetType(), s.Trim(), true);
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }
        #endregion

        #region Write values
        /// <summary>
        /// A null value removes the key, so it reads back as the default.
        /// </summary>
        public void WriteValue(string path, string key, string value)
        {
            if (value == null)
            {
                XmlElement node = FindNode(path, true);
                XmlElement k = GetChildElement(node, key, 0);
                if (k != null)
                    node.RemoveChild(k);
                return;
            }
            CreateKey(path, key).InnerText = value;
        }

        public void WriteValue(string path, string key, int value)
        {
            WriteValue(path, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteValue(string path, string key, bool value)
        {
            WriteValue(path, key, value.ToString());
        }

        public void WriteValue(string path, string key, char value)
        {
            WriteValue(path, key, value.ToString());
        }

        /// <summary>
        /// Each string is one "Item" element under the key; a null array removes the key.
        /// </summary>
        public void WriteValue(string path, string key, string[] value)
        {
            if (value == null)
            {
                WriteValue(path, key, (string)null);
                return;
            }
            XmlElement k = CreateKey(path, key);
            k.RemoveAll();
            foreach (string s in value)
            {
                XmlElement item = mXmlDoc.CreateElement(mARRAYITEM);
                if (s != null)
                    item.InnerText = s;
                k.AppendChild(item);
            }
        }

        /// <summary>
        /// Stored as the member name.
        /// </summary>
        public void WriteValue(string path, string key, Enum value)
        {
            WriteValue(path, key, value == null ? null : value.ToString());
        }
        #endregion
    }
}
