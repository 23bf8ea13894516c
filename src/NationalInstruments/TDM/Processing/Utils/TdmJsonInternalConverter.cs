using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils
{
    /// <summary>
    /// Serializes internal settings objects, through Json.NET.
    /// </summary>
    public static class TdmJsonInternalConverter
    {
        public static string SerializeObject<T>(T value)
        {
            return JsonConvert.SerializeObject(value, typeof(T), null);
        }
    }
}
