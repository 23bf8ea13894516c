using System.IO;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// Deletes folders together with everything below them.
	/// </summary>
	public static class FolderUtil
	{
		public static void DeleteDirRecursive(string path)
		{
			Directory.Delete(path, true);
		}

		/// <summary>
		/// Clears read-only flags that would stop the delete, and does nothing when the folder is
		/// already gone; any other failure is thrown to the caller.
		/// </summary>
		public static void DeleteRecuriveSafe(string path)
		{
			if (!Directory.Exists(path))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
			{
				File.SetAttributes(file, FileAttributes.Normal);
			}
			DeleteDirRecursive(path);
		}
	}
}
