using System;
using System.Reflection;
using System.Windows.Forms;

namespace MCAutoQueue
{
    internal static class Program
    {
        public enum ExitTypes
        {
            Normal,
            Cancelled,
            Failed
        }

        private static readonly GlobalOptions _options = new GlobalOptions();

        /// <summary>
        /// The program's options: saved ones (LoadSettings) overridden by the command line.
        /// </summary>
        public static GlobalOptions Options { get { return _options; } }

        public static string AppName { get { return "MCAutoQueue"; } }

        /// <summary>
        /// Name and version, for the window title and messages.
        /// </summary>
        public static string AppNameText
        {
            get { return AppName + " v" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3); }
        }

        /// <summary>
        /// Set when the main window closes; formMain_FormClosed turns it into the exit code.
        /// </summary>
        public static ExitTypes ExitType { get; set; }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formMain());
        }
    }
}
