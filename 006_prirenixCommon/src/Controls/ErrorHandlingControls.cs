using System;
using System.Text;
using System.Windows.Forms;
using prirenix.Common.Logging;

namespace prirenix.Common.Controls
{
    /// <summary>
    /// Shows and logs errors for the window programs.
    /// </summary>
    public static class ErrorHandlingControls
    {
        /// <summary>
        /// Shows and logs an error the program cannot go on from, then ends the program with exit code 1.
        /// </summary>
        public static void HandleFatalError(Exception exception, StringBuilder message, string caption)
        {
            SimpleLogger.Instance.Fatal(message.ToString());
            MessageBox.Show(message.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(1);
        }

        /// <summary>
        /// Shows and logs an error the program goes on from; the box closes itself after 30 seconds.
        /// </summary>
        public static void ReportNonFatalError(Exception exception, StringBuilder message, string caption)
        {
            ReportNonFatalError(exception, message, caption, 30000);
        }

        /// <summary>
        /// Shows and logs an error the program goes on from; the box closes itself after timeoutMs (0: never).
        /// </summary>
        public static void ReportNonFatalError(Exception exception, StringBuilder message, string caption, int timeoutMs)
        {
            SimpleLogger.Instance.Error(message.ToString());
            MessageBoxEx.Show(message.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, timeoutMs);
        }
    }
}
