/*
 * xUnit tests for a utility library: hash-keyed XML address groups, self-deleting temp files and
 * folders, an XML parameter parser with encrypted passwords, token encoding and decoding with a
 * stored secret, MD5 hashing, zip packages, process launching and INI reading. xUnit builds a new
 * instance of the class for each test, so the constructor runs Installer.Install before every
 * test, ahead of any use of Installer.CachePath or Installer.InfrastructurePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Xml;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Utils;
using Xunit;

namespace Backend.Tests
{
    public class UtilsTests
    {
        public UtilsTests()
        {
            Installer.Install();
        }

        [Fact]
        public void AbsKeyHashAndSecurityToken()
        {
            // The '&' in the file name must be escaped in XML, so parsing ToString output here and
            // in the next test also checks that escaping.
            var key = new AbsKey(AbsKey.CreateAbsFromFileNameAndDataPlugin(@"C:\data\a&b.tdms", "TDMS"));
            // The hash is 32 lowercase hex digits, which is 128 bits.
            Assert.Matches("^[0-9a-f]{32}$", key.Hash);
            // Reading the token before any value is set throws rather than returning null or
            // empty.
            Assert.Throws<ArgumentException>(() => key.SecurityToken);

            key.SecurityToken = "first";
            Assert.Equal("first", key.SecurityToken);
            key.SecurityToken = "second";
            Assert.Equal("second", key.SecurityToken);
            // Setting the token twice replaces the value instead of adding a second node.
            Assert.Single(Document(key).SelectNodes("/addressgroup/securitytoken"));

            // The same file name and plugin give the same hash, so the hash is derived from these
            // inputs rather than generated per instance.
            var other = new AbsKey(AbsKey.CreateAbsFromFileNameAndDataPlugin(@"C:\data\a&b.tdms", "TDMS"));
            Assert.Equal(key.Hash, other.Hash);
            Assert.NotEqual(key.Hash, new AbsKey(AbsKey.CreateAbsFromFileNameAndDataPlugin(@"C:\data\c.tdms", "TDMS")).Hash);
        }

        [Fact]
        public void AbsKeyNamesTheFileAndTakesAnApiKey()
        {
            var key = new AbsKey(AbsKey.CreateAbsFromFileNameAndDataPlugin(@"C:\data\a&b.tdms", "TDMS"));
            key.AddAPIKey("k1");
            XmlDocument doc = Document(key);
            Assert.Equal("TDMS", doc.SelectSingleNode("//usistore/type").InnerText);
            var param = new XmlDocument();
            // The param element's text is itself escaped XML with no single root, so it is wrapped
            // in a root element before parsing.
            param.LoadXml("<param>" + doc.SelectSingleNode("//usistore/param").InnerText + "</param>");
            Assert.Equal(@"C:\data\a&b.tdms", param.SelectSingleNode("/param/filename").InnerText);
            Assert.Equal("k1", param.SelectSingleNode("/param/niorgmodelapikey").InnerText);
        }

        /// <summary>
        /// Parses the key's ToString output so tests can query it with XPath.
        /// </summary>
        private static XmlDocument Document(AbsKey key)
        {
            var doc = new XmlDocument();
            doc.LoadXml(key.ToString());
            return doc;
        }

        [Fact]
        public void AutoTempFileIsDeletedOnDispose()
        {
            string path;
            using (var file = new AutoTempFile())
            {
                path = file.Filepath;
                // Temp files are placed in the NodeTemp folder under Installer.CachePath.
                Assert.Equal(Path.Combine(Installer.CachePath, "NodeTemp"), Path.GetDirectoryName(path));
                File.WriteAllText(path, "x");
                string other = Path.Combine(Installer.CachePath, "NodeTemp", "other.bin");
                File.WriteAllText(other, "y");
                // Attaching to another file deletes the file the object held before, and the
                // object now owns the new one, so path is switched to check that disposal removes
                // it.
                file.AttacheToExistingTempFile(other);
                Assert.False(File.Exists(path));
                path = other;
                // The asserted message is exact, with no path between "File" and "does".
                var ex = Assert.Throws<ProcessingException>(() => file.AttacheToExistingTempFile(other + ".missing"));
                Assert.Equal("File  does not exist.", ex.Message);
            }
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void AutoTempFolderIsDeletedWithItsContent()
        {
            string path;
            using (var folder = new AutoTempFolder())
            {
                path = folder.Path;
                Directory.CreateDirectory(Path.Combine(path, "sub"));
                File.WriteAllText(Path.Combine(path, "sub", "a.txt"), "a");
                // The read-only file is nested in a subfolder, yet disposal must still remove the
                // whole tree.
                File.SetAttributes(Path.Combine(path, "sub", "a.txt"), FileAttributes.ReadOnly);
                // Without the second argument, an existing folder is rejected.
                var ex = Assert.Throws<ProcessingException>(() => new AutoTempFolder(path));
                Assert.Equal($"Folder '{path}' does already exist.", ex.Message);
            }
            Assert.False(Directory.Exists(path));

            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "old.txt"), "old");
            // Passing true accepts an existing folder and empties it first, so old.txt is gone.
            using (var folder = new AutoTempFolder(path, true))
            {
                Assert.Empty(Directory.GetFileSystemEntries(path));
            }
        }

        [Fact]
        public void XmlParamParserReadsTagsAndPasswords()
        {
            // c="1" marks a value produced by CryptPassword.Encrypt; c="0" marks plain text that
            // GetPassword returns unchanged.
            string xml = $"<user>bob</user><pw c=\"1\">{CryptPassword.Encrypt("secret")}</pw><plain c=\"0\">text</plain><item>a</item><item><b>x</b></item>";
            var parser = new XMLParamParser(xml);
            Assert.Equal("bob", parser.GetTagValue("user"));
            Assert.Equal(string.Empty, parser.GetTagValue("missing"));
            // GetTagListValues yields inner text ("x"), while GetTagListXml yields inner markup
            // ("<b>x</b>").
            Assert.Equal(new[] { "a", "x" }, parser.GetTagListValues("item"));
            Assert.Equal(new[] { "a", "<b>x</b>" }, parser.GetTagListXml("item"));
            Assert.Equal("secret", parser.GetPassword("pw"));
            Assert.Equal("text", parser.GetPassword("plain"));
            // A missing tag gives an empty string, not null, for both plain values and passwords.
            Assert.Equal(string.Empty, parser.GetPassword("missing"));
        }

        [Fact]
        public void JwtRoundTripAndRejections()
        {
            byte[] secret = Encoding.ASCII.GetBytes("secret");
            string token = Jwt.Encode(new Dictionary<string, object> { { Jwt.PayloadKeySid, "S-1" }, { "n", 5 } }, secret);
            Dictionary<string, object> payload = Jwt.Decode(token, secret);
            Assert.Equal("S-1", payload[Jwt.PayloadKeySid]);
            // The int 5 comes back as the long 5L, so callers must not cast payload numbers to int
            // directly.
            Assert.Equal(5L, payload["n"]);

            Assert.Throws<AuthenticationException>(() => Jwt.Decode(token, Encoding.ASCII.GetBytes("other")));
            // A token with two segments instead of three is rejected as malformed.
            Assert.Throws<ArgumentException>(() => Jwt.Decode("a.b", secret));
            string[] parts = token.Split('.');
            // The header is replaced by {"alg":"none"}, Base64-encoded with padding trimmed, while
            // the payload and signature stay the same. Decode must still reject it.
            string none = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"alg\":\"none\"}")).TrimEnd('=');
            Assert.Throws<NotSupportedException>(() => Jwt.Decode(none + "." + parts[1] + "." + parts[2], secret));
        }

        [Fact]
        public void JwtSecretIsKeptInTheInfrastructureDirectory()
        {
            // The secret is 64 bytes kept in SecurityToken.key, and Assert.Same shows later reads
            // return the same cached array.
            byte[] secret = Jwt.Secret;
            Assert.Equal(Path.Combine(Installer.InfrastructurePath, "SecurityToken.key"), Jwt.SecretKeyPath);
            Assert.Equal(64, secret.Length);
            Assert.Equal(secret, File.ReadAllBytes(Jwt.SecretKeyPath));
            Assert.Same(secret, Jwt.Secret);
        }

        [Fact]
        public void Md5OfFilesAndFolders()
        {
            using (var folder = new AutoTempFolder())
            {
                string a = Path.Combine(folder.Path, "a.txt");
                File.WriteAllText(a, "abc");
                // "abc" is the standard MD5 test vector, and the result is lowercase hex.
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Util.GetMd5HashOfFile(a));
                // Verification ignores case, and comparison also trims spaces.
                Assert.True(Md5Util.VerifyMd5Hash(a, "900150983CD24FB0D6963F7D28E17F72"));
                Assert.True(Md5Util.CompareMd5Hashes(" ABC ", "abc"));

                string hash = Md5Util.GetMd5HashOfFolder(folder.Path, null);
                // The folder hash depends on the salt, and after the rename, on file names, not
                // only on content.
                Assert.NotEqual(hash, Md5Util.GetMd5HashOfFolder(folder.Path, "salt"));
                File.Move(a, Path.Combine(folder.Path, "b.txt"));
                Assert.NotEqual(hash, Md5Util.GetMd5HashOfFolder(folder.Path, null));

                Md5Util.WriteMd5InfoFolder(folder.Path, hash);
                Assert.Equal(hash, Md5Util.ReadMd5InfoFileFromFolder(folder.Path));
                // A missing info file gives null.
                Assert.Null(Md5Util.ReadMd5InfoFile(Path.Combine(folder.Path, "none.info")));
            }
        }

        [Fact]
        public void ZipPackagesAreMadeAndExpanded()
        {
            using (var folder = new AutoTempFolder())
            {
                string source = Path.Combine(folder.Path, "source");
                Directory.CreateDirectory(Path.Combine(source, "sub"));
                File.WriteAllText(Path.Combine(source, "a.txt"), "top");
                File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "below");
                File.WriteAllText(Path.Combine(source, "sub", "c.log"), "skipped");
                string package = Path.Combine(folder.Path, "package.zip");

                // CreatePackage returns 0 on success and -1 if the package already exists, unless
                // overwrite is passed as true.
                Assert.Equal(0, ZipContainer.CreatePackage(source, package));
                Assert.Equal(-1, ZipContainer.CreatePackage(source, package));
                Assert.Equal(0, ZipContainer.CreatePackage(source, package, true));

                string expanded = Path.Combine(folder.Path, "expanded");
                Assert.Equal(0, ZipContainer.ExpandPackage(package, expanded));
                Assert.Equal("below", File.ReadAllText(Path.Combine(expanded, "sub", "b.txt")));
                // The hash of the zip's content equals the folder hash of the source, including
                // c.log, so both hash the same names and bytes.
                Assert.Equal(Md5Util.GetMd5HashOfFolder(source, null), Md5Util.GetMd5HashOfZipFileContent(package));
                // A missing package gives -1 instead of an exception.
                Assert.Equal(-1, ZipContainer.ExpandPackage(Path.Combine(folder.Path, "none.zip"), expanded));

                Assert.Equal("top", ZipContainer.GetSerializedFileFromPackage(package, "a.txt"));
                // A missing entry gives an empty string.
                Assert.Equal(string.Empty, ZipContainer.GetSerializedFileFromPackage(package, "none.txt"));

                string extracted = Path.Combine(folder.Path, "extracted");
                // Only entries under "sub" are extracted, keeping their "sub" folder. The
                // extension set is given without a dot, and "log" excludes c.log.
                ZipContainer.ExtractDirectory(package, "sub", new HashSet<string> { "log" }, extracted);
                Assert.Equal(new[] { "b.txt" }, Directory.GetFiles(Path.Combine(extracted, "sub")).Select(Path.GetFileName));
                Assert.False(File.Exists(Path.Combine(extracted, "a.txt")));
                // A second extraction into the same target throws IOException instead of
                // overwriting.
                Assert.Throws<IOException>(() => ZipContainer.ExtractDirectory(package, "sub", new HashSet<string>(), extracted));

                string entry = Path.Combine(folder.Path, "a.txt");
                ZipContainer.ExtractEntryToFile(package, "a.txt", entry);
                Assert.Equal("top", File.ReadAllText(entry));
                // ExtractEntryToFile also throws when the target file already exists.
                Assert.Throws<IOException>(() => ZipContainer.ExtractEntryToFile(package, "a.txt", entry));
            }
        }

        [Fact]
        public void AddFolderNamesAMissingFolder()
        {
            using (var folder = new AutoTempFolder())
            using (var zip = new ZipContainer(Path.Combine(folder.Path, "p.zip"), true))
            {
                string missing = Path.Combine(folder.Path, "missing");
                // The overload without a compression level reports the path in its message, while
                // the one with CompressionLevel reports outpath.
                var ex = Assert.Throws<ProcessingException>(() => zip.AddFolder(folder.Path, missing));
                Assert.Contains($"path = '{missing}'", ex.Message);
                ex = Assert.Throws<ProcessingException>(() => zip.AddFolder(folder.Path, missing, System.IO.Compression.CompressionLevel.Fastest));
                Assert.Contains($"outpath = '{folder.Path}'", ex.Message);
            }
        }

        [Fact]
        public void ProcessUtilRunsProcesses()
        {
            // The exit code of /bin/sh is returned, here 3, so these tests need a Unix-like shell.
            Assert.Equal(3, ProcessUtil.CreateProcessAndWait("/bin/sh", "-c \"exit 3\""));
            bool exited = false;
            // The callback runs on exit, and the flag is polled for up to 5000 ms rather than
            // checked once after WaitForExit.
            using (var process = ProcessUtil.CreateProcess("/bin/sh", "-c true", (s, e) => exited = true, true))
            {
                process.WaitForExit();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => exited, 5000));
            }
        }

        [Fact]
        public void IniFileReaderReadsValues()
        {
            using (var file = new AutoTempFile())
            {
                // Lookup is limited to the named section, matches section and key names
                // case-insensitively, and trims the value. Key=no in [Other] is never returned,
                // and a missing key gives an empty string.
                File.WriteAllText(file.Filepath, "[Other]\nKey=no\n[Section]\n key = value one \n");
                Assert.Equal("value one", IniFileReader.ReadValue("section", "KEY", file.Filepath));
                Assert.Equal(string.Empty, IniFileReader.ReadValue("Section", "Missing", file.Filepath));
            }
        }
    }
}
