/*
 * Runs the Tdm wrapper against a line-based text data format and the registered stub plugins. Each
 * test gets a fresh Tdm and its own temp folder; Dispose releases the Tdm and then deletes the
 * folder with everything in it. Installer.Install must run first so that the library finds its
 * stub directory. Data is one small file whose values cover scalars, arrays, signed bytes, times
 * and waveform properties, and most tests write it anew.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELRAVIK.USI;
using Xunit;

namespace Backend.Tests
{
    public class TdmTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each instance gets a distinct
        /// folder name.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tdm-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Tdm _tdm;

        public TdmTests()
        {
            Installer.Install();
            _tdm = new Tdm(1);
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _tdm.Dispose();
            Directory.Delete(_folder, true);
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Sections [root], [group] and [channel] nest in file order; "key=type:values" gives a
        /// typed value, and a key without a type is text. One value yields a scalar and several
        /// space-separated values yield an array: "int8:-2" reads as sbyte -2, but "int8:-3 5"
        /// reads as sbyte[]. A text value keeps its spaces, so "text:Lab 3" reads as "Lab 3".
        /// </summary>
        private const string Data = @"[root]
name=Run
author=text:Lab 3
[group]
name=Bench
description=Bench data
run=integer:4
ratios=real:0.5 0.25
offsets=int8:-3 5
trim=int8:-2
[channel]
name=Force
wf_samples=integer:4
wf_increment=real:0.1
wf_start_time=time:2026-01-02T03:04:05.5
values=real:1 2 3 4
[channel]
name=Stamp
values=time:2026-01-02T03:04:05.250 2026-01-02T03:04:06
";

        [Fact]
        public void OpenWalksTreeAndReadsPropertiesAndValues()
        {
            int root = _tdm.Open(WriteFile("run.usi", Data), tUsiOpenMode.eUSI_OPENMODE_READONLY);
            // The expected names include description even though the root section sets none, and
            // they come in that order.
            Assert.Equal(new[] { "name", "description", "author" }, _tdm.ElementGetPropertyNames(root));
            Assert.Equal("Lab 3", _tdm.ElementGetPropertyValue(root, "author"));

            int group = Assert.Single(_tdm.ElementGetRelations(root, "groups"));
            Assert.Equal("Bench data", _tdm.ElementGetPropertyValue(group, "description"));
            Assert.Equal(4, _tdm.ElementGetPropertyValue(group, "run"));
            Assert.Equal(new[] { 0.5, 0.25 }, _tdm.ElementGetPropertyValue(group, "ratios"));
            Assert.Equal(new sbyte[] { -3, 5 }, _tdm.ElementGetPropertyValue(group, "offsets"));
            Assert.Equal((sbyte)-2, _tdm.ElementGetPropertyValue(group, "trim"));
            Assert.False(_tdm.ElementDoesPropertyExist(group, "missing"));
            // A missing property returns a bare object instance, not null; Program's Text relies
            // on this to print it as empty.
            Assert.Equal(typeof(object), _tdm.ElementGetPropertyValue(group, "missing").GetType());

            int[] channels = _tdm.ElementGetRelations(group, "channels");
            Assert.Equal(new object[] { "Force", "Stamp" }, channels.Select(c => _tdm.ElementGetPropertyValue(c, "name")));

            _tdm.ChannelGetTypeAndSize(channels[0], out tUsiType type, out ulong size);
            Assert.Equal(tUsiType.eFloat64Usi, type);
            Assert.Equal(4ul, size);
            // Start 1 and count 2 select the second and third values, 2 and 3.
            Assert.Equal(new[] { 2.0, 3.0 }, _tdm.ChannelGetValues(channels[0], 1, 2));
            // Count 10 from index 3 is clipped to the one remaining value, which comes back as a
            // scalar double rather than a one-element array.
            Assert.Equal(4.0, _tdm.ChannelGetValues(channels[0], 3, 10));

            Assert.Equal(new object[] { new DateTime(2026, 1, 2, 3, 4, 5, 250), new DateTime(2026, 1, 2, 3, 4, 6) },
                _tdm.ChannelGetValues(channels[1], 0, 2));
            // Index 3 lies past the two-value Stamp channel, so the read throws.
            Assert.Throws<ApplicationException>(() => _tdm.ChannelGetValues(channels[1], 3, 1));
        }

        [Fact]
        public void WaveFormPropertiesPresentAndAbsent()
        {
            // This overload names the plugin instead of choosing one by extension.
            int root = _tdm.Open(WriteFile("run.usi", Data), "UsiText", tUsiOpenMode.eUSI_OPENMODE_READONLY);
            int[] channels = _tdm.ElementGetRelations(_tdm.ElementGetRelations(root, "groups")[0], "channels");

            // The method returns true when the wf_ properties are present; the unset offset comes
            // back as NaN and the x name defaults to "NoName".
            Assert.True(_tdm.ChannelGetWaveFormProperties(channels[0], out int samples, out double increment, out double offset,
                out string xname, out string xunit, out string pref, out object start));
            Assert.Equal(4, samples);
            Assert.Equal(0.1, increment);
            Assert.True(double.IsNaN(offset));
            Assert.Equal("NoName", xname);
            // The start time keeps the fractional .5 from wf_start_time as 500 milliseconds.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, 500), start);

            Assert.False(_tdm.ChannelGetWaveFormProperties(channels[1], out samples, out increment, out offset,
                out xname, out xunit, out pref, out start));
            Assert.Equal(0, samples);
            Assert.Equal("relative", pref);
        }

        [Fact]
        public void OpenRefusesUnregisteredAndUnreadableFiles()
        {
            // The .xyz extension has no plugin registered. A file lacking a [root] section, a
            // missing file and an unknown plugin name fail too, each with an ApplicationException.
            var noPlugin = Assert.Throws<ApplicationException>(() => _tdm.Open(WriteFile("run.xyz", Data), tUsiOpenMode.eUSI_OPENMODE_READONLY));
            Assert.Contains("No plugin registered", noPlugin.Message);
            var unreadable = Assert.Throws<ApplicationException>(() => _tdm.Open(WriteFile("bad.usi", "[group]\nname=x\n"), tUsiOpenMode.eUSI_OPENMODE_READONLY));
            Assert.Contains("Unable to open store", unreadable.Message);
            Assert.Throws<ApplicationException>(() => _tdm.Open(Path.Combine(_folder, "missing.usi"), tUsiOpenMode.eUSI_OPENMODE_READONLY));
            Assert.Throws<ApplicationException>(() => _tdm.Open(WriteFile("run.usi", Data), "NoSuchPlugin", tUsiOpenMode.eUSI_OPENMODE_READONLY));
        }

        [Fact]
        public void AutoInitCleansUpOnDispose()
        {
            Assert.Null(Record.Exception(() => new AutoInit().Dispose()));
        }

        [Fact]
        public void OpenConfigAndCloseReleaseTheKeys()
        {
            // Only one config can be open per instance, and a second OpenConfig throws until Close
            // releases the first.
            int config = _tdm.OpenConfig();
            Assert.NotEqual(0, config);
            Assert.Throws<ApplicationException>(() => _tdm.OpenConfig());
            _tdm.Close();
            int root = _tdm.Open(WriteFile("run.usi", Data), tUsiOpenMode.eUSI_OPENMODE_READONLY);
            _tdm.Close();
            // Close also invalidates handles from Open, so using the old root afterwards throws.
            Assert.Throws<ApplicationException>(() => _tdm.ElementGetPropertyNames(root));
        }

        [Fact]
        public void GetDataPluginsListsTheRegisteredOnes()
        {
            DataPlugin[] all = _tdm.GetDataPlugins(false, new List<string>());
            Assert.Equal(new[] { "UsiText", "UsiDocument" }, all.Select(p => p.name));
            Assert.Equal(new[] { "usi", "txt" }, all[0].extensions);
            Assert.Equal("1.0", all[0].version);
            Assert.False(all[0].isDocumentPlugin);
            Assert.True(all[1].isDocumentPlugin && all[1].isProtected);
            // With false, icons are not loaded and stay null.
            Assert.Null(all[0].icon);

            DataPlugin[] filtered = _tdm.GetDataPlugins(true, new List<string> { "UsiText" });
            DataPlugin text = Assert.Single(filtered);
            // With true and a name filter, only the listed plugin is returned, and its icon holds
            // the bytes of usitext.ico from the stub folder.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Installer.StubsDirectory, "usi", "usitext.ico")), text.icon);
            // Filter names that match no registered plugin are dropped without an error.
            Assert.Equal(new[] { "UsiText" }, _tdm.GetDataPlugins(false, new List<string> { "UsiText", "UsiSystem" }).Select(p => p.name));
        }

        [Fact]
        public void ExportDataPluginsWritesTheNamedOnes()
        {
            string target = Path.Combine(_folder, "export.uri");
            // Only the named plugins are written, and true adds an encryptscripts=1 line.
            _tdm.ExportDataPlugins(target, new[] { "UsiDocument" }, true);
            string text = File.ReadAllText(target);
            Assert.Contains("[UsiDocument]", text);
            Assert.DoesNotContain("[UsiText]", text);
            Assert.Contains("encryptscripts=1", text);
            // A target inside a missing directory throws rather than creating the folder.
            Assert.Throws<ApplicationException>(() => _tdm.ExportDataPlugins(Path.Combine(_folder, "missing", "export.uri"), new[] { "UsiText" }, false));
        }

        [Fact]
        public void CreateUriStringHoldsTheStoreDefinitions()
        {
            var stores = new[]
            {
                new StoreDefinition { name = "first", parameter = "<file>a.usi</file>", dataPluginName = "UsiText" },
                new StoreDefinition { name = "second", parameter = "b", dataPluginName = "UsiDocument" }
            };
            string uri = _tdm.CreateUriString(new[] { "UsiText" }, stores, false);
            Assert.Contains("[UsiText]", uri);
            // Each store definition comes out as name, parameter and dataplugin lines joined with
            // "\n", and a parameter keeps its markup.
            Assert.Contains("name=first\nparameter=<file>a.usi</file>\ndataplugin=UsiText", uri);
            Assert.Contains("name=second\nparameter=b\ndataplugin=UsiDocument", uri);
        }
    }
}
