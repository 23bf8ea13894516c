using System;
using System.Diagnostics;
namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// Helper class to manage process/node execution from tdm processing.
    /// </summary>
    public class ProcessUtil
    {
        /// <summary>
        /// Starts a process and waits for it to exit
        /// </summary>
        /// <param name="application">The application to launch.</param>
        /// <param name="args">Additional arguments to pass to the application.</param>
        /// <returns>The exit code of the process.</returns>
        public static int CreateProcessAndWait(string application, string args = "")
        {
            // Blocks with no timeout until the process ends. ExitCode is read only after
            // WaitForExit because the property throws while the process is still running.
            using (Process proc = CreateProcess(application, args, null, false))
            {
                proc.Start();
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }

        /// <summary>
        /// Create a new process.
        /// </summary>
        /// <param name="application">The application to start.</param>
        /// <param name="args">Additional arguments to pass to the application.</param>
        /// <param name="exitedHandler">The event handler to call when the process exits.</param>
        /// <param name="start">Specifies whether to start the process immediately.</param>
        /// <returns>The newly created process.</returns>
        public static Process CreateProcess(string application, string args = "", EventHandler exitedHandler = null, bool start = false)
        {
            // UseShellExecute must stay false: FileName is then started as an executable rather
            // than opened through shell associations, and CreateNoWindow is honoured only in this
            // mode.
            ProcessStartInfo psi = new ProcessStartInfo()
            {
                FileName = application,
                Arguments = args,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            Process proc = new Process()
            {
                StartInfo = psi
            };

            if (exitedHandler != null)
            {
                // Exited is raised only when EnableRaisingEvents is true, so the flag is set
                // together with the handler.
                proc.EnableRaisingEvents = true;
                proc.Exited += exitedHandler;
            }

            if (start)
            {
                proc.Start();
            }

            return proc;
        }
    }
}
