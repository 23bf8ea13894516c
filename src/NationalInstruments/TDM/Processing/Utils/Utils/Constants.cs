namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	public static class Constants
	{
		/// <summary>
		/// From this version on the engine's bin folder is registered without a version subkey.
		/// </summary>
		public static readonly TdmServerVersion TdmServerVersion_Sanremo_Sp1 = new TdmServerVersion(19, 5);
	}
}
