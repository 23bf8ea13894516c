/*
 * Windows helpers that build "about" JSON from registry values, translate between account names
 * and security identifiers, validate an XML file against an XSD held as a string, and read element
 * values from an XML fragment. Each method is static and stands alone. The lookup and validation
 * methods turn any exception into a false result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;

using System.Xml.Linq;
using System.Xml.Schema;
using System.Security.Principal;
using NationalInstruments.TDM.Processing.Utils.Web;



namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    public static class ProductInfo
    {
        /// <summary>
        /// Always returns 200 and writes the JSON to about. Components appear in the fixed order of
        /// the three registry paths. A missing key, a missing value or a value that is not a string
        /// gives a null ProductName or Version.
        /// </summary>
        public static int GetAbout(string requestUrl, out string about)
        {
            AboutJson aboutJson = new AboutJson();
            aboutJson.Link = requestUrl;
            aboutJson.Copyright = "Copyright 2020 National Instruments Ireland Resources Limited" + "\0";
            aboutJson.Company = "National Instruments Corporation" + "\0";
            aboutJson.Components.Add(new ComponentJson()
            {
                ProductName = Registry.GetValue(SeSiProConfiguration.ApplicationInfrastructureRegistryPath, "ProductName", null) as string,
                Version = Registry.GetValue(SeSiProConfiguration.ApplicationInfrastructureRegistryPath, "Version", null) as string
            });
            aboutJson.Components.Add(new ComponentJson()
            {
                ProductName = Registry.GetValue(SeSiProConfiguration.USIRegistryPath, "ProductName", null) as string,
                Version = Registry.GetValue(SeSiProConfiguration.USIRegistryPath, "Version", null) as string
            });
            aboutJson.Components.Add(new ComponentJson()
            {
                ProductName = Registry.GetValue(SeSiProConfiguration.SUSIRegistryPath, "ProductName", null) as string,
                Version = Registry.GetValue(SeSiProConfiguration.SUSIRegistryPath, "Version", null) as string
            });
            about = aboutJson.ToJson();
            return 200;
        }
    }
    public static class SecurityUtils
    {
        public static bool LookupSidAndAcocunt(string userOrGroup, out string account, out string sidString)
        {
            sidString = string.Empty;
            account = string.Empty;
            try
            {
                var sid = new NTAccount(userOrGroup).Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
                sidString = sid.ToString();
                account = new SecurityIdentifier(sidString).Translate(typeof(NTAccount)).ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A malformed string throws in the SecurityIdentifier constructor, and a SID that maps to
        /// no account throws in Translate. Both cases return false with account left empty.
        /// </summary>
        public static bool LookupAcocuntFromSid(string sidString, out string account)
        {
            account = string.Empty;

            if (string.IsNullOrEmpty(sidString))
            {
                return false;
            }

            try
            {
                var sid = new SecurityIdentifier(sidString);
                account = sid.Translate(typeof(NTAccount)).ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Xml
    {
        public static bool ValidateXml(string xmlFile, string xsd)
        {
            try
            {
                var schemaSet = new XmlSchemaSet();
                schemaSet.Add("", System.Xml.XmlReader.Create(new System.IO.StringReader(xsd)));
                // The handler captures this flag and only errors clear it; warnings are ignored.
                // Because a handler is supplied, validation errors are reported to it instead of
                // being thrown.
                bool valid = true;
                using (var myFileStream = new System.IO.StreamReader(xmlFile))
                {
                    XDocument document = XDocument.Load(myFileStream);
                    document.Validate(schemaSet, (o, e) =>
                    {
                        if (e.Severity == XmlSeverityType.Error)
                            valid = false;
                    });
                }
                return valid;
            }
            catch (Exception)
            {
                // A missing file, malformed XML or an unreadable XSD also return false, the same
                // result as an invalid document.
                return false;
            }
        }

        /// <summary>
        /// Wraps the fragment in a root element so that several top-level siblings can parse. For
        /// each requested name it takes the first match in document order and stores its combined
        /// text, or null if there is no match. For example,
        /// "&lt;a&gt;1&lt;/a&gt;&lt;b&gt;&lt;a&gt;2&lt;/a&gt;&lt;/b&gt;" with ["a","c"] gives a→"1"
        /// and c→null. A repeated name in descendants makes Add throw.
        /// </summary>
        public static Dictionary<string, string> GetDescendatsValuesFromPartialXml(string partialXml, List<String> descendants)
        {
            var descendatsList = new Dictionary<string, string>();
            var doc = XDocument.Load(new System.IO.StringReader("<root>" + partialXml + "</root>"));
            foreach (var descendant in descendants)
            {
                var firstDescendant = doc.Descendants(descendant).FirstOrDefault();
                var firstDescendantValue = firstDescendant?.Value;
                descendatsList.Add(descendant, firstDescendantValue);
            }
            return descendatsList;
        }
    }
}
