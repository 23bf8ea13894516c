/*
 * Holds a path to a temporary file and deletes that file when disposed, so a using block bounds
 * its lifetime. The constructors only build and store a path: under the application temp directory
 * from a new or given GUID or from a name plus extension, or as a full path. Nothing here creates
 * the file. Attaching to another existing file deletes the current one first and takes over the
 * new path, so that file is the one removed at disposal.
 */
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Properties;
using System;
using System.IO;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// This class creates a temp file in C:\Users\User\AppData\Local\Temp\SeSiPro_{GUID}.bin
	/// and deletes the file in the dispose. Often used with using for convenience
	/// </summary>
	public class AutoTempFile : IDisposable
	{
		private const string Name = "Temp File";
		private bool _disposed;

		public string Filepath { get; private set; }

		public AutoTempFile() : this(Guid.NewGuid())
		{

		}

		public AutoTempFile(Guid guid) : this(Path.Combine(SeSiProConfiguration.GetApplicationTempDirectory(), "SeSiPro_" + guid + ".bin"))
		{

		}

		public AutoTempFile(string name, string extension) : this(Path.Combine(SeSiProConfiguration.GetApplicationTempDirectory(), "SeSiPro_" + name + extension))
		{

		}

		public AutoTempFile(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			Filepath = path;
		}

		public void AttacheToExistingTempFile(string path)
		{
			if (File.Exists(path))
			{
				DeleteTempFile();
				Filepath = path;
			}
			else
			{
				throw new ProcessingException(Name, "Attaching to file failed", string.Format(Resources.E_FILE_DOES_NOT_EXIST, path));
			}
		}

		/// <summary>
		/// Filepath is cleared only when a file was actually deleted, so a path whose file never
		/// appeared stays set.
		/// </summary>
		private void DeleteTempFile()
		{
			if (Filepath != null)
			{
				if (File.Exists(Filepath))
				{
					File.Delete(Filepath);
					Filepath = null;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && !this._disposed)
			{
				DeleteTempFile();
				this._disposed = true;
			}
		}
	}
}
