/*
 * Describes one folder as a status element with its path, dates, include status and attribute
 * flags, written by Json.NET under lowercase keys. Unlike ElementFile, it has no size, states or
 * data plugins.
 */
using Newtonsoft.Json;
using System;


namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class ElementFolder : Element
	{
		[JsonConstructor]
		public ElementFolder()
		{
			// Type holds the text eFolder, the enum name from format G, which tells folders apart
			// from files and data plugins.
			Type = ElementType.eFolder.ToString("G");
		}

		[JsonProperty("path")]
		public string Path
		{
			get;
			set;
		}
		[JsonProperty("createdate")]
		public DateTime CreateDate
		{
			get;
			set;
		}
		[JsonProperty("modifydate")]
		public DateTime ModifyDate
		{
			get;
			set;
		}
		[JsonProperty("includestatus")]
		public string IncludeStatus
		{
			get;
			set;
		}
		[JsonProperty("readonly")]
		public bool ReadOnly
		{
			get;
			set;
		}
		[JsonProperty("offline")]
		public bool Offline
		{
			get;
			set;
		}
		[JsonProperty("encrypted")]
		public bool Encrypted
		{
			get;
			set;
		}
		[JsonProperty("compressed")]
		public bool Compressed
		{
			get;
			set;
		}
	}
}
