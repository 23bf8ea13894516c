/*
 * Holds four unsigned export settings and turns them into JSON through TdmJsonInternalConverter;
 * their values are not checked here.
 */
namespace NationalInstruments.TDM.Processing.Utils.DataNavigator
{
	public class ExportSettingsInternal
	{
		public uint FileExpiration
		{
			get;
			set;
		}

		public uint Timeout
		{
			get;
			set;
		}

		public uint NumberOfConcurrentRequests
		{
			get;
			set;
		}

		public uint ExportLimit
		{
			get;
			set;
		}

		public string ToJson()
		{
			return TdmJsonInternalConverter.SerializeObject<ExportSettingsInternal>(this);
		}
	}
}
