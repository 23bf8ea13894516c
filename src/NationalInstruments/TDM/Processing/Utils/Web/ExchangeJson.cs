using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Represents a data transfer object that can safely be serialized and
    /// sent over the wire.
    /// 
    /// Don't add complex members, because members types may change between different versions.
    /// </summary>
    public class ExchangeJson
    {
        /// <summary>
        /// link to the shared object
        /// </summary>
        [JsonProperty("link")]
        public string Link { get; set; }

        /// <summary>
        /// type of the shared object
        /// </summary>
        [JsonProperty("kind")]
        public string Kind { get; set; }

        /// <summary>
        /// Returns a json string that describes this instance.
        /// </summary>
        public string ToJson()
        {
            // All exchange objects share this serializer, so Link and Kind are always written
            // alongside subclass members.
            return TdmJsonConverter.SerializeObject(this);
        }
    }

    /// <summary>
    /// Represents a data transfer object to transferr a file.
    /// 
    /// </summary>
    public class DirectFileExchangeJson : ExchangeJson
    {
        [JsonConstructor]
        public DirectFileExchangeJson()
        {
            // Kind carries the class name so the receiver can tell this payload apart from other
            // exchange objects.
            Kind = "DirectFileExchangeJson";
        }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// File content as a Base64 string, since JSON has no binary type.
        /// </summary>
        [JsonProperty("payloadBase64")]
        public string PayloadBase64 { get; set; }

        public static DirectFileExchangeJson NewFromJson(string json)
        {
            return TdmJsonConverter.DeserializeObject<DirectFileExchangeJson>(json);
        }
    }
}
