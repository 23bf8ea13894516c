using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// Provides access to the application directories and registry paths.
    /// </summary>
    public class SeSiProConfiguration
    {

        #region constants 

        /// <summary>
        /// Module name in registry
        /// </summary>
        public static string ApplicationRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\TDMsrv";

        /// <summary>
        /// Infra instance path
        /// </summary>
        public static string ApplicationInfrastructureRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\TDMsrvInfrastructure\CurrentVersion";

        /// <summary>
        /// Us root
        /// </summary>
        public static string USIRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\UsiCore\CurrentVersion";

        /// <summary>
        /// Si root
        /// </summary>
        public static string SUSIRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\DataFinderClientAPI\CurrentVersion";

        /// <summary>
        /// DataFinder edition root
        /// </summary>
        public static string DataFinderRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\DataFinder Server Edition";

        /// <summary>
        /// LocalMachine DataFinder registry path
        /// </summary>
        public static string LocalMachineDataFinderRegistryPath = @"SOFTWARE\National Instruments\DataFinder Server Edition";
        #endregion


        #region StaticPaths

        /// <summary>
        /// Returns directory in which the executing assembly is located.
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }


        /// <summary>
        /// Returns the default subfolder below the application temporary storage path.
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationTempDirectory()
        {
            return GetApplicationTempDirectory("NodeTemp");
        }

        /// <summary>
        /// Returns the configurable subfolder below the application temporary storage path.
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationTempDirectory(string subfolder)
        {
            // A non-blank cache path from the registry replaces the versioned ProgramData folder
            // as the base. The subfolder is created if needed, so callers always get an existing
            // directory.
            string customPath = GetServerCachePathFromRegistry();
            string tempDirectory;
            if (string.IsNullOrWhiteSpace(customPath)) 
            {
                tempDirectory = Path.Combine(GetApplicationDataDirectoryVersioned(), subfolder);
            }
            else
            {
                tempDirectory = Path.Combine(customPath, subfolder);
            }
            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }
            return tempDirectory;
        }

        /// <summary>
        /// Returns a valid custom cache path for TDM server if it is set in the registry.
        /// User settings are preferred. If there is no user setting, the machine setting will be used, if availalble.
        /// </summary>
        /// <returns>Empty string, if the path is not set.</returns>
        public static string GetServerCachePathFromRegistry()
        {
            string registryPath = @"SOFTWARE\National Instruments\TDMsrv\Settings\";
            try
            {
                // Check user settings first
                using (RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, false))
                {
                    if (hkcu != null)
                    {
                        // A registry value of a non-string type makes the cast throw; the catch
                        // then falls through to the machine setting.
                        string serverCachePath = (string)hkcu.GetValue("ServerCachePath", string.Empty);
                        if (!string.IsNullOrWhiteSpace(serverCachePath))
                        {
                            return serverCachePath;
                        }
                    }
                }
            }
            catch (Exception) //No user registry settings may be present
            {
            }
            try
            {
                // Check machine settings second
                using (RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath, false))
                {
                    if (hklm != null)
                    {
                        // The machine value is returned even when blank;
                        // GetApplicationTempDirectory treats blank as unset and falls back to
                        // ProgramData.
                        return (string)hklm.GetValue("ServerCachePath", string.Empty);
                    }
                }
            }
            catch (Exception) //No machine registry settings may be present
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the versioned application data directory inside the global application data folder.
        /// </summary>
        /// <returns>Path to the versioned application data directory. (e.g. "%PROGRAMDATA%\National Instruments\TDM Server\2020")</returns>
        public static string GetApplicationDataDirectoryVersioned()
        {
            // The version folder name is a fixed literal here. Data meant to be shared by all
            // versions belongs under GetApplicationDataDirectory instead.
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "National Instruments", "TDM Server", "2020");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            return dataDir;
        }
        /// <summary>
        /// Returns the global application data directory that stores app data which is same for all versions of TDM Server.
        /// </summary>
        /// <returns>Path to the application data directory. (e.g. "%PROGRAMDATA%\National Instruments\TDM Server")</returns>
        public static string GetApplicationDataDirectory()
        {
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "National Instruments", "TDM Server");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            return dataDir;
        }

        #endregion

        #region RegistryPaths


        /// <summary>
        /// Registered ApplicationInfrastructureRegistryPath path
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationInfrastructureDirectory()
        {
            try
            {
                // Null when the key is missing, when the value is missing, or when the value is
                // not a string, because of the as cast.
                return Microsoft.Win32.Registry.GetValue(ApplicationInfrastructureRegistryPath, "Path", null) as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the Path of the DataFinder Engine Directory
        /// For TdmServerVersion_Sanremo_Sp1 and above:
        /// Path will be HKLM\SOFTWARE\National Instruments\DataFinder Server Edition\binDir
        /// Before that version:
        /// Path will be HKLM\SOFTWARE\National Instruments\DataFinder Server Edition\version\
        /// </summary>
        /// <param name="version">complete version of Tdm Server e.g. '20.0.0.0', '16.0.2.4'</param>
        /// <returns>Path of the DataFinder Server Edition</returns>
        public static string GetSusiEngineDirectory(string version)
        {
            try
            {
                uint major = 0, minor = 0;
                // A null or empty version, or a non-numeric part, throws here or in ToUInt32; the
                // catch turns that into null.
                string[] versionParts = version.Split('.');
                if (versionParts.Length > 1)
                {
                    major = Convert.ToUInt32(versionParts[0]);
                    minor = Convert.ToUInt32(versionParts[1]);
                    version = versionParts[0] + "." + versionParts[1];
                }
                else if (versionParts.Length == 1)
                {
                    major = Convert.ToUInt32(versionParts[0]);
                    minor = 0;
                    version = versionParts[0] + "." + 0;
                }


                if (new TdmServerVersion(major, minor) >= Constants.TdmServerVersion_Sanremo_Sp1)
                {
                    return Microsoft.Win32.Registry.GetValue(DataFinderRegistryPath, "binDir", null) as string;
                }
                else
                {
                    // Path.Combine only joins registry key names with a backslash, e.g.
                    // ...\DataFinder Server Edition\16.0.
                    return Microsoft.Win32.Registry.GetValue(Path.Combine(DataFinderRegistryPath, version), "binDir", null) as string;
                }
            }
            catch (Exception) // No registered engine found for the spedficied version
            {
                return null;
            }
            
        }

        /// <summary>
        /// Returns the Path of the Sussi Instances Directory
        /// Path will be the value of $REGISTRY\instancesDirEx  
        /// </summary>
        public static string GetSusiInstancesDirectory()
        {
            try
            {
                // A null value name reads the key's unnamed default value, so this returns the
                // default value of the instancesDirEx subkey, or null when that key is absent.
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\National Instruments\DataFinder Server Edition\instancesDirEx", null, null) as string;
            }
            catch (Exception) // No registered engine found for the spedficied version
            {
                return null;
            }

        }
        #endregion
    }
}
