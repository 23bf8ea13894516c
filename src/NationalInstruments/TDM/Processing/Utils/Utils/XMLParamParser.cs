using System;
using System.Collections.Generic;
using System.Xml;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{

    /// <summary>
    /// Parser for extracting information from XML configurations
    /// </summary>
    public class XMLParamParser
    {
        XmlDocument _xmlDoc;
        XmlNode _xmlNodeRoot;

        /// <summary>
        /// Constructur, wraps the supplied xml configuration string in a document node, parses the configuration
        /// and stores the resutling XmlDocument instance as a member.
        /// </summary>
        /// <param name="xml">The XML configuration that shall be parsed.</param>
        public XMLParamParser(string xml)
        {
            // The root wrapper lets the input be a fragment with several top-level elements, or
            // plain text. Malformed input makes LoadXml throw XmlException out of the constructor.
            string s = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root>{0}</root>", xml);
            _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(s);
            _xmlNodeRoot = _xmlDoc.SelectSingleNode("root"); //get root element  
        }

        /// <summary>
        /// Searches for a tag inside the XML configuration by the specified name and returns its value as a string.
        /// The tag needs to be an XML tag without element (Tag Name is known) and this method will return an empty string
        /// if the tag does not exist.
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns>When the specified tag exists, the tag value is returned as a string; otherwise it returns an empty string.</returns>
        public string GetTagValue(string tagName)
        {
            // tagName is an XPath relative to root: a plain name matches only direct children, and
            // only the first match is used. InnerText joins the text of all descendants.
            XmlNode xmlNode = _xmlNodeRoot.SelectSingleNode(tagName);


            if (xmlNode == null)
            {
                return string.Empty;
            }
            return xmlNode.InnerText;
        }

        /// <summary>
        /// Extracts the value of the given tag within the XML configuration and returns it as a list of strings.
        /// </summary>
        /// <param name="tagName">The nametag of the XML element that shall be parsed.</param>
        /// <returns>The value of elements within the given XML tag as a list of strings.</returns>
        public List<string> GetTagListValues(string tagName)
        {
            XmlNodeList xmlNodes = _xmlNodeRoot.SelectNodes(tagName);
            List<string> values = new List<string>();
            if (xmlNodes != null)
            {
                foreach (XmlNode node in xmlNodes)
                {
                    values.Add(node.InnerText);
                }
            }
            return values;
        }

        /// <summary>
        /// Extracts the value of the given tag within the XML configuration and returns it as a list of XML strings.
        /// </summary>
        /// <param name="tagName">The nametag of the XML element that shall be parsed.</param>
        /// <returns>The value of elements within the given XML tag as a list of XML strings.</returns>
        public List<string> GetTagListXml(string tagName)
        {
            XmlNodeList xmlNodes = _xmlNodeRoot.SelectNodes(tagName);
            List<string> values = new List<string>();
            if (xmlNodes != null)
            {
                foreach (XmlNode node in xmlNodes)
                {
                    // InnerXml keeps the child markup, unlike GetTagListValues. No match gives an
                    // empty list.
                    values.Add(node.InnerXml);
                }
            }
            return values;
        }

        /// <summary>
        /// When storing credentials inside the XML configuration for later use, this helper method can be used
        /// to decrypt previously obfuscated credentials.
        /// </summary>
        /// <param name="tagName">The name of the tag containing the obfuscated info.</param>
        /// <returns>The deobfuscated value within the XML element with the specified tag name.</returns>
        public string GetPassword(string tagName)
        {
            XmlNode xmlNode = _xmlNodeRoot.SelectSingleNode(tagName);


            if (xmlNode == null)
            {
                return string.Empty;
            }

            string value = xmlNode.InnerText;

            // The element must carry a numeric c attribute; a missing attribute or a non-numeric
            // value throws. Only the value 1 sends the text through CryptPassword.Decrypt, and any
            // other number returns it unchanged.
            if (Convert.ToInt32(xmlNode.Attributes.GetNamedItem("c").Value) == 1)
            {
                return CryptPassword.Decrypt(value);
            }

            return value;

        }
    }

}
