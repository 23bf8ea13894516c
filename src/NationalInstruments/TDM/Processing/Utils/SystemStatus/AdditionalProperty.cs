/*
 * Holds one name/value string pair under the JSON keys name and value, as listed in
 * ElementFile.FileServiceProperties.
 */
using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class AdditionalProperty
	{
		[JsonConstructor]
		public AdditionalProperty()
		{
		}

		[JsonProperty("name")]
		public string name
		{
			get;
			set;
		}

		[JsonProperty("value")]
		public string value
		{
			get;
			set;
		}
	}
}
