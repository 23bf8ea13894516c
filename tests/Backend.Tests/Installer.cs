/*
 * Writes once per process, from a static constructor, the registry values the backend reads, all
 * pointing below an "installed" folder next to the test assembly. Tests call Install only to make
 * sure the constructor has run. The folders are only named and are not created here, except that
 * the temp helper creates the cache subfolder when asked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Backend.Tests
{
    /// <summary>
    /// Writes the registry values that the library reads, as an installer would, into the Mono
    /// registry folder that the test command names with MONO_REGISTRY_PATH.
    /// </summary>
    public static class Installer
    {
        /// <summary>
        /// GetFullPath resolves a relative metadata value against the current directory, which
        /// makes the path absolute before it goes into the registry.
        /// </summary>
        public static readonly string StubsDirectory = Path.GetFullPath(typeof(Installer).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "StubsDirectory").Value);

        public static readonly string Root = Path.Combine(Path.GetDirectoryName(typeof(Installer).Assembly.Location), "installed");

        public static readonly string CachePath = Path.Combine(Root, "cache");

        public static readonly string InfrastructurePath = Path.Combine(Root, "infrastructure");

        public static readonly string EnginePath = Path.Combine(Root, "engine");

        public static readonly string OldEnginePath = Path.Combine(Root, "engine16");

        static Installer()
        {
            // The check runs before any write, so nothing reaches the registry when the variable
            // is missing. A throwing static constructor turns every later use of Installer into a
            // TypeInitializationException.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")))
            {
                throw new InvalidOperationException("Run the tests with MONO_REGISTRY_PATH set, as the README says.");
            }
            const string ni = @"SOFTWARE\National Instruments\";
            Write(ni + "UsiCore", "binDir", Path.Combine(StubsDirectory, "usi"));
            Write(ni + @"TDMsrv\Settings", "ServerCachePath", CachePath);
            Write(ni + @"TDMsrvInfrastructure\CurrentVersion", "Path", InfrastructurePath);
            Write(ni + @"TDMsrvInfrastructure\CurrentVersion", "ProductName", "Infrastructure");
            Write(ni + @"TDMsrvInfrastructure\CurrentVersion", "Version", "20.0.0");
            Write(ni + @"UsiCore\CurrentVersion", "ProductName", "USI");
            Write(ni + @"UsiCore\CurrentVersion", "Version", "20.1.0");
            // The key without a version serves current engines, and the "16.0" subkey serves older
            // ones, as EngineDirectoryByVersion expects.
            Write(ni + @"DataFinder Server Edition", "binDir", EnginePath);
            Write(ni + @"DataFinder Server Edition\16.0", "binDir", OldEnginePath);
        }

        /// <summary>
        /// Runs the static constructor once, before a test reads the registry.
        /// </summary>
        public static void Install()
        {
        }

        private static void Write(string key, string name, string value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                k.SetValue(name, value);
                // Flushing each key right away means the values are stored before a test reads
                // them.
                k.Flush();
            }
        }
    }
}
