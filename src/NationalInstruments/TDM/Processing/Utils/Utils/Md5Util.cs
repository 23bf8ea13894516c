using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// Md5 file signing is needed to validate, if the extracted files from
	/// a package are complete. So a mdb-file and the oneway-files shall not be 
	/// changed.
	/// </summary>
	public static class Md5Util
	{
		public const string Md5InfoFileName = "md5.info";
		/// <summary>
		/// Creates a Md5-hash from a filestream
		/// </summary>
		/// <param name="fs">open filestream</param>
		/// <returns>Md5 hash</returns>
		public static string GetMd5HashOfFile(FileStream fs)
		{
			// Returns 32 lowercase hex chars. The hash covers the stream from its current position
			// to its end.
			byte[] hashBytes = MD5.Create().ComputeHash(fs);
			StringBuilder sb = new StringBuilder();
			foreach (byte t in hashBytes)
			{
				sb.Append(t.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string GetMd5HashOfFile(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return GetMd5HashOfFile(fs);
			}
		}

		public static bool VerifyMd5Hash(string path, string hash)
		{
			string fileHash = GetMd5HashOfFile(path);
			// Case-insensitive, so stored hashes in uppercase still match.
			StringComparer comparer = StringComparer.OrdinalIgnoreCase;
			return comparer.Compare(fileHash, hash) == 0;
		}

		/// <summary>
		/// This method calculates a Md5 hash of the files in a folder (recursively) calculates the
		/// hash.
		/// </summary>
		/// <param name="path">the folder</param>
		/// <param name="salt">salt is a string that is added to the hashed to enforce uniqueness of the hash</param>
		/// <returns>Md5 hash</returns>
		public static string GetMd5HashOfFolder(string path, string salt)
		{
			// Without this, Substring(path.Length + 1) below would cut one character too many from
			// each relative name.
			if (path.EndsWith("\\"))
			{
				path = path.Substring(0, path.Length - 1);
			}

			// Sorted so that enumeration order cannot change the hash. The sort uses the current
			// culture's string comparison.
			List<string> files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories)
			   .OrderBy(p => p).ToList();

			//multiblock hashing, because there can be allot of files
			MD5 md5 = MD5.Create();

			// A null or whitespace-only salt is ignored and gives the same hash as no salt.
			if (!string.IsNullOrWhiteSpace(salt))
			{
				var initialBytes = Encoding.UTF8.GetBytes(salt);
				md5.TransformBlock(initialBytes, 0, initialBytes.Length, initialBytes, 0);
			}

			for (int i = 0; i < files.Count; i++)
			{
				string file = files[i];
				string filename = file.Substring(path.Length + 1);
				// The lowercased relative name is hashed before each file's content, so renaming
				// or moving a file changes the hash but a change in letter case does not.
				byte[] filenameBytes = Encoding.UTF8.GetBytes(filename.ToLower());

				md5.TransformBlock(filenameBytes, 0, filenameBytes.Length, filenameBytes, 0);

				byte[] bytes = File.ReadAllBytes(file);

				//the last only needs to process the last block
				if (i == files.Count - 1)
				{
					md5.TransformFinalBlock(bytes, 0, bytes.Length);
				}
				else
				{
					md5.TransformBlock(bytes, 0, bytes.Length, bytes, 0);
				}
			}

			// An empty folder still needs a final block; the result is then the hash of the salt
			// alone, or of no data.
			if (files.Count == 0)
			{
				md5.TransformFinalBlock(new byte[0], 0, 0);
			}

			var sb = new StringBuilder();
			foreach (byte b in md5.Hash)
			{
				sb.Append(b.ToString("x2"));
			}
			md5.Dispose();

			return sb.ToString();
		}

		/// <summary>
		/// Calculate the Md5-Hash from the zip-file content (without the file headers (like filename, timestamp etc) of the zip file).
		/// </summary>
		/// <param name="path">Path to zip file</param>
		/// <returns>Md5 hash</returns>
		public static string GetMd5HashOfZipFileContent(string path)
		{

			// The package is expanded into a fresh temp folder that is deleted again afterwards.
			using (var tmpFolder = new AutoTempFolder())
			{
				ZipContainer.ExpandPackage(path, tmpFolder.Path);
				return GetMd5HashOfFolder(tmpFolder.Path, null);
			}
		}

		public static string GetMd5HashOfZipFileContentWithoutPackageMD5(string path)
		{

			using (var tmpFolder = new AutoTempFolder())
			{
				ZipContainer.ExpandPackage(path, tmpFolder.Path);
				// The stored package checksum is removed so the hash does not cover its own value.
				// File.Delete does not throw if the file is absent.
				File.Delete(Path.Combine(tmpFolder.Path, "package.md5"));
				return GetMd5HashOfFolder(tmpFolder.Path, null);
			}
		}

		/// <summary>
		/// Compare to md5 hashes
		/// </summary>
		public static bool CompareMd5Hashes(string hash1, string hash2)
		{
			var cmp = StringComparer.OrdinalIgnoreCase;
			// Trimming lets a hash read from a file with a trailing newline still match. A null
			// argument throws.
			return cmp.Compare(hash1.Trim(), hash2.Trim()) == 0;
		}
		/// <summary>
		/// Write md5 hash inside a folder with a constant name
		/// </summary>
		public static void WriteMd5InfoFolder(string path, string hash)
		{
			WriteMd5InfoFile(Path.Combine(path, Md5InfoFileName), hash);
		}
		/// <summary>
		/// Write md5 hash into a file
		/// </summary>
		/// <param name="fullPath">Path to file</param>
		/// <param name="hash">hash value</param>
		public static void WriteMd5InfoFile(string fullPath, string hash)
		{
			File.WriteAllText(fullPath, hash);
		}

		/// <summary>
		/// Read the md5 hash for a folder
		/// </summary>
		public static string ReadMd5InfoFileFromFolder(string path)
		{
			return ReadMd5InfoFile(Path.Combine(path, Md5InfoFileName));
		}

		/// <summary>
		/// Read the md5 hash from a file
		/// </summary>
		public static string ReadMd5InfoFile(string fullPath)
		{
			// Null, not empty, when the info file is missing, so callers can tell the two cases
			// apart.
			string result = null;
			if (File.Exists(fullPath))
			{
				result = File.ReadAllText(fullPath);
			}

			return result;
		}
	}
}
