/*
 * Wraps one error message under the JSON key errortext.
 */
using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class ErrorText
	{
		[JsonConstructor]
		public ErrorText()
		{
		}
		[JsonProperty("errortext")]
		public string Text
		{
			get;
			set;
		}

		/// <summary>
		/// Calls JsonConvert directly with indented output instead of the TdmJsonConverter that
		/// ProcessingException uses.
		/// </summary>
		public string SerializeToJson()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}
	}
}
