/*
 * Checks the configuration, about, account, XML and time helpers against the registry values that
 * Installer writes. The constructor calls Installer.Install, so those values exist before any test
 * reads them. The expected values are the folders and versions that Installer registers, which
 * makes each assertion a trace from a registry entry to a helper's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            // xUnit builds a new instance for each test, but Install only triggers a static
            // constructor, so the registry is written once per process.
            Installer.Install();
        }

        [Fact]
        public void DirectoriesFromTheRegistry()
        {
            // The temp folder is the registered cache path plus the subfolder, and the next line
            // expects the helper to have created it.
            Assert.Equal(Path.Combine(Installer.CachePath, "sub"), SeSiProConfiguration.GetApplicationTempDirectory("sub"));
            Assert.True(Directory.Exists(Path.Combine(Installer.CachePath, "sub")));
            Assert.Equal(Installer.InfrastructurePath, SeSiProConfiguration.GetApplicationInfrastructureDirectory());
        }

        [Fact]
        public void EngineDirectoryByVersion()
        {
            Assert.Equal(Installer.EnginePath, SeSiProConfiguration.GetSusiEngineDirectory("20.0.0.0"));
            Assert.Equal(Installer.EnginePath, SeSiProConfiguration.GetSusiEngineDirectory("19.5"));
            // Below 19.5 the lookup uses the "16.0" subkey, which Installer registers; 19.4 finds
            // no such key and gives null.
            Assert.Equal(Installer.OldEnginePath, SeSiProConfiguration.GetSusiEngineDirectory("16.0.2.4"));
            Assert.Null(SeSiProConfiguration.GetSusiEngineDirectory("19.4"));
            // A version that does not parse gives null rather than throwing.
            Assert.Null(SeSiProConfiguration.GetSusiEngineDirectory("x.1"));
        }

        [Fact]
        public void AboutListsTheRegisteredComponents()
        {
            // The status code is returned and the JSON body comes back through the out parameter;
            // the request URL is echoed as "link".
            Assert.Equal(200, ProductInfo.GetAbout("http://host/about", out string about));
            JObject json = JObject.Parse(about);
            Assert.Equal("http://host/about", (string)json["link"]);
            // Components come in registration order: the infrastructure product first, then the
            // core whose version Installer set to 20.1.0.
            Assert.Equal("Infrastructure", (string)json["components"][0]["productname"]);
            Assert.Equal("20.1.0", (string)json["components"][1]["version"]);
            // A third component for which Installer wrote no product name serializes that field as
            // JSON null.
            Assert.Equal(JTokenType.Null, json["components"][2]["productname"].Type);
        }

        [Fact]
        public void SecurityUtilsTranslatesWellKnownAccounts()
        {
            Assert.True(SecurityUtils.LookupSidAndAcocunt(@"BUILTIN\Administrators", out string account, out string sid));
            Assert.Equal("S-1-5-32-544", sid);
            // The round trip expects the reverse lookup to return the same account text as the
            // forward lookup.
            Assert.True(SecurityUtils.LookupAcocuntFromSid(sid, out string back));
            Assert.Equal(account, back);
            // Unknown accounts, empty SIDs and malformed SIDs all return false instead of
            // throwing.
            Assert.False(SecurityUtils.LookupSidAndAcocunt("no such account", out account, out sid));
            Assert.False(SecurityUtils.LookupAcocuntFromSid("", out account));
            Assert.False(SecurityUtils.LookupAcocuntFromSid("not a sid", out account));
        }

        [Fact]
        public void XmlHelpers()
        {
            const string xsd = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"a\" type=\"xs:int\"/></xs:schema>";
            using (var file = new AutoTempFile())
            {
                File.WriteAllText(file.Filepath, "<a>1</a>");
                Assert.True(Xml.ValidateXml(file.Filepath, xsd));
                File.WriteAllText(file.Filepath, "<a>one</a>");
                // The schema types a as xs:int, so "one" fails; validation failure is reported as
                // false.
                Assert.False(Xml.ValidateXml(file.Filepath, xsd));
            }
            // The input has two top-level elements; b is found nested inside a, and a name with no
            // match is still a key, with a null value.
            Dictionary<string, string> values = Xml.GetDescendatsValuesFromPartialXml("<a><b>1</b></a><c>2</c>", new List<string> { "b", "c", "d" });
            Assert.Equal("1", values["b"]);
            Assert.Equal("2", values["c"]);
            Assert.Null(values["d"]);
        }

        [Fact]
        public void TimeConversions()
        {
            Assert.Equal("1492-10-12T12:08:50Z", TimeConverter.ToString(new DateTime(1492, 10, 12, 12, 8, 50)));
            // The fraction appears only when it is non-zero, with trailing zeros dropped: 250 ms
            // prints as .25.
            Assert.Equal("1492-10-12T12:08:50.25Z", TimeConverter.ToString(new DateTime(1492, 10, 12, 12, 8, 50, 250)));

            DateTime utc = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            DateTime local = TimeConverter.ToLocalDateTime("2026-01-02T03:04:05Z");
            // The Z-suffixed string is parsed as UTC and returned converted to local time, so
            // converting it back must give the UTC value.
            Assert.Equal(DateTimeKind.Local, local.Kind);
            Assert.Equal(utc, local.ToUniversalTime());
            Assert.Equal(utc.ToLocalTime(), DateTime.Parse(TimeConverter.ToIsoString(utc)));

            long seconds = TimeConverter.GetUsiTimeSecondsFromDateTime(utc);
            // The USI seconds round trip returns local time, not the UTC instant it started from.
            Assert.Equal(utc.ToLocalTime(), TimeConverter.GetDateTimeFromUsiTimeSeconds(seconds));
        }

        [Fact]
        public void ToLocalDateTimeNamesTheBadInput()
        {
            var ex = Assert.Throws<ProcessingException>(() => TimeConverter.ToLocalDateTime("not a time"));
            // The message quotes both the rejected input and the expected custom format string.
            Assert.Equal("Date and time value \"not a time\" is not in the expected format: \"yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFF'Z'\".", ex.Message);
        }
    }
}
