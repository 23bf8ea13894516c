using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Represents information about a service.
    /// </summary>
    public class AboutJson : ExchangeJson
    {
        /// <summary>
        /// copyright information.
        /// </summary>
        [JsonProperty("copyright")]
        public string Copyright { get; set; }

        /// <summary>
        /// company information.
        /// </summary>
        [JsonProperty("company")]
        public string Company { get; set; }

        /// <summary>
        /// components of the product.
        /// </summary>
        [JsonProperty("components")]
        public List<ComponentJson> Components { get; set; }


        [JsonConstructor]
        public AboutJson()
        {
            // Kind identifies the payload type to the receiver and is set before any JSON values
            // are applied.
            Kind = "About";
            // Starts with an empty list so callers can add components without a null check.
            this.Components = new List<ComponentJson>();
        }
    }

    /// <summary>
    /// Represents a components that makes up a product.
    /// </summary>
    public class ComponentJson
    {
        /// <summary>
        /// product name
        /// </summary>
        [JsonProperty("productname")]
        public string ProductName { get; set; }

        /// <summary>
        /// version
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
