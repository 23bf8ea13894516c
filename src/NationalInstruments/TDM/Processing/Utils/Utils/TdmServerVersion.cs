namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// Major and minor version of a TDM Server, compared major first.
	/// </summary>
	public class TdmServerVersion
	{
		public TdmServerVersion(uint major, uint minor)
		{
			Major = major;
			Minor = minor;
		}

		public uint Major { get; private set; }

		public uint Minor { get; private set; }

		public static bool operator >=(TdmServerVersion left, TdmServerVersion right)
		{
			return left.Major > right.Major || (left.Major == right.Major && left.Minor >= right.Minor);
		}

		public static bool operator <=(TdmServerVersion left, TdmServerVersion right)
		{
			return right >= left;
		}
	}
}
