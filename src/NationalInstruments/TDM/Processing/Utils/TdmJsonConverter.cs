using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils
{
    /// <summary>
    /// Serializes the JSON objects that the processing services exchange, through Json.NET.
    /// </summary>
    public static class TdmJsonConverter
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
