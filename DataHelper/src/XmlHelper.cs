using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace DataHelper
{
    /// <summary>
    /// Bridges XmlDocument nodes and LINQ to XML, and reads typed objects from XML elements.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Copies the node, with its children, into a new XElement.
        /// </summary>
        public static XElement ConvertToXElement(XmlNode node)
        {
            return XElement.Parse(node.OuterXml);
        }

        public static class Xml_Serializer
        {
            /// <summary>
            /// Deserialises the element with XmlSerializer; the element name must match T's XmlRoot.
            /// </summary>
            public static T FromXElement<T>(XElement xElement)
            {
                using (XmlReader reader = xElement.CreateReader())
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
        }
    }
}
