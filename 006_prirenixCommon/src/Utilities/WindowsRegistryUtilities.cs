/*
 * Imports a registry file by running reg.exe IMPORT on it, either directly or on a thread-pool
 * task. The blocking path checks the file first, waits up to a minute, kills a hung process and
 * treats only exit code 0 as success, logging failures through the class logger.
 */
using NLog;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace prirenix.Common.Utilities
{
    public static class WindowsRegistryUtilities
    {
        /// <summary>
        /// imports the regfile using the reg.exe utility (must be installed)
        /// usage:
        /// http://ss64.com/nt/reg.html
        /// https://technet.microsoft.com/en-us/library/cc742239.aspx
        /// </summary>
        /// <param name="filename">fully qualified regfile to import</param>
        /// <returns>true on success</returns>
        public static bool ImportRegFile(string filename)
        {
            // Returns false before any process is launched.
            if (!FilesystemUtilities.IsFileReadable(filename))
            {
                // file doesn't exist
                return false;
            }

            // Quoting keeps a path with spaces as one argument.
            var arguments = $"IMPORT \"{filename}\"";
            using var regProcess = Process.Start(
                                 new ProcessStartInfo()
                                 {
                                     FileName = "reg.exe",
                                     Arguments = arguments,
                                     WindowStyle = ProcessWindowStyle.Minimized
                                 });

            if (regProcess == null)
            {
                // process did not start
                throw new InvalidOperationException("Unable to launch Reg.exe");
            }

            // Waits at most 60000 ms; HasExited is rechecked so a process that finished right at
            // the timeout is not killed.
            if (!regProcess.WaitForExit(60000)
                && !regProcess.HasExited)
            {
                regProcess.Kill();
                ClassLogger.Error("Reg.exe did not exit in the expected amount of time.");
                return false;
            }

            if (regProcess.ExitCode != 0)
            {
                ClassLogger.Error("Reg.exe returned a non-zero Exit Code: " + regProcess.ExitCode);
                return false;
            }

            return true;
        }

        public static async Task<bool> ImportRegFileAsync(string filename)
        {
            // The blocking import runs on the thread pool; ConfigureAwait(false) keeps the
            // continuation off the caller's context.
            return await Task.Run(
                () =>
                {
                    return ImportRegFile(filename);
                }).ConfigureAwait(false);
        }

        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();
    }
}
