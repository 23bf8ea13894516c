using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// This class is used to programmatically generate ABS keys.
    /// 
    /// An ABS key is built from the following parts
    /// - <securitytoken>: specifies the security token used to secure an Addressable Storage Tree (AST)
    /// - <addresslist>: contains a node list of addresses
    /// - <addressgroup>hash attribute>: specifies an address group or addressed file with a node list (desc. above) 
    ///                                  and a security token
    ///                     
    /// ABS keys are used by TDDS to find a data plugin, for example a tdms file
    /// </summary>
    public class AbsKey
    {
        /// <summary>
        /// The xml-node name of the addressgroup in an abs key
        /// </summary>
        public static string AddressGroupNodeName = "addressgroup";

        /// <summary>
        /// The xml-node name of the addresslist in an abs key
        /// </summary>
        public static string AddressListNodeName = "addresslist";

        /// <summary>
        /// The xml-node name of the securitytoken in an abs key
        /// </summary>
        public static string SecurityTokenNodeName = "securitytoken";

        /// <summary>
        /// The internal xml-document that will be used to create the xml string of this instance of AbsKey
        /// </summary>
        private readonly XmlDocument _doc;

        /// <summary>
        /// The xml-representation of the addressgroup-node in _doc
        /// </summary>
        private readonly XmlElement _root;

        /// <summary>
        /// Hash value of the addresslist that identifies a data file or a group of data files
        /// </summary>
        private string _hash;

        /// <summary>
        /// The security token that is required get access to what is referenced by this instance of AbsKey
        /// </summary>
        private string _securityToken;

        /// <summary>
        /// Computed once on first read and cached; later changes to the document do not alter the
        /// cached value.
        /// </summary>
        public string Hash
        {
            get { return _hash ?? (_hash = ComputeHash()); }
        }

        public string SecurityToken
        {
            get
            {
                // Cached after the first successful read; the setter clears the cache so the next
                // read goes back to the document.
                return _securityToken ?? (_securityToken = GetSecurityToken());
            }
            set
            {
                // See if a securitytoken element is already present. If yes, replace it with the new value
                // If not, create a new one, set the value and add it as a child of the addressgroup element (root)
                // At the end, reset the internal member to null, so that next read of the securitytoken is fetched from the document
                XmlElement securityTokenElement = _doc.CreateElement(SecurityTokenNodeName);
                // InnerText escapes XML characters in the token, so any string can be stored
                // without breaking the document.
                securityTokenElement.InnerText = value;

                // If an element's already present, replace it with the new value
                // if not, add it as a child of the addressgroup-element (root)
                var e = _doc.SelectSingleNode($"/{AddressGroupNodeName}/{SecurityTokenNodeName}");
                if (e == null)
                {
                    _root.AppendChild(securityTokenElement);
                }
                else
                {
                    // Replacing instead of appending keeps at most one securitytoken element under
                    // the root.
                    _root.ReplaceChild(securityTokenElement, e);
                }

                _securityToken = null;
            }
        }

        public AbsKey(string absKey)
        {
            _doc = new XmlDocument();
            // Throws XmlException on malformed input, so an AbsKey always holds a parsed document.
            _doc.LoadXml(absKey);
            _root = _doc.DocumentElement;
        }

        /// <summary>
        /// Returns the complete abs-key as an xml string
        /// </summary>
        /// <returns>The xml representation of this instance of AbsKey</returns>
        public override string ToString()
        {
            return _doc.OuterXml;
        }

        /// <summary>
        /// ABS keys address one or multiple files.
        /// This method computes a hash-code (MD5) that uniquely (under reasonable assumption) identify this group of files. 
        /// It does so by calculating the MD5 sum of the xml of all addresskeys
        /// </summary>
        /// <returns>The hash sum of the data addressed by this abs key</returns>
        private string ComputeHash()
        {
            // Absolute path, so only addresslist elements directly under an addressgroup root
            // count. SelectNodes returns an empty list rather than null when nothing matches, so a
            // key without addresslists hashes the empty string.
            var addressListNodes = _root.SelectNodes($"/{AddressGroupNodeName}/{AddressListNodeName}");
            if (addressListNodes == null)
            {
                throw new ArgumentException($"The ABS key doesn't contain any {AddressListNodeName} nodes to compute the hash");
            }

            var stringBuilder = new StringBuilder();
            foreach (XmlNode node in addressListNodes)
            {
                // The hash covers only the addresslist XML, so changing the security token leaves
                // the hash unchanged.
                stringBuilder.Append(node.OuterXml);
            }

            var absKeyAsXml = stringBuilder.ToString();

            using (var md5 = MD5.Create())
            {
                var md5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(absKeyAsXml));

                // By convention, the text representation inserted in the AST is lower case hex
                // ("x2" achieves this). 
                //So if you do any string comparisons agains the ast, you should lower case the string after doing the formatting.
                stringBuilder = stringBuilder.Clear();
                foreach (var b in md5Bytes)
                {
                    // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a
                    // 32-character string; e.g. byte 10 gives "0a".
                    stringBuilder.Append(b.ToString("x2"));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Reads the value of the securitytoken-node and returns the read string
        /// </summary>
        /// <returns>Value of the securitytoken</returns>
        private string GetSecurityToken()
        {
            // Get the security token
            var node = _root.SelectSingleNode($"/{AddressGroupNodeName}/{SecurityTokenNodeName}");
            if (node == null)
            {
                // A missing token raises an error instead of returning null, so the caching in
                // SecurityToken never stores null from here.
                throw new ArgumentException("The ABS key doesn't contain a security token");
            }

            return node.InnerText;
        }

        /// <summary>
        /// Returns an simple ABS key for a given data plugin and a filepath
        /// </summary>
        /// <param name="filePath">File path the the abs-key should point to</param>
        /// <param name="dataPlugin">Data plugin for the given file, e.g. "TDMS"</param>
        /// <returns>ABS key string</returns>
        public static string CreateAbsFromFileNameAndDataPlugin(string filePath, string dataPlugin)
        {
            // The path sits inside param as escaped XML text, so ampersands need an extra level of
            // escaping to survive both parsing steps.
            var path = filePath.Replace("&", "&amp;amp;");
            // Other characters in filePath or dataPlugin such as < are inserted unescaped and can
            // make the result malformed.
            string absText = $"<?xml version=\"1.0\" encoding=\"UTF-16\" standalone=\"no\"?>" +
                              "<addressgroup version=\"1.0\">" +
                              "<addresslist>" +
                              "<basepoint name=\"theStore\">" +
                              "<usistore name=\"\">" +
                              $"<type>{dataPlugin}</type>" +
                              $"<param>&lt;filename readonly=\"yes\"&gt;{path}&lt;/filename&gt;</param>" +
                              "</usistore>" +
                              "</basepoint>" +
                              "<address>" +
                              "<basepointref>theStore</basepointref>" +
                              "<path>/##tdm_root</path>" +
                              "</address>" +
                              "</addresslist>" +
                              "</addressgroup>";
            absText.Replace(@"\\", @"\");

            return absText;
        }

        /// <summary>
        /// Add the api key to a abs key, so tdds may identify a valid user.
        /// </summary>
        /// <param name="apiKey"></param>
        public void AddAPIKey(string apiKey)
        {
            // Path is literal, so only param elements under usistore in this exact nesting are
            // changed.
            var nodes = _doc.SelectNodes("/addressgroup/addresslist/basepoint/usistore/param");

            foreach (XmlNode node in nodes)
            {
                var innerText = node.InnerText;
                if (string.IsNullOrWhiteSpace(innerText))
                {
                    continue;
                }

                // Only params whose text holds a filename element get the key; other params are
                // written back unchanged.
                if (innerText.Contains("</filename>"))
                {
                    // InnerText is plain text, so the appended element is escaped on write and
                    // stays inside param as embedded XML, like the filename.
                    innerText += $"<niorgmodelapikey>{apiKey}</niorgmodelapikey>";
                }

                node.InnerText = innerText;
            }
        }
    }
}
