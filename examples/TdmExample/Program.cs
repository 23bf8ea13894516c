/*
 * Points the library at a usi folder inside a stubs directory by writing a registry value, then
 * opens a data file read-only and walks it from the root through its groups to their channels. For
 * each element it prints the name and the other properties, and for each channel it prints the
 * type, the count and the first values. It then lists the DataPlugins. Print and Text only read
 * through the one Tdm instance. An ApplicationException from the library ends the run with exit
 * code 1 instead of a crash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using TELRAVIK.USI;

namespace TdmExample
{
    /// <summary>
    /// Opens a data file with Tdm, prints its groups and channels with their properties and first
    /// values, then lists the registered DataPlugins.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // First throws when the assembly carries no StubsDirectory metadata entry, so the
            // program cannot run without that build setting.
            string stubs = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "StubsDirectory").Value;
            // As an installer would: tell the library in which folder usiEx.dll lies.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\National Instruments\UsiCore"))
            {
                key.SetValue("binDir", Path.Combine(stubs, "usi"));
                // Flush pushes the value to the store before the Tdm instance below is created.
                key.Flush();
            }

            // With no argument, the sample file from the stubs folder is read.
            string file = args.Length > 0 ? args[0] : Path.Combine(stubs, "usi", "sample.usi");
            using (var tdm = new Tdm(1))
            {
                try
                {
                    // Open returns an integer handle for the root; groups and channels are also
                    // plain integer handles passed back into the same instance.
                    int root = tdm.Open(file, tUsiOpenMode.eUSI_OPENMODE_READONLY);
                    Print(tdm, root, "");
                    foreach (int group in tdm.ElementGetRelations(root, "groups"))
                    {
                        Print(tdm, group, "  ");
                        foreach (int channel in tdm.ElementGetRelations(group, "channels"))
                        {
                            Print(tdm, channel, "    ");
                            tdm.ChannelGetTypeAndSize(channel, out tUsiType type, out ulong size);
                            // Asks for up to three values from index 0; the tests show that a
                            // short channel may return a single value rather than an array, and
                            // Text prints both forms.
                            Console.WriteLine("      {0} values of {1}, first: {2}", size, type, Text(tdm.ChannelGetValues(channel, 0, 3)));
                        }
                    }

                    Console.WriteLine("DataPlugins:");
                    foreach (DataPlugin plugin in tdm.GetDataPlugins(false, new List<string>()))
                    {
                        Console.WriteLine("  {0} {1} ({2}): {3}", plugin.name, plugin.version, string.Join(", ", plugin.extensions), plugin.description);
                    }
                }
                catch (ApplicationException ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    return 1;
                }
            }
            return 0;
        }

        private static void Print(Tdm tdm, int element, string indent)
        {
            Console.WriteLine(indent + tdm.ElementGetPropertyValue(element, "name"));
            // The name was already printed as the element's header line, so it is skipped here.
            foreach (string name in tdm.ElementGetPropertyNames(element).Where(n => n != "name"))
            {
                Console.WriteLine("{0}  {1} = {2}", indent, name, Text(tdm.ElementGetPropertyValue(element, name)));
            }
        }

        private static string Text(object value)
        {
            if (value is DateTime time)
            {
                return time.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            // A string is also IEnumerable, so it is excluded; otherwise "Lab" would print as "L a
            // b".
            if (value is IEnumerable list && !(value is string))
            {
                // Elements are formatted recursively, so an array of DateTime values prints each
                // one with milliseconds, joined by spaces.
                return string.Join(" ", list.Cast<object>().Select(Text));
            }
            // A bare object, which the library returns for a missing property, prints as an empty
            // string instead of "System.Object".
            return value.GetType() == typeof(object) ? "" : value.ToString();
        }
    }
}
