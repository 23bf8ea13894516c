/*
 * Checks how the processing and node-agent types turn into JSON. It covers exception payloads,
 * HTTP error bodies, status collections with optional fields, exchange objects, and UUID parsing.
 * Each test builds its objects directly, serializes or parses them, and compares fields or the
 * exact JSON text, so these tests fix field names, order and defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.TDM.DataFinder.NodeAgentService.JsonExchangeObjects;
using NationalInstruments.TDM.Processing.Utils.DataNavigator;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.SystemStatus;
using NationalInstruments.TDM.Processing.Utils.Web;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    public class JsonTests
    {
        [Fact]
        public void ProcessingExceptionToJson()
        {
            // The arguments run category, name, info and inner exception.
            var ex = new ProcessingException("Cat", "Nm", "info", new Exception("outer", new Exception("inner")));
            JObject json = JObject.Parse(ex.ToJson());
            Assert.Equal(ex.ErrorGuid.ToString(), (string)json["ErrorGuid"]);
            Assert.Equal("Nm", (string)json["Name"]);
            Assert.Equal("Cat", (string)json["Category"]);
            // Info comes from the innermost exception's message, "inner", rather than the "info"
            // argument.
            Assert.Equal("inner", (string)json["Info"]);
            // CallingMethod is expected to name the test method that constructed the exception.
            Assert.Equal(nameof(ProcessingExceptionToJson), (string)json["CallingMethod"]);
            Assert.StartsWith("InternalException,", (string)json["DebugInfo"]);
            Assert.Contains("outer", (string)json["DebugInfo"]);

            JObject plain = JObject.Parse(new ProcessingException(null, null, "").ToJson());
            // Null name and category and an empty info all become "N/A", as does DebugInfo when
            // there is no inner exception.
            Assert.Equal(new[] { "N/A", "N/A", "N/A", "N/A" }, new[] { "Name", "Category", "Info", "DebugInfo" }.Select(k => (string)plain[k]));
        }

        [Fact]
        public void ErrorJsonFromTheThreeKindsOfException()
        {
            ErrorJson.CreateErrorJsonFromException(new WebServiceRequestException(404, "not here"), out int status, out string json);
            Assert.Equal(404, status);
            // A WebServiceRequestException keeps its own status, and the body holds only
            // httpstatus and message, in that order.
            Assert.Equal("{\"httpstatus\":404,\"message\":\"not here\"}", json);

            ErrorJson.CreateErrorJsonFromException(new ProcessingClientException("bad input"), out status, out json);
            // A ProcessingClientException maps to 500 and passes its message through unchanged.
            Assert.Equal(500, status);
            Assert.Equal("bad input", (string)JObject.Parse(json)["message"]);

            ErrorJson.CreateErrorJsonFromException(new InvalidOperationException("boom"), out status, out json);
            Assert.Equal(500, status);
            // Any other exception maps to 500, with its message prefixed by "Unexpected error
            // \nDetails: ".
            Assert.Equal("Unexpected error \nDetails: boom", (string)JObject.Parse(json)["message"]);
        }

        [Fact]
        public void DictionaryGetValueThrowsForAMissingKey()
        {
            // A true condition returns without effect; false throws a ProcessingException with the
            // category and a message quoting the key.
            ExceptionGenerator.DictionaryGetValue(true, "Cat", "key");
            var ex = Assert.Throws<ProcessingException>(() => ExceptionGenerator.DictionaryGetValue(false, "Cat", "key"));
            Assert.Equal("Cat", ex.Category);
            Assert.Equal("Unknown resource 'key'.", ex.Message);
        }

        [Fact]
        public void StatusJsonOrdersPropertiesAndLeavesEmptyListsOut()
        {
            var collection = new ElementCollection();
            collection.Folders.Add(new ElementFolder { ID = 1, Name = "f", Path = "/f" });
            var file = new ElementFile { ID = 2, Name = "a", FileStates = new ElementFileStates(false) };
            file.DataPlugins.Add(new ElementDataPlugin(false) { Name = "p" });
            collection.Files.Add(file);

            JObject json = JObject.Parse(collection.SerializeToJson());
            // The DataPlugins list is still empty, so it is left out, and folders comes before
            // files.
            Assert.Equal(new[] { "folders", "files" }, json.Properties().Select(p => p.Name));
            // Each folder starts with type, elemid, name and path in that order, and type holds
            // the enum name "eFolder".
            Assert.Equal(new[] { "type", "elemid", "name", "path" }, ((JObject)json["folders"][0]).Properties().Take(4).Select(p => p.Name));
            Assert.Equal("eFolder", (string)json["folders"][0]["type"]);
            JObject fileJson = (JObject)json["files"][0];
            // With the false flag, the file states and plugin omit their optional fields, and the
            // unset service properties are left out.
            Assert.Null(fileJson["fileserviceproperties"]);
            Assert.Null(fileJson["filestates"]["hasstatusvnvinvalid"]);
            Assert.Null(fileJson["dataplugins"][0]["errortext"]);
            Assert.Null(fileJson["dataplugins"][0]["datapreprocessorproperties"]);

            // With the true flags and a filled list, those fields appear: hasstatusvnvinvalid as
            // false, and errortext alongside an errorguid.
            file.FileStates = new ElementFileStates(true);
            file.FileServiceProperties = new List<AdditionalProperty> { new AdditionalProperty { name = "n", value = "v" } };
            collection.DataPlugins.Add(new ElementDataPlugin(true) { ErrorText = "failed" });
            json = JObject.Parse(collection.SerializeToJson());
            // Once the top-level plugin list is non-empty it is written last, after folders and
            // files.
            Assert.Equal("dataplugins", json.Properties().Last().Name);
            Assert.Equal("failed", (string)json["dataplugins"][0]["errortext"]);
            Assert.NotNull(json["dataplugins"][0]["errorguid"]);
            Assert.NotNull(json["dataplugins"][0]["datapreprocessorproperties"]);
            Assert.False((bool)json["files"][0]["filestates"]["hasstatusvnvinvalid"]);
            Assert.Equal("v", (string)json["files"][0]["fileserviceproperties"][0]["value"]);
        }

        [Fact]
        public void ExchangeObjects()
        {
            // NewFromJson reads camelCase keys, and Kind reports the class name.
            DirectFileExchangeJson direct = DirectFileExchangeJson.NewFromJson("{\"link\":\"l\",\"fileName\":\"a.txt\",\"payloadBase64\":\"QQ==\"}");
            Assert.Equal("a.txt", direct.FileName);
            Assert.Equal("QQ==", direct.PayloadBase64);
            Assert.Equal("DirectFileExchangeJson", direct.Kind);
            Assert.Equal("a.txt", (string)JObject.Parse(direct.ToJson())["fileName"]);

            var download = new FileDownloadJson("http://host:8080/x/y?q=1", "/files/a.bin");
            JObject json = JObject.Parse(download.ToJson());
            // The download link keeps the scheme, host and port of the request URL, drops its path
            // and query, and appends the file path.
            Assert.Equal("http://host:8080/files/a.bin", (string)json["downloadlink"]);
            Assert.Equal("FileDownload", (string)json["kind"]);

            JObject about = JObject.Parse(new AboutJson { Company = "c" }.ToJson());
            Assert.Equal("About", (string)about["kind"]);
            // A new AboutJson serializes components as an empty array, not null.
            Assert.Empty(about["components"]);

            var settings = new ExportSettingsInternal { FileExpiration = 1, Timeout = 2, NumberOfConcurrentRequests = 3, ExportLimit = 4 };
            // The internal settings keep PascalCase names in declaration order, unlike the
            // camelCase exchange objects.
            Assert.Equal("{\"FileExpiration\":1,\"Timeout\":2,\"NumberOfConcurrentRequests\":3,\"ExportLimit\":4}", settings.ToJson());
        }

        [Fact]
        public void ParseUuid()
        {
            Guid id = Guid.NewGuid();
            Assert.Equal(id, PropertyParser.ParseUuid(id.ToString()));
            // An empty string gives Guid.Empty rather than an error.
            Assert.Equal(Guid.Empty, PropertyParser.ParseUuid(""));
            var ex = Assert.Throws<WebServiceRequestException>(() => PropertyParser.ParseUuid("bad"));
            // A malformed UUID is reported as status 404, with a message that quotes the value.
            Assert.Equal(404, ex.Status);
            Assert.Equal("The value of the \"bad\" property must be a valid UUID.", ex.Message);
        }
    }
}
