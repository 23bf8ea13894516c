using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// this class provides a reader for ini files.
	/// example:
	/// String value = IniFileReader.ReadValue("Section1", "Key1", "C:\\Test\\MyTest.ini");
	/// </summary>
	public class IniFileReader
	{
		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		private static extern Int32 GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder value, int size, string filePath);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern int GetPrivateProfileString(String section, String key, string defaultValue, [In, Out] char[] value, int size, String filePath);

		/// <summary>
		/// GetPrivateProfileString truncates to fit the buffer with its null terminator, so values
		/// longer than 511 chars come back cut off.
		/// </summary>
		private static int capacity = 512;

		/// <summary>
		/// reading a value from a specified ini file
		/// </summary>
		/// <param name="section">the ini section name</param>
		/// <param name="key">the key to read the value from</param>
		/// <param name="filePath">the path of the ini file</param>
		/// <returns>the value </returns>
		public static string ReadValue(string section, string key, string filePath)
		{
			StringBuilder stringBuilder = new StringBuilder(capacity);
			// A missing file, section or key yields the empty default rather than an error.
			GetPrivateProfileString(section, key, string.Empty, stringBuilder, stringBuilder.Capacity, filePath);
			return stringBuilder.ToString();
		}
	}
}
