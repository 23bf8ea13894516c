/*
 * Describes a data plugin's indexing result for a file as a status element, written by Json.NET
 * under lowercase keys. A constructor flag decides whether the error fields and the data
 * preprocessor properties go into the JSON. Json.NET calls a ShouldSerialize method for each of
 * those four properties, and all four return the same stored flag. ElementFile keeps these in its
 * DataPlugins list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
	public class ElementDataPlugin : Element
	{
		/// <summary>
		/// As the JsonConstructor, its parameter is filled from a JSON key of the same name when
		/// deserializing, and is false when that key is absent.
		/// </summary>
		[JsonConstructor]
		public ElementDataPlugin(bool serializeDataPreprocessorProperties)
		{
			_serializeDataPreprocessorProperties = serializeDataPreprocessorProperties;
			// Starts empty so entries can be added without a null check.
			DataPreprocessorProperties = new Dictionary<string, object>();

			// Type holds the enum member name eDataPlugin, produced by the G format.
			Type = ElementType.eDataPlugin.ToString("G");
		}

		[JsonProperty("fileid")]
		public long FileID
		{
			get;
			set;
		}
		[JsonProperty("indexstatus")]
		public string IndexStatus
		{
			get;
			set;
		}
		[JsonProperty("indexingduration")]
		public long IndexingDuration
		{
			get;
			set;
		}
		[JsonProperty("errorlog")]
		public string ErrorLog
		{
			get;
			set;
		}
		[JsonProperty("modifytimeatindexing")]
		public DateTime ModifyTimeAtIndexing
		{
			get;
			set;
		}
		[JsonProperty("composedsize")]
		public long ComposedSize
		{
			get;
			set;
		}
		[JsonProperty("dataplugintype")]
		public string DataPluginType
		{
			get;
			set;
		}
		[JsonProperty("errorguid")]
		public Guid ErrorGUID
		{
			get;
			set;
		}
		[JsonProperty("errortype")]
		public string ErrorType
		{
			get;
			set;
		}
		[JsonProperty("errortext")]
		public string ErrorText
		{
			get;
			set;
		}
		[JsonProperty("datapreprocessorproperties")]
		public Dictionary<string , Object> DataPreprocessorProperties
		{
			get;
			set;
		}

		/// <summary>
		/// Set only in the constructor and read only by the ShouldSerialize methods below.
		/// </summary>
		private bool _serializeDataPreprocessorProperties;
		public bool ShouldSerializeErrorGUID()
		{
			return _serializeDataPreprocessorProperties;
		}
		public bool ShouldSerializeErrorType()
		{
			return _serializeDataPreprocessorProperties;
		}
		public bool ShouldSerializeErrorText()
		{
			return _serializeDataPreprocessorProperties;
		}
		public bool ShouldSerializeDataPreprocessorProperties()
		{
			return _serializeDataPreprocessorProperties;
		}
	}
}
