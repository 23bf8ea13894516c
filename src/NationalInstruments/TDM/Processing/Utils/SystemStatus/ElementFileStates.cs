/*
 * Holds a file's indexing status flags as booleans, all false after construction. The constructor
 * flag decides whether hasstatusvnvinvalid appears in the JSON, through the
 * ShouldSerializeHasStatusVnvInvalid method that Json.NET checks.
 */
using Newtonsoft.Json;


namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class ElementFileStates
	{
		/// <summary>
		/// As the JsonConstructor, its parameter comes from a JSON key of the same name and is
		/// false when that key is absent, so hasstatusvnvinvalid is left out when such an object is
		/// written again.
		/// </summary>
		[JsonConstructor]
		public ElementFileStates(bool serializeHasStatusVnvInvalid)
		{
			_serializeHasStatusVnvInvalid = serializeHasStatusVnvInvalid;

			// These assignments match the bool default; callers set the flags that apply.
			HasStatusIndexedNotYet = false;
			HasStatusIndexedFailure = false;
			HasStatusIndexedSuccess = false;
			HasStatusIndexedTimeout = false;
			HasStatusIndexedNotMyFile = false;
			HasStatusVnvInvalid = false;
		}

		[JsonProperty("hasstatusindexednotyet")]
		public bool HasStatusIndexedNotYet
		{
			get;
			set;
		}
		[JsonProperty("hasstatusindexedfailure")]
		public bool HasStatusIndexedFailure
		{
			get;
			set;
		}
		[JsonProperty("hasstatusindexedsuccess")]
		public bool HasStatusIndexedSuccess
		{
			get;
			set;
		}
		[JsonProperty("hasstatusindexedtimeout")]
		public bool HasStatusIndexedTimeout
		{
			get;
			set;
		}
		[JsonProperty("hasstatusindexednotmyfile")]
		public bool HasStatusIndexedNotMyFile
		{
			get;
			set;
		}
		[JsonProperty("hasstatusvnvinvalid")]
		public bool HasStatusVnvInvalid
		{
			get;
			set;
		}

		private bool _serializeHasStatusVnvInvalid;
		public bool ShouldSerializeHasStatusVnvInvalid()
		{
			return _serializeHasStatusVnvInvalid;
		}
	}
}
