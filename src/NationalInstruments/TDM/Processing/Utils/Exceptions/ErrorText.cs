/*
 * Carries the fields of a processing error as strings for ProcessingException.ToJson to serialize,
 * with each JSON key fixed to the property name.
 */
using Newtonsoft.Json;


namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
	public class ErrorText
	{
		[JsonConstructor]
		public ErrorText()
		{
		}

		/// <summary>
		/// Holds the Guid as text, because ProcessingException.ToJson fills it with Guid.ToString.
		/// </summary>
		[JsonProperty("ErrorGuid")]
		public string ErrorGuid
		{
			get;
			set;
		}

		[JsonProperty("Name")]
		public string Name
		{
			get;
			set;
		}

		[JsonProperty("Category")]
		public string Category
		{
			get;
			set;
		}

		[JsonProperty("Info")]
		public string Info
		{
			get;
			set;
		}

		[JsonProperty("CallingMethod")]
		public string CallingMethod
		{
			get;
			set;
		}

		[JsonProperty("DebugInfo")]
		public string DebugInfo
		{
			get;
			set;
		}
	}
}
