/*
 * Describes a file download for the wire: both constructors set kind to "FileDownload", and the
 * two-argument one stores the link and derives DownloadLink from it, while the parameterless one
 * serves JSON deserialization.
 */
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils.Web;
using System;

namespace NationalInstruments.TDM.DataFinder.NodeAgentService.JsonExchangeObjects
{
    /// <summary>
    /// Represents the FileDownload information sent over the wire.
    /// </summary>
    public class FileDownloadJson : ExchangeJson
    {
        [JsonProperty("downloadlink")]
        public string DownloadLink { get; private set; }

        [JsonConstructor]
        public FileDownloadJson()
        {
            Kind = "FileDownload";
        }
        public FileDownloadJson(string link, string downloadUrl)
        {

            Kind = "FileDownload";
            Link = link;

            Uri ub = new Uri(link);
            // Only the scheme, host and port come from link; its path and query are dropped and
            // downloadUrl becomes the path.
            UriBuilder uriBuilder = new UriBuilder(ub.Scheme, ub.Host, ub.Port, downloadUrl);
            DownloadLink = uriBuilder.ToString();
        }
    }
}
