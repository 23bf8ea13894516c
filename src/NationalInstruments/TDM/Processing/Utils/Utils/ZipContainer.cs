/*
 * Wraps a ZipArchive to pack files and folder trees into a zip file and to read or extract entries
 * from it, with static helpers that open a container, do one operation and dispose it. On the
 * write path, AddFolder checks that the folder exists, AddRecursive walks it depth-first, and
 * AddFile names each entry by removing the root path text from the file's full path. On the read
 * path, entries are looked up by relative name and then read into a string or extracted to a file
 * or directory. ExtractDirectory filters entries by directory prefix and extension, and resolves
 * each target through GetEntryDestination. The archive is opened in the constructor and held until
 * Dispose, so every instance call must come before disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Properties;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    public class ZipContainer : IDisposable
    {
        private readonly ZipArchive _archive;
        /// <summary>
        /// Passed as the source of every ProcessingException thrown by this class.
        /// </summary>
        string Name = "Zipper";

        public ZipContainer(string filepath, bool create)
        {
            // Update mode creates the file when it is missing and keeps any entries already in it;
            // read-only mode requires the file to exist, and adding an existing file to such a
            // container throws from CreateEntry.
            if (create) 
            {
                _archive = ZipFile.Open(filepath, ZipArchiveMode.Update);
            }
            else
            {
                // Checking first turns a missing file into a ProcessingException; a file that
                // exists but is not a valid zip still throws from OpenRead.
                if (!File.Exists(filepath))
                {
                    throw new ProcessingException(Name, "Open zip file", $"ZipContainer could no be constructed. Specified file {filepath} path does not exist or could not be opened as zip file.");
                }
                _archive = ZipFile.OpenRead(filepath);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// The _disposed flag makes repeated Dispose calls do nothing; there is no finalizer, so a
        /// call with disposing false releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                if (_archive != null)
                    _archive.Dispose();

                _disposed = true;
            }
        }

        /// <summary>
        /// The entry name is the file's full path with every occurrence of the full root path text
        /// removed, so root C:\data and file C:\data\sub\a.txt give the entry sub\a.txt. The
        /// trailing backslash is added first so that the name has no leading separator. Files that
        /// do not exist are skipped without error, and each file is read fully into memory before
        /// it is written.
        /// </summary>
        private void AddFile(string rootPath, string filePath)
        {
            if (!rootPath.EndsWith("\\"))
                rootPath += "\\";

            if (File.Exists(filePath))
            {
                string fileRootPath = Path.GetFullPath(rootPath);
                string filename = Path.GetFullPath(filePath).Replace(fileRootPath, "");
                using (Stream archStrm = _archive.CreateEntry(filename, CompressionLevel.Optimal).Open())
                {
                    byte[] fileBytes = File.ReadAllBytes(filePath);
                    archStrm.Write(fileBytes, 0, fileBytes.Length);
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but with the compression level chosen by the caller instead
        /// of Optimal.
        /// </summary>
        private void AddFile(string rootPath, string filePath, CompressionLevel compresionLevel)
        {
            if (!rootPath.EndsWith("\\"))
                rootPath += "\\";

            if (File.Exists(filePath))
            {
                string fileRootPath = Path.GetFullPath(rootPath);
                string filename = Path.GetFullPath(filePath).Replace(fileRootPath, "");
                using (Stream archStrm = _archive.CreateEntry(filename, compresionLevel).Open())
                {
                    byte[] fileBytes = File.ReadAllBytes(filePath);
                    archStrm.Write(fileBytes, 0, fileBytes.Length);
                }
            }
        }

        /// <summary>
        /// Each path goes through AddFile, so missing files are skipped. A file outside rootPath
        /// keeps its full path as the entry name, because nothing is removed from it.
        /// </summary>
        public void AddFiles(string rootPath, IEnumerable<string> files)
        {
            foreach (var filepath in files)
            {
                AddFile(rootPath, filepath);
            }
        }

        /// <summary>
        /// Unlike AddFiles, a missing folder throws. rootPath only shapes the entry names, so
        /// passing the source folder itself stores paths relative to that folder.
        /// </summary>
        public void AddFolder(string rootPath, string sourceFolderPath)
        {
            if (Directory.Exists(sourceFolderPath))
            {
                AddRecursive(rootPath, new DirectoryInfo(sourceFolderPath));
            }
            else
                throw new ProcessingException(Name, "AddingFolder", string.Format(Resources.E_COULD_NOT_ADD_FOLDER_TO_ARCHIVE, "zip", sourceFolderPath, rootPath, "Folder does not exist."));
        }

        public void AddFolder(string rootPath, string sourceFolderPath, CompressionLevel compressionLevel)
        {
            if (Directory.Exists(sourceFolderPath))
            {
                AddRecursive(rootPath, new DirectoryInfo(sourceFolderPath), compressionLevel);
            }
            else
                throw new ProcessingException(Name, "AddingFolder", string.Format(Resources.E_COULD_NOT_ADD_FOLDER_TO_ARCHIVE, "zip", sourceFolderPath, rootPath, "Folder does not exist."));
        }

        /// <summary>
        /// Only files reach AddFile, so empty directories produce no entry in the archive.
        /// </summary>
        private void AddRecursive(string rootPath, FileSystemInfo fileSystemInfo)
        {
            var directoryInfo = fileSystemInfo as DirectoryInfo;
            if (directoryInfo != null)
            {
                foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                    AddRecursive(rootPath, childInfo);
            }
            else
            {
                AddFile(rootPath, fileSystemInfo.FullName);
            }
        }

        private void AddRecursive(string rootPath, FileSystemInfo fileSystemInfo, CompressionLevel compressionLevel)
        {
            var directoryInfo = fileSystemInfo as DirectoryInfo;
            if (directoryInfo != null)
            {
                foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                    AddRecursive(rootPath, childInfo, compressionLevel);
            }
            else
            {
                AddFile(rootPath, fileSystemInfo.FullName, compressionLevel);
            }
        }

        /// <summary>
        /// Extracts the specified serialized file from the zip archive.
        /// It is NOT disk-conform and needs to be written as string.
        ///     e.g. var _filePath = Path.Combine(sourceLocation, "appsettings.json");
        ///         File.WriteAllText(_filePath, metaConfigJson);
        /// </summary>
        /// <param name="relativeEntryPath">The relative path to the file inside the archive.</param>
        /// <returns>The requested file as a serialized string.</returns>
        public string GetFileContentSerialized(string relativeEntryPath)
        {
            // GetEntry gives null for a name that is not in the archive, and Open then throws; the
            // static wrapper turns that into an empty string. StreamReader decodes the entry as
            // UTF-8 unless it finds a byte order mark.
            var entry = _archive.GetEntry(relativeEntryPath);
            var metaConfigJson = string.Empty;
            using (var stream = entry.Open())
            {
                using (var sReader = new StreamReader(stream))
                {
                    metaConfigJson = sReader.ReadToEnd();
                }
            }
            return metaConfigJson;
        }

        /// <summary>
        /// Extracts the specified file to the specified path.
        /// </summary>
        /// <param name="relativeEntryPath">The relative path to the file inside the archive.</param>
        /// <param name="destinationFileName">The path to extract the file to.</param>
        public void ExtractEntryToFile(string relativeEntryPath, string destinationFileName)
        {
            // Throws if the entry is missing, or if the destination file already exists, because
            // the overwrite flag is not set.
            var entry = _archive.GetEntry(relativeEntryPath);
            entry.ExtractToFile(destinationFileName);
        }

        public void ExtractDirectory(string directoryName, HashSet<string> fileExtensionsToSkip, string destinationPath)
        {
            foreach (ZipArchiveEntry entry in _archive.Entries)
            {
                // Name is the last path segment and is empty for directory entries, which the
                // whitespace check skips. The extension is compared without its dot, so the skip
                // set must hold values such as "txt", not ".txt".
                string zipDirPath = Path.GetDirectoryName(entry.FullName);
                string zipFileName = entry.Name;
                string zipFileExtention = Path.GetExtension(zipFileName).TrimStart('.');

                // Entry frequently relies with single backslace('\') as path separators, which is incorrect behaviour with ZIP specification, which mandates forward slashes ("/") as directory separator characters
                // https://stackoverflow.com/a/11672280
                string zipDirName = $"{zipDirPath}\\";
                // Appending a backslash to both names makes the prefix match whole directory
                // names: "data" matches "data\x.txt" and nested folders, but not "database\x.txt".
                string passedDirName = $"{directoryName}\\";

                if (zipDirName.StartsWith(passedDirName) && !string.IsNullOrWhiteSpace(zipFileName) && !fileExtensionsToSkip.Contains(zipFileExtention))
                {
                    // The target keeps the entry's full relative path below destinationPath. If a
                    // file already exists there, ExtractToFile throws and stops the loop, leaving
                    // the entries extracted so far in place.
                    string destFile = GetEntryDestination(destinationPath, entry.FullName);
                    string destDir = Path.GetDirectoryName(destFile);
                    if (!Directory.Exists(destDir))
                        Directory.CreateDirectory(destDir);
                    entry.ExtractToFile(destFile);
                }
            }
        }

        private static string GetEntryDestination(string destinationPath, string entryFullName)
        {
            // A null or empty destination means the current directory. The combined path is
            // normalized, which resolves ".." segments, and any result outside baseDir (compared
            // case-insensitively) throws. For example, entry "..\x.txt" with base C:\out\ resolves
            // to C:\x.txt and is rejected.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(destinationPath) ? "." : destinationPath);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            string destFile = Path.GetFullPath(Path.Combine(baseDir, entryFullName));
            if (!destFile.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException($"Entry {entryFullName} lies outside the destination folder {baseDir}.");
            return destFile;
        }
        public void ExtractToDirectory(string destinationDirectory)
        {
            // Throws if any file it would write already exists.
            _archive.ExtractToDirectory(destinationDirectory);
        }

        /// <summary>
        /// Creates a zip package archive from the supplied source to the destination file.
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destFile"></param>
        /// <param name="overwriteIfExists"></param>
        /// <returns></returns>
        public static int CreatePackage(string sourcePath, string destFile, bool overwriteIfExists = false)
        {
            // Returns -1 when the destination exists and overwrite is off, and 0 after packing; a
            // delete that leaves the file in place throws instead. A missing source folder throws
            // from AddFolder after Update mode has already created the zip file.
            if (File.Exists(destFile))
            {
                if (overwriteIfExists)
                {
                    File.Delete(destFile);
                    if (File.Exists(destFile))
                    {
                        throw new Exception($"Failed to delete file. <{destFile}>");
                    }
                }
                else
                {
                    return -1;
                }
            }
            // The source folder is both root and folder, so entry names are relative to it.
            using (var package = new ZipContainer(destFile, true))
            {
                package.AddFolder(sourcePath, sourcePath);
            }
            return 0;
        }


        /// <summary>
        /// Expand the content of the specified package file to the specified directory.
        /// </summary>
        /// <param name="sourceFile">Zip package file</param>
        /// <param name="destPath">Destination path</param>
        /// <returns>Return code [SUCCESSFUL/FAILED]</returns>
        public static int ExpandPackage(string sourceFile, string destPath)
        {
            try
            {
                // Every failure, including a missing archive, an invalid zip or an existing target
                // file, becomes -1.
                using (var package = new ZipContainer(sourceFile, false))
                {
                    package.ExtractToDirectory(destPath);
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            } 
        }

        /// <summary>
        /// Returns the requested serialized file from the specified package.
        /// </summary>
        /// <param name="sourceFile">Zip package file</param>
        /// <param name="relativePath">Relative path to file</param>
        /// <returns>Requested file content as serialized string</returns>
        public static string GetSerializedFileFromPackage(string sourceFile, string relativePath)
        {
            try
            {
                // An empty entry and any failure, such as a missing entry, both return an empty
                // string.
                using (var package = new ZipContainer(sourceFile, false))
                {
                    return package.GetFileContentSerialized(relativePath);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Extracts the specified file to the specified destination.
        /// </summary>
        /// <param name="sourceFile">Zip package file</param>
        /// <param name="relativePath">Relative path to file</param>
        /// <param name="destinationFileName">Destination path of the extracted file</param>
        public static void ExtractEntryToFile(string sourceFile, string relativePath, string destinationFileName)
        {
            // A missing archive or entry and an existing destination file reach the caller.
            using (var package = new ZipContainer(sourceFile, false))
            {
                package.ExtractEntryToFile(relativePath, destinationFileName);
            }
        }

        /// <summary>
        /// Opens the archive read-only and delegates to the instance method; any exception,
        /// including a missing archive or an entry outside destinationPath, reaches the caller.
        /// </summary>
        public static void ExtractDirectory(string sourceFile, string directoryName, HashSet<string> fileExtensionsToSkip, string destinationPath)
        {
            using (var package = new ZipContainer(sourceFile, false))
            {
                package.ExtractDirectory(directoryName, fileExtensionsToSkip, destinationPath);
            }
        }
    }
}
