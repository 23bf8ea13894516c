/*
 * Creates a temporary directory on construction and deletes it with all its contents on disposal.
 * The GUID constructors build the path as temp directory, optional subfolder, then the GUID text,
 * and pass it to one of the two path constructors, which create the directory. Without
 * deleteIfExists an existing folder is an error; with it set to true the old folder is removed
 * recursively first.
 */
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Properties;
using System;
using System.IO;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// This class creates a temp folder in C:\Users\User\AppData\Local\Temp\a42e31b6-3796-4fff-b8f9-bdbca00cee3b
	/// and deletes the folder recursively in the dispose. Often used with using for convenience
	/// </summary>
	public class AutoTempFolder : IDisposable
	{
		private const string Name = "AutoTempFolder";
		private bool _disposed;

		public string Path { get; private set; }

		public AutoTempFolder() : this(Guid.NewGuid())
		{

		}

		public AutoTempFolder(Guid guid) : this(guid, "")
		{

		}

		/// <summary>
		/// System.IO.Path is written out because the Path property hides the type name inside this
		/// class; an empty subFolder is skipped by Path.Combine, so the GUID folder then sits
		/// directly in the temp directory.
		/// </summary>
		public AutoTempFolder(Guid guid, string subFolder) : this(System.IO.Path.Combine(SeSiProConfiguration.GetApplicationTempDirectory(), subFolder, guid.ToString()))
		{

		}

		public AutoTempFolder(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}
			if (Directory.Exists(path))
			{
				throw new ProcessingException(Name, "Folder already exists", string.Format(Resources.E_FOLDER_DOES_ALREADY_EXIST, path));
			}
			Directory.CreateDirectory(path);
			Path = path;
		}

		public AutoTempFolder(Guid guid, bool deleteIfExists) : this(guid, "", deleteIfExists)
		{

		}

		public AutoTempFolder(Guid guid, string subFolder, bool deleteIfExists) : this(System.IO.Path.Combine(SeSiProConfiguration.GetApplicationTempDirectory(), subFolder, guid.ToString()), deleteIfExists)
		{

		}

		public AutoTempFolder(string path, bool deleteIfExists)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}
			if (Directory.Exists(path))
			{
				if (deleteIfExists)
				{
					FolderUtil.DeleteDirRecursive(path);
				}
				else
				{
					throw new ProcessingException(Name, "Folder already exists", string.Format(Resources.E_FOLDER_DOES_ALREADY_EXIST, path));
				}
			}
			Directory.CreateDirectory(path);
			Path = path;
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
				if (Path != null)
				{
					// Any failure of the recursive delete is rethrown as a ProcessingException
					// naming the path; Path and _disposed then stay unchanged, so a later Dispose
					// call tries again.
					try
					{
						FolderUtil.DeleteRecuriveSafe(Path);
					}
					catch (Exception)
					{

						throw new ProcessingException(Name, "Could not delete folder",
							string.Format(Resources.E_FOLDER_COULD_NOT_BE_DELETED, Path));
					}
					Path = null;
				}
				this._disposed = true;
			}
		}
	}
}
