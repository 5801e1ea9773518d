using System;
using System.Reflection;
using System.Windows.Forms;

namespace MCVideoRedoer
{
    // ##############################################
    internal static class Program
    {
        // ###############################
        #region Enums

        /// <summary>
        /// The process exit code, cast to int when the main window closes.
        /// </summary>
        internal enum ExitTypes
        {
            Normal = 0,
            Failed = 1,
            Cancelled = 2
        }

        #endregion Enums


        // ###############################
        #region Properties

        internal static string AppName
        {
            get { return "MCVideoRedoer"; }
        }

        internal static string AppNameText
        {
            get { return AppName + " v" + Assembly.GetExecutingAssembly().GetName().Version.ToString( 3 ); }
        }

        internal static ExitTypes ExitType { get; set; }

        /// <summary>
        /// The application's options; formMain loads them from the user settings in its constructor.
        /// </summary>
        internal static GlobalOptions Options { get; } = new GlobalOptions();

        #endregion Properties


        // ###############################
        #region Main

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );

            formMain mainForm;
            try
            {
                mainForm = new formMain();
            }
            catch ( InvalidOperationException ex )
            {
                // A fatal set-up error leaves the form's constructor with its message.
                MessageBox.Show( ex.Message, AppNameText, MessageBoxButtons.OK, MessageBoxIcon.Error );
                Environment.ExitCode = ( int )ExitTypes.Failed;
                return;
            }

            // formMain_FormClosed sets Environment.ExitCode from ExitType.
            Application.Run( mainForm );
        }

        #endregion Main
    }
}
