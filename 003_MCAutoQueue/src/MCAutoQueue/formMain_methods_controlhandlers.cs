/*
 * Holds the setup and state-handling logic of the main window. InitForm hooks the form's own
 * events, loads options, prepares the log box, tooltips and error icon, and parses the command
 * line into Program.Options. InitQueue later creates the queue from the configured file and binds
 * the grid. HandleQueueStatus is the single mapping from a queue status to labels, progress bar,
 * button mode, balloons and auto-run or auto-exit decisions, and ConfigureButtons decides which
 * controls are usable. On closing, CheckBeforeExit and GetExitType turn the final queue status
 * into the logged exit status and the process exit code.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Mono.Options;
using prirenix.Common.Controls; // MessageBoxEx
using prirenix.Common.Logging;
using prirenix.Common.Utilities;
using prirenix.Utilities.Controls; // formCommandHelp
#endregion

namespace MCAutoQueue
    {
    public partial class formMain
        {
        #region methods
        internal void InitForm()
            {
            this.Text = Program.AppNameText;
            // The designer makes the tray icon visible. It is hidden while the window is shown
            // normally, and MinimizeToTray turns it back on.
            if (this.WindowState != FormWindowState.Minimized)
                notifyIconNormal.Visible = false;
            // Both event hooks are attached before ParseCommandLine runs, because parsing reports
            // problems through OnValidationError and formMain_ValidationError must already be
            // listening.
            this.PropertyChanged += formMain_PropertyChanged;
            this.ValidationError += formMain_ValidationError;

            // Saved options are loaded before the command line is parsed, and the option handlers
            // then write into the same Program.Options.
            Program.Options.LoadSettings();
            SetupLogBox();
            SetupToolTips();
            SetupErrorProvider(errorProviderMain);
            try
                {
                ParseCommandLine();
                }
            catch (Exception ex)
                {
                // Parse failures arrive here as the InvalidOperationException built in
                // ParseCommandLine, along with any other exception, and are reported as fatal.
                HandleCommandLineErrors(ex);
                }

            // RunMinimized applies only together with AutoRun, as the runmin help text states.
            if (Program.Options.AutoRunOptions.RunMinimized && Program.Options.AutoRunOptions.AutoRun)
                this.WindowState = FormWindowState.Minimized;

            // Starts in Loading button mode with a marquee bar, until the queue reports a status
            // after the form is shown.
            HandleQueueStatus(QueuedFiles.QueueStatus.Uninitialized);
            }

        private void HandleCommandLineErrors(Exception exception)
            {
            StringBuilder errorMessage = new StringBuilder();
            errorMessage.AppendLine("ERROR: Invalid command line options selected.  The application will exit.");
            errorMessage.AppendLine();
            errorMessage.AppendLine("Error Code: " + exception.HResult);
            errorMessage.AppendLine("Error Message: " + exception.Message);
            ErrorHandlingControls.HandleFatalError(exception, errorMessage, Program.AppName + " Command Line Error");
            }
        /// <summary>
        /// Called when the form is shown, this creates a QueuedFiles instance with the initial AQConfig settings
        /// and sets up the queue grid.
        /// </summary>
        private void InitQueue()
            {
            // Load Configuration
            QFiles = new QueuedFiles();
            // QFiles is assigned before AQConfig so that formMain_PropertyChanged has already
            // attached QFiles_PropertyChanged. Its AQConfig case then fills the two text boxes and
            // subscribes to the config.
            QFiles.AQConfig = LoadConfig();
            // The grid is bound only after the queue exists, since SetupQueueGridView returns
            // early when QFiles is null.
            SetupQueueGridView();
            }

        private void SetupLogBox()
            {
            // Replaces the designer's Courier New 9 font with the generic monospace family at size
            // 10.
            textBoxLog.Font = new Font(FontFamily.GenericMonospace, 10.0f);
            // From here on, log output is written into this text box, and textboxLog_TextChanged
            // keeps it scrolled to the end.
            SimpleLogger.Instance.ActivateSimpleFormControlLogger(textBoxLog);
            }

        private void SetupToolTips()
            {
            // A new ToolTip replaces the designer-created instance, so the settings below are the
            // ones in effect.
            toolTipMain = new ToolTip();
            toolTipMain.ShowAlways = true;
            toolTipMain.AutomaticDelay = 800; //800ms before popping up
            toolTipMain.SetToolTip(this.buttonEditConfig, "Edit the settings for this AutoQueue.");
            toolTipMain.SetToolTip(this.textBoxPlaylist, "The Playlist in Media Center that will be processed to build the Queue.");
            toolTipMain.SetToolTip(this.textBoxFieldToProcess, "The Media Center Field that will be parsed to select which Processor will be used for the file.");
            toolTipMain.SetToolTip(this.buttonProcess, "Run the Queue.");
            toolTipMain.SetToolTip(this.buttonCancel, "Cancel the currently running Queue.");
            toolTipMain.SetToolTip(this.buttonComplete, "The Queue is complete.  There is nothing to do but close the program!");
            toolTipMain.SetToolTip(this.labelQueueStatus, "The current status of the Queue.");
            toolTipMain.SetToolTip(this.textBoxQueueCount, "The number of files in the Queue.");
            toolTipMain.SetToolTip(this.buttonRefresh, "Click this button to refresh the Queue (with new files from Media Center).");
            toolTipMain.SetToolTip(this.textBoxLog, "The runtime log." + Environment.NewLine + "If Logging is enabled under Settings, this will also be saved to your user profile's AppData\\prirenix\\MCAutoQueue Directory.");
            }

        private void SetupErrorProvider(ErrorProvider errorProvider)
            {
            // Places the error icon to the left of the playlist box. HandleQueueStatus sets the
            // error text on Playlist_Error and clears it for Ready and Item_Error.
            errorProvider.SetIconAlignment(textBoxPlaylist, ErrorIconAlignment.MiddleLeft);
            }

        /// <summary>
        /// Each option handler writes straight into Program.Options. The short, long and alternate
        /// names of a flag, such as -a, --autorun and --AutoRun, all set the same value. Flag
        /// handlers act only on a non-null value, and show_help is the only result kept locally.
        /// </summary>
        private void ParseCommandLine()
            {
            // The objects that we're going to set during the command line options evaluation
            bool show_help = false;

            // Set up all the command line options
            var p = new OptionSet() {
                {
                    // The config argument allows you to specify a custom AQConfig file to be used.
                    // Otherwise the most-recent AutoConfig configuration will be used.
                    "c|config=", 
                    "the {AQCONFIG} file to use for processing.", 
                    v => 
                        {
                        // The config option requires a value, and an empty value leaves the
                        // current ConfigFile unchanged.
                        if (!String.IsNullOrEmpty(v)) 
                            Program.Options.ConfigFile = ParseConfigOption(v);
                        }
                },
                {
                    // The NoTimeout option disables all processor timeouts.
                    "notimeout",
                    "Disable all processor timeouts (not recommended).",
                    v => { if (v != null) Program.Options.DisableProcessorTimeouts = true; }
                },
                {
                    // The application will close after the Queue is complete
                    "e|autoexit",
                    "automatically exit after running.  This option is ignored if an error occurs and the relevant preference is set.",
                    v => { if (v != null) Program.Options.AutoRunOptions.AutoExit = true; }
                },
                {
                    "AutoExit",
                    "automatically exit after running (alternate syntax).",
                    v => { if (v != null) Program.Options.AutoRunOptions.AutoExit = true; }
                },
                {
                    //autorun activates the auto-running of the processor.
                    "a|autorun",
                    "automatically run the processor.",
                    v => { if (v != null) Program.Options.AutoRunOptions.AutoRun = true; }
                },
                {
                    "AutoRun",
                    "automatically run the processor (alternate syntax).",
                    v => { if (v != null) Program.Options.AutoRunOptions.AutoRun = true; }
                },
                {
                    //runmin starts the application minimized.
                    "m|runmin",
                    "start up minimized.  This has no effect if autorun is not also set.",
                    v => { if (v != null) Program.Options.AutoRunOptions.RunMinimized = true; }
                },
                {
                    "AutoMinimize",
                    "start up minimized (alternate syntax).",
                    v => { if (v != null) Program.Options.AutoRunOptions.RunMinimized = true; }
                },
                { 
                    // If the help option is specified, the program display some simple help information
                    // in a dialog and exit without running anything.
                    "h|help",  "show this message and exit", 
                    v => show_help = v != null 
                },
            };

            // Parse the command line arguments provided.
            List<string> extra;
            // The first element is the executable path, not an option. When it is the only
            // element, the method returns before parsing, so with no arguments none of the checks
            // below run.
            List<string> command_line_args = Environment.GetCommandLineArgs().ToList();
            if ((command_line_args != null) && (command_line_args.Count > 0))
                {
                command_line_args.RemoveAt(0);
                if (command_line_args.Count == 0)
                    return;
                }
            StringBuilder errorMessage;
            try
                {
                // Parse runs the matching handlers and returns the arguments it did not recognize.
                extra = p.Parse(command_line_args);
                }
            catch (OptionException e)
                {
                errorMessage = new StringBuilder("Command Line Error" + Environment.NewLine);
                errorMessage.AppendLine("  Parsing Error:");
                errorMessage.AppendLine("  " + e.Message);
                errorMessage.AppendLine("  AutoRun will be disabled.");
                // Rethrown with a readable message, so the catch block in InitForm can report it
                // through HandleCommandLineErrors.
                throw new InvalidOperationException(errorMessage.ToString(), e);
                }

            // ShowHelp ends the process after its dialog closes, so the checks below run only when
            // help was not requested.
            if (show_help)
                ShowHelp(p);

            // Leftover arguments are reported through OnValidationError, which fills in the caller
            // name, so formMain_ValidationError sees "ParseCommandLine" and disables AutoRun. For
            // example, the arguments "-a stray" set AutoRun but leave extra = ["stray"], so the
            // queue will not start on its own.
            if ((extra != null) && (extra.Count > 0)) // Leftover/unrecognized parameters
                {
                errorMessage = new StringBuilder();
                errorMessage.AppendLine("Command Line Error: Unrecognized Command Line Options Provided");
                foreach (string message in extra)
                    errorMessage.AppendLine("  " + message);
                OnValidationError(errorMessage.ToString());
                return;
                }

            // AutoExit requires AutoRun. The validation handler disables AutoRun and, because
            // AutoExit is set, exits the process with code 1.
            if (Program.Options.AutoRunOptions.AutoExit && !Program.Options.AutoRunOptions.AutoRun)
                {
                OnValidationError("Command Line Error: AutoExit specified without AutoRun.");
                }
            }

        private FileInfo ParseConfigOption(string fileName)
            {
            // FileInfo resolves a relative name against the current directory. The file need not
            // exist here, because LoadConfig checks for it.
            return new FileInfo(fileName);
            }

        private AQSettings LoadConfig()
            {
            // A missing config file falls back to the example settings without any error report.
            if (!File.Exists(Program.Options.ConfigFile.FullName))
                return AQSettings.LoadExampleSettings();

            else try
                {
                return AQSettings.LoadSettingsFromFile(Program.Options.ConfigFile);
                }
            catch (Exception ex)
                {
                // Only these exception types are treated as a bad config file: they are reported
                // as non-fatal and the example settings are used instead. Any other exception is
                // rethrown unchanged.
                if ((ex is ArgumentNullException) || (ex is System.Security.SecurityException) ||
                    (ex is ArgumentException) || (ex is UnauthorizedAccessException) || (ex is PathTooLongException) ||
                    (ex is NotSupportedException) || (ex is InvalidOperationException))
                    {
                    StringBuilder errorMessage = new StringBuilder();
                    errorMessage.AppendLine("Unable to load selected aqconfig file: " + Program.Options.ConfigFile.FullName);
                    errorMessage.AppendLine();
                    errorMessage.AppendLine("  Error Message: " + ex.Message);
                    errorMessage.AppendLine("  Loading default example configuration instead.");
                    ErrorHandlingControls.ReportNonFatalError(ex, errorMessage, Program.AppName + " Error Loading Configuration");
                    
                    return AQSettings.LoadExampleSettings();
                    }
                else
                    throw;
                }
            }

        private void SetupQueueGridView()
            {
            // The grid stays hidden while its columns are configured. Clearing DataSource first
            // drops the columns of any earlier binding.
            dataGridViewQFiles.Visible = false;
            dataGridViewQFiles.DataSource = null;
            if (QFiles == null)
                return;
            // Columns are generated from the properties of the bound items, so the column names
            // used below must match those property names. The string indexer returns null for an
            // unknown name, and the property access that follows would then throw.
            dataGridViewQFiles.DataSource = QFiles.List;

            RefreshQueueGridView();
            // These bound properties stay in the grid but are hidden from view.
            dataGridViewQFiles.Columns["UniqueID"].Visible = false;
            dataGridViewQFiles.Columns["MCFile"].Visible = false;
            dataGridViewQFiles.Columns["Processor"].Visible = false;
            dataGridViewQFiles.Columns["FileExists"].Visible = false;
            dataGridViewQFiles.Columns["AQConfig"].Visible = false;
            dataGridViewQFiles.Columns["ProcessorConfig"].Visible = false;
            dataGridViewQFiles.Columns["Status"].Width = 80;

            dataGridViewQFiles.Columns["Filename"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewQFiles.Columns["Argument"].Width = 180;
            dataGridViewQFiles.Columns["ProcessorField"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            dataGridViewQFiles.Columns["Status"].ToolTipText = "The status of the file to be processed.";
            dataGridViewQFiles.Columns["Filename"].ToolTipText = "The file from MC that will be used as the source.";
            dataGridViewQFiles.Columns["Argument"].ToolTipText = "The additional command line argument that will be sent to the Processor executable.";
            dataGridViewQFiles.Columns["ProcessorField"].HeaderText = "Processor Field";
            dataGridViewQFiles.Columns["ProcessorField"].ToolTipText = "The key from Media Center";

            dataGridViewQFiles.Visible = true;
            // Freezes the widths that the auto-size modes produced: each column's current width
            // becomes a fixed width with a 40-pixel minimum, so the user can resize columns. For
            // example, a ProcessorField column sized by AllCells to 120 pixels keeps 120 as its
            // fixed width.
            for (int index = 0; index < dataGridViewQFiles.Columns.Count; index++)
                {
                int minSize = dataGridViewQFiles.Columns[index].Width;
                dataGridViewQFiles.Columns[index].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridViewQFiles.Columns[index].Width = minSize;
                dataGridViewQFiles.Columns[index].MinimumWidth = 40;
                }
            // Filename goes back to Fill after the loop so that it takes up the remaining width.
            dataGridViewQFiles.Columns["Filename"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Row coloring by file status is attached here rather than in the designer.
            dataGridViewQFiles.CellFormatting += dataGridViewQFiles_CellFormatting;
            }

        /// <summary>
        /// Writes every option prototype and description from the OptionSet into the help dialog,
        /// then ends the process with exit code 1 once the dialog is closed.
        /// </summary>
        private void ShowHelp(OptionSet p)
            {
            SimpleLogger.Instance.Info("Showing command line Help Message and exiting.");
            StringBuilder helpMessage = new StringBuilder();
            helpMessage.AppendLine(Program.AppNameText + " Command Line Help");
            helpMessage.AppendLine();
            helpMessage.AppendLine("Usage:");
            helpMessage.AppendLine("Process Media Center files using settings provided in the AQConfig file.");
            helpMessage.AppendLine("If no --config option is provided, the most-recently used automatic config file will be used.");
            helpMessage.AppendLine();
            helpMessage.AppendLine("Options:");

            StringWriter sw = new StringWriter();
            p.WriteOptionDescriptions(sw);
            helpMessage.Append(sw);

            formCommandHelp helpForm = new formCommandHelp();
            helpForm.HelpContents = helpMessage;
            helpForm.ShowDialog();
            
            Environment.Exit(1);
            }

        /// <summary>
        /// Called from QFiles_PropertyChanged on every Status change, and directly after a refresh
        /// or a settings change, so all status-driven UI changes are made here.
        /// </summary>
        private void HandleQueueStatus(QueuedFiles.QueueStatus status)
            {
            switch (status)
                {
                case QueuedFiles.QueueStatus.Uninitialized :
                    labelQueueStatus.Text = "Uninitialized";
                    progressBarQueue.Style = ProgressBarStyle.Marquee;
                    progressBarQueue.MarqueeAnimationSpeed = 30;
                    ConfigureButtons(ButtonMode.Loading);
                    break;
                case QueuedFiles.QueueStatus.Initializing:
                    labelQueueStatus.Text = "Intializing";
                    progressBarQueue.Style = ProgressBarStyle.Marquee;
                    ConfigureButtons(ButtonMode.Loading);
                    break;
                case QueuedFiles.QueueStatus.Ready :
                    labelQueueStatus.Text = "READY";
                    labelQueueStatus.ForeColor = System.Drawing.Color.Green;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    ConfigureButtons(ButtonMode.Normal);
                    errorProviderMain.SetError(textBoxPlaylist, String.Empty);
                    SimpleLogger.Instance.Info("Queue Ready.");
                    ShowTrayBalloon("Queue Ready.");
                    RefreshQueueGridView();
                    // With AutoRun, every change to Ready starts processing at once, including a
                    // Ready reached after a refresh or after the settings dialog.
                    if (Program.Options.AutoRunOptions.AutoRun)
                        QFiles.ProcessQueue();
                    break;
                case QueuedFiles.QueueStatus.Playlist_Error : 
                    labelQueueStatus.Text = "Playlist Error";
                    labelQueueStatus.ForeColor = System.Drawing.Color.Red;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    ConfigureButtons(ButtonMode.Error);
                    // ExitType is set to Failed here, but CheckBeforeExit recomputes it from the
                    // queue status through GetExitType when the form closes.
                    Program.ExitType = Program.ExitTypes.Failed;
                    errorProviderMain.SetError(textBoxPlaylist, "Selected playlist is invalid or does not exist in Media Center.  Open Settings and select a valid playlist to continue.");
                    CheckAutoExit();
                    break;
                case QueuedFiles.QueueStatus.Item_Error :
                    labelQueueStatus.Text = "Item Error";
                    labelQueueStatus.ForeColor = System.Drawing.Color.Red;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    ConfigureButtons(ButtonMode.Error);
                    errorProviderMain.SetError(textBoxPlaylist, String.Empty);
                    RefreshQueueGridView();
                    CheckAutoExit();
                    break;
                case QueuedFiles.QueueStatus.Processing:
                    labelQueueStatus.Text = "Processing...";
                    labelQueueStatus.ForeColor = System.Drawing.Color.Green;
                    progressBarQueue.Visible = true;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    progressBarQueue.Minimum = 0;
                    // The bar counts items from 0 to ProcessTotalItems in steps of 1. It is reset
                    // to 0 so that a second run starts empty, and HandleQueueProgress moves it
                    // forward per item.
                    progressBarQueue.Maximum = QFiles.ProcessTotalItems;
                    if (progressBarQueue.Value > 0)
                        progressBarQueue.Value = 0;
                    progressBarQueue.Step = 1;
                    ConfigureButtons(ButtonMode.Processing);

                    SimpleLogger.Instance.Info("Starting Queue Processing...");
                    // Under AutoRun with runmin, the window goes to the tray when processing
                    // starts, even if the user restored it earlier.
                    if (Program.Options.AutoRunOptions.RunMinimized && Program.Options.AutoRunOptions.AutoRun)
                        MinimizeToTray();
                    ShowTrayBalloon("Starting Queue Processing...");
                    break;
                case QueuedFiles.QueueStatus.Complete :
                    labelQueueStatus.Text = "Complete";
                    labelQueueStatus.ForeColor = System.Drawing.SystemColors.ControlText;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    ConfigureButtons(ButtonMode.Complete);
                    SimpleLogger.Instance.Info("Queue Complete.");
                    ShowTrayBalloon("Queue Complete.");
                    CheckAutoExit();
                    break;
                case QueuedFiles.QueueStatus.Failed:
                    labelQueueStatus.Text = "Failed!";
                    labelQueueStatus.ForeColor = System.Drawing.Color.Red;
                    progressBarQueue.Style = ProgressBarStyle.Blocks;
                    // Failed uses the same Complete button mode as Complete; only the label, log
                    // level and balloon differ.
                    ConfigureButtons(ButtonMode.Complete);
                    SimpleLogger.Instance.Warn("Queue Completed, but one or more items Failed.");
                    ShowTrayBalloon("Queue Completed, but one or more items failed.");
                    CheckAutoExit();
                    break;
                default :
                    break;
                }
            }

        private void RefreshQueueGridView()
            {
            // Repainting raises CellFormatting again, so row colors follow the updated file
            // statuses.
            dataGridViewQFiles.Refresh();
            }

        /// <summary>
        /// Button Modes (controlled by QueueStatus) indicate which buttons are currently visible on the panel.
        /// Uninitialized and Initializing both use the Loading mode.  
        /// </summary>
        /// <param name="buttonMode">ButtonMode</param>
        private void ConfigureButtons(ButtonMode buttonMode)
            {
            // Process, Cancel and Complete share the same location and size, and each mode makes
            // exactly one of them visible: Process for Error, Loading and Normal, Cancel for
            // Processing, and Complete for Complete. The tray items are looked up by their Name
            // values, so a renamed item would make these lookups return null.
            switch (buttonMode)
                {
                case ButtonMode.Error :
                    this.buttonCancel.Visible = false;
                    this.buttonComplete.Visible = false;
                    this.buttonProcess.Visible = true;
                    this.buttonProcess.Enabled = false;
                    this.buttonRefresh.Enabled = true;
                    this.buttonEditConfig.Enabled = true;
                    this.contextMenuStripTray.Items["processQueueToolStripMenuItem"].Enabled = false;
                    this.contextMenuStripTray.Items["cancelQueueToolStripMenuItem"].Enabled = false;
                    break;
                case ButtonMode.Loading :
                    this.buttonCancel.Visible = false;
                    this.buttonComplete.Visible = false;
                    this.buttonProcess.Visible = true;
                    this.buttonProcess.Enabled = false;
                    this.buttonRefresh.Enabled = false;
                    this.buttonEditConfig.Enabled = false;
                    this.contextMenuStripTray.Items["processQueueToolStripMenuItem"].Enabled = false;
                    this.contextMenuStripTray.Items["cancelQueueToolStripMenuItem"].Enabled = false;
                    break;
                case ButtonMode.Normal :
                    this.buttonCancel.Visible = false;
                    this.buttonComplete.Visible = false;
                    this.buttonProcess.Visible = true;
                    this.buttonProcess.Enabled = true;
                    this.buttonRefresh.Enabled = true;
                    this.buttonEditConfig.Enabled = true;
                    this.contextMenuStripTray.Items["processQueueToolStripMenuItem"].Enabled = true;
                    this.contextMenuStripTray.Items["cancelQueueToolStripMenuItem"].Enabled = false;
                    break;
                case ButtonMode.Processing :
                    this.buttonCancel.Visible = true;
                    this.buttonComplete.Visible = false;
                    this.buttonProcess.Visible = false;
                    this.buttonProcess.Enabled = false;
                    // Cancel is enabled again on each run because buttonCancel_Click disabled it
                    // after the last request.
                    this.buttonCancel.Enabled = true;
                    this.buttonRefresh.Enabled = false;
                    this.buttonEditConfig.Enabled = false;
                    this.contextMenuStripTray.Items["processQueueToolStripMenuItem"].Enabled = false;
                    this.contextMenuStripTray.Items["cancelQueueToolStripMenuItem"].Enabled = true;
                    break;
                case ButtonMode.Complete :
                    this.buttonCancel.Visible = false;
                    this.buttonComplete.Visible = true;
                    this.buttonProcess.Visible = false;
                    this.buttonProcess.Enabled = false;
                    this.buttonCancel.Enabled = false;
                    this.buttonRefresh.Enabled = true;
                    this.buttonEditConfig.Enabled = true;
                    this.contextMenuStripTray.Items["processQueueToolStripMenuItem"].Enabled = false;
                    this.contextMenuStripTray.Items["cancelQueueToolStripMenuItem"].Enabled = false;
                    break;
                default :
                    break;
                }
            }

        private void HandleQueueProgress(int currentCount)
            {
            // A count of zero is ignored. Values must stay within the 0 to ProcessTotalItems range
            // set for the Processing status, or the progress bar throws.
            if (currentCount > 0)
                {
                progressBarQueue.Value = currentCount;
                // The count is 1-based and rows are 0-based: with item 3 of 5, the bar shows 3 of
                // 5 and row index 2 becomes the first visible row.
                dataGridViewQFiles.FirstDisplayedScrollingRowIndex = currentCount - 1;
                dataGridViewQFiles.Refresh();
                }
            }

        internal void ShowSettingsDialog()
            {
            formSettings settingsWindow = new formSettings();
            // The dialog works on the value returned by Duplicate(). Only when it closes with OK
            // is its AQConfig assigned back to the queue.
            settingsWindow.AQConfig = QFiles.AQConfig.Duplicate();
            // Clears the playlist error before the dialog opens. After OK, HandleQueueStatus sets
            // it again if the status is still Playlist_Error; after Cancel it stays cleared.
            errorProviderMain.SetError(textBoxPlaylist, String.Empty);
            if (settingsWindow.ShowDialog(this) == DialogResult.OK)
                {
                QFiles.AQConfig = settingsWindow.AQConfig;
                HandleQueueStatus(QFiles.Status);
                }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            settingsWindow.Dispose();
            }
        #endregion

        #region user settings (file) management
        /// <summary>
        /// Called only when closing goes ahead. Application options are always saved, while the
        /// current config is written to ConfigFile only when AutoSaveConfig is set.
        /// </summary>
        private void SaveUserSettings()
            {
            Program.Options.SaveSettings();
            if (Program.Options.AutoSaveConfig)
                AQSettings.SaveSettingsToFile(QFiles.AQConfig, Program.Options.ConfigFile);
            }
        #endregion

        #region other common code
        /// <summary>
        /// Runs after each finishing status: Playlist_Error, Item_Error, Complete and Failed.
        /// Without AutoExit, it only brings a minimized window back so the result can be seen. With
        /// AutoExit, Complete closes the form, after the 5-second timer when minimized, and any
        /// other status restores the window and asks for confirmation.
        /// </summary>
        private void CheckAutoExit()
            {
            // Nothing is decided while items are still being processed.
            if (QFiles.Status != QueuedFiles.QueueStatus.Processing)
                if (Program.Options.AutoRunOptions.AutoExit)
                    {
                    if (QFiles.Status == QueuedFiles.QueueStatus.Complete)
                        {
                        SimpleLogger.Instance.Info("AutoExiting MCAutoQueue: The Queue was processed.");
                        if (WindowState == FormWindowState.Minimized)
                            {
                            timerQuit.Start();
                            }
                        else
                            Close();
                        }
                    else
                        {
                        if (WindowState == FormWindowState.Minimized)
                            RestoreFromTray();
                        StringBuilder message = new StringBuilder();
                        // With AutoExit, a Failed queue shows the failure text, while a queue
                        // stopped at Playlist_Error shows the not-run text, because it never
                        // reached Processing.
                        if (QFiles.Status == QueuedFiles.QueueStatus.Failed)
                            {
                            message.AppendLine("The Queue failed!");
                            message.AppendLine("One or more items in the Queue Failed to process properly.  Please review the log for more details.");
                            }
                        else
                            {
                            message.AppendLine("The Queue hasn't been run yet!");
                            message.AppendLine("Either the MCAutoQueue Settings contain an error, or the AutoRun option was not specified.  The AutoExit option should only be used with the AutoRun option.");
                            }
                        message.AppendLine();
                        message.AppendLine("Are you sure you want to exit?");
                        message.AppendLine("(This message will timeout in 30 seconds.)");
                        // Yes is the default button of the prompt.
                        var confirmResult = MessageBoxEx.Show(message.ToString(), Program.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 30000);
                        if (confirmResult == DialogResult.Yes)
                            {
                            // Only the not-run case gets an extra warning here; a failed result is
                            // logged at exit by CheckBeforeExit.
                            if (QFiles.Status != QueuedFiles.QueueStatus.Failed)
                                SimpleLogger.Instance.Warn("MCAutoQueue was AutoExited without running the Queue.  Check your settings.");
                            //else, we will log the queue failed result.
                            Close();
                            }
                        }
                    }
                else if (WindowState == FormWindowState.Minimized)
                    RestoreFromTray();
            }

        /// <summary>
        /// Asks for confirmation only while processing, with No as the default button. When closing
        /// goes ahead, it stores the exit type for formMain_FormClosed and logs it; an exit type
        /// outside the three known values throws from the closing handler.
        /// </summary>
        private void CheckBeforeExit(object sender, FormClosingEventArgs e)
            {
            if ((QFiles != null) && (QFiles.Status == QueuedFiles.QueueStatus.Processing))
                {
                string message = "The Queue is currently running!" + Environment.NewLine + Environment.NewLine +
                    "Are you sure you want to shut-down MCAutoQueue?";
                DialogResult confirmResult = MessageBox.Show(message, Program.AppNameText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (confirmResult == DialogResult.No)
                    e.Cancel = true;
                else
                    SimpleLogger.Instance.Warn("MCAutoQueue was closed while the Queue was running.  Why are you so mean?");
                }
            // When the close was cancelled, no exit status is computed or logged.
            if (!e.Cancel)
                {
                Program.ExitType = GetExitType();
                switch (Program.ExitType)
                    {
                    case Program.ExitTypes.Normal :
                        SimpleLogger.Instance.Info("Exit Status (" + (int) Program.ExitType + "): Normal");
                        break;
                    case Program.ExitTypes.Cancelled :
                        SimpleLogger.Instance.Warn("Exit Status (" + (int)Program.ExitType + "): Queue Cancelled by user or there was nothing to process.");
                        break;
                    case Program.ExitTypes.Failed :
                        SimpleLogger.Instance.Error("Exit Status (" + (int)Program.ExitType + "): One or more of the items in the Queue failed.");
                        break;
                    default :
                        SimpleLogger.Instance.Fatal("Exit Status Undefined!");
                        throw new ApplicationException("The Program Exit status is invalid (or undefined in the FormClosing logging checker).  Exit Type: " + Program.ExitType);
                    }
                SimpleLogger.Instance.GoodByeMessage(Program.AppNameText);
                }
            }

        /// <summary>
        /// Complete maps to Normal and Failed maps to Failed. Every other status, including Ready,
        /// Item_Error, Playlist_Error or a queue still running, maps to Cancelled, as does having
        /// no queue at all.
        /// </summary>
        private Program.ExitTypes GetExitType()
            {
            Program.ExitTypes exitType = Program.ExitTypes.Normal;
            if (QFiles != null)
                {
                if (QFiles.Status == QueuedFiles.QueueStatus.Complete)
                    exitType = Program.ExitTypes.Normal;
                else if (QFiles.Status == QueuedFiles.QueueStatus.Failed)
                    exitType = Program.ExitTypes.Failed;
                else
                    exitType = Program.ExitTypes.Cancelled;
                }
            else
                exitType = Program.ExitTypes.Cancelled;
            return exitType;
            }
        #endregion
        }
    }
