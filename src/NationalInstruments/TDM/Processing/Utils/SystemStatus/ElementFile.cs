/*
 * Describes one file as a status element: its folder id, path, dates, size, attribute flags,
 * indexing states and the data plugins that handled it. Json.NET writes it under lowercase keys,
 * and file service properties are written only when the list has entries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class ElementFile : Element
	{
		[JsonConstructor]
		public ElementFile()
		{
			// FileStates stays null until a caller assigns an ElementFileStates, whose constructor
			// needs its serialization flag.
			FileStates = null;
			// DataPlugins starts as an empty list, while FileServiceProperties is left null.
			DataPlugins = new List<ElementDataPlugin>();

			Type = ElementType.eFile.ToString("G");
		}
		[JsonProperty("dirid")]
		public long DirID
		{
			get;
			set;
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
		[JsonProperty("filesize")]
		public long Filesize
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
		[JsonProperty("filestates")]
		public ElementFileStates FileStates
		{
			get;
			set;
		}
		[JsonProperty("dataplugins")]
		public List<ElementDataPlugin> DataPlugins
		{
			get;
			set;
		}
		[JsonProperty("fileserviceproperties")]
			public List<AdditionalProperty> FileServiceProperties
		{
				get;
				set;
		}

		
			/// <summary>
			/// Returns false for a null or empty list, so a file with no service properties has no
			/// fileserviceproperties key.
			/// </summary>
			public bool ShouldSerializeFileServiceProperties()
			{
				return FileServiceProperties != null && FileServiceProperties.Count > 0;
			}
	}
}
