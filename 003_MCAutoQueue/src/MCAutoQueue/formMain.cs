/*
 * Drives the main window of the queue processor. It holds the one QueuedFiles instance in QFiles,
 * listens to its PropertyChanged events, and turns status, progress, count and config changes into
 * label, grid and tray updates. The constructor runs InitForm, and the queue itself is created
 * only when the form is first shown. Assigning QFiles raises the form's own PropertyChanged, whose
 * handler subscribes to the queue and its AQConfig. Buttons and the tray menu send commands back
 * to QFiles to process, cancel or rebuild, and minimizing hides the window behind the tray icon,
 * which also carries balloon notifications.
 */
#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using prirenix.Common.Controls;
using prirenix.Common.Logging;
using prirenix.Common.Utilities;
using prirenix.Utilities.Controls;
using MCAutoQueue.Properties;
#endregion

namespace MCAutoQueue
    {
    public partial class formMain : Form, INotifyPropertyChanged, INotifyValidationError
        {
        #region data members

        /// <summary>
        /// Backing field for QFiles. Assign it only through the property, so the change
        /// notification that wires up the queue's events is raised.
        /// </summary>
        private QueuedFiles _qFiles;
        #endregion

        #region constructor

        /// <summary>
        /// InitializeComponent must run first because InitForm reads and changes the
        /// designer-created controls.
        /// </summary>
        public formMain()
            {
            InitializeComponent();
            InitForm();
            }
        #endregion

        #region properties
        /// <summary>
        /// The current active QueuedFiles list
        /// </summary>
        internal QueuedFiles QFiles
            {
            get { return _qFiles; }
            // SetProperty raises PropertyChanged with the name "QFiles" only when a different
            // instance is assigned, and formMain_PropertyChanged then attaches the queue handlers.
            // Reassigning the same instance subscribes nothing.
            private set { SetProperty(ref _qFiles, value); }
            }
        #endregion

        #region event handlers
        private void formMain_Shown(Object sender, EventArgs e)
            {
            // Shown fires after InitForm has parsed the command line and set the window state, so
            // the queue is created with those options already in place.
            InitQueue();
            }

        private void formMain_FormClosing(Object sender, FormClosingEventArgs e)
            {
            // CheckBeforeExit may set e.Cancel after asking the user, and settings are saved only
            // when the close goes ahead.
            CheckBeforeExit(sender, e);
            if (!e.Cancel)
                SaveUserSettings();
            }

        private void formMain_FormClosed(Object sender, FormClosedEventArgs e)
            {
            // Program.ExitType was set by CheckBeforeExit during FormClosing, so the process exit
            // code reflects the final queue status.
            System.Environment.ExitCode = (int)Program.ExitType;
            // Mono leaves the tray icon out of the form's components, and removing it at shutdown fails
            notifyIconNormal.Dispose();
            }

        /// <summary>
        /// When a Validation fails (e.g. when parsing the command line) this event will be raised.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">ValidationErrorEventArgs</param>
        void formMain_ValidationError(object sender, ValidationErrorEventArgs args)
            {
            // OnValidationError fills CallerMemberName with the name of the raising method, so
            // only errors raised from ParseCommandLine are handled here and others are ignored.
            if (args.CallerMemberName == "ParseCommandLine")
                {
                Program.Options.AutoRunOptions.AutoRun = false;
                StringBuilder additionalMessage = new StringBuilder();
                // Adds one extra line break when the message does not already end in a newline, so
                // the note below is always set off by a blank line: "X" gets two breaks and "X\n"
                // gets one.
                if (args.ErrorMessage[args.ErrorMessage.Length - 1] != '\n')
                    additionalMessage.AppendLine();
                additionalMessage.AppendLine();
                additionalMessage.Append(Program.Options.AutoRunOptions.AutoExit ?
                    "AutoRun will be disabled and application will exit." :
                    "AutoRun will be disabled.");
                MessageBoxEx.Show(args.ErrorMessage + additionalMessage + Environment.NewLine + "(This message will close in 30 seconds.)", 
                    Program.AppName + " Command Line Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error, 30000);
                SimpleLogger.Instance.Error(args.ErrorMessage);
                SimpleLogger.Instance.Error(additionalMessage.ToString());

                // Environment.Exit ends the process at once with code 1, without going through
                // FormClosing. Without AutoExit the window stays open with AutoRun turned off.
                if (Program.Options.AutoRunOptions.AutoExit) Environment.Exit(1);
                }
            }

        private void formMain_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            // Only the QFiles property is tracked. The config may still be null when the queue is
            // first assigned, because InitQueue sets AQConfig afterwards; in that case
            // QFiles_PropertyChanged subscribes when AQConfig changes.
            if (e.PropertyName == "QFiles")
                {
                if (QFiles != null)
                    {
                    QFiles.PropertyChanged += QFiles_PropertyChanged;
                    if (QFiles.AQConfig != null)
                        QFiles.AQConfig.PropertyChanged += AQConfig_PropertyChanged;
                    }
                }
            }

        private void dataGridViewQFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
            //Change color on rows that reflect a missing processor or missing file
            if ((e.RowIndex >= 0) && (dataGridViewQFiles.Rows.Count > e.RowIndex))
                {
                QueuedFile qFile = (QueuedFile)dataGridViewQFiles.Rows[e.RowIndex].DataBoundItem;
                // Checking and Processor_Missing paint the whole row red through the row's
                // DefaultCellStyle, while File_Missing and Processing color only the Status cell.
                // The row style persists between formatting passes, so the last branch resets both
                // the row and the cell; otherwise a row whose status changed would stay red.
                if (qFile.Status == QueuedFile.QueueFileStatus.Checking)
                    dataGridViewQFiles.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                else if (qFile.Status == QueuedFile.QueueFileStatus.Processor_Missing)
                    dataGridViewQFiles.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                else if ((qFile.Status == QueuedFile.QueueFileStatus.File_Missing) && (dataGridViewQFiles.Columns[e.ColumnIndex].Name == "Status"))
                    e.CellStyle.ForeColor = System.Drawing.Color.Red;
                else if ((qFile.Status == QueuedFile.QueueFileStatus.Processing) && (dataGridViewQFiles.Columns[e.ColumnIndex].Name == "Status"))
                    e.CellStyle.ForeColor = System.Drawing.Color.Green;
                else
                    {
                    dataGridViewQFiles.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
                    e.CellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
                    }
                }
            }

        private void buttonRefresh_Click(object sender, EventArgs e)
            {
            // BuildQueue is followed by an explicit HandleQueueStatus call, so buttons and labels
            // are refreshed even when no Status change event is raised.
            QFiles.BuildQueue();
            HandleQueueStatus(QFiles.Status);
            }

        private void textboxLog_TextChanged(object sender, EventArgs e)
            {
            // Moving the caret to the end and scrolling to it keeps the newest log line in view as
            // the logger appends text.
            textBoxLog.SelectionLength = 0;
            textBoxLog.SelectionStart = textBoxLog.Text.Length;
            textBoxLog.ScrollToCaret();
            textBoxLog.Refresh();
            }

        private void buttonEditConfig_Click(object sender, EventArgs e)
            {
            ShowSettingsDialog();
            }

        private void pictureBoxLogo_Click(object sender, EventArgs e)
            {
            AboutBoxMCAutoQueue aboutBox = new AboutBoxMCAutoQueue();
            aboutBox.ShowDialog();
            }

        private void buttonProcess_Click(object sender, EventArgs e)
            {
            // The click is ignored unless the queue is Ready. ConfigureButtons enables this button
            // only in Normal mode, which HandleQueueStatus uses for Ready.
            if (QFiles.Status == QueuedFiles.QueueStatus.Ready)
                QFiles.ProcessQueue();
            }

        private void buttonCancel_Click(object sender, EventArgs e)
            {
            // Only a flag is set, and as the logged message says, the running item finishes before
            // the queue stops. Both cancel controls are disabled so the request is made once, and
            // the Processing button mode enables them again on the next run.
            QFiles.ProcessCancel = true;
            SimpleLogger.Instance.Info("Cancel Requested: The current item will complete and then the queue will be stopped.");
            buttonCancel.Enabled = false;
            cancelQueueToolStripMenuItem.Enabled = false;
            }

        private void buttonComplete_Click(object sender, EventArgs e)
            {
            string infoMessage = "Processing is complete and the queue should be empty (of all but missing files)." + Environment.NewLine + Environment.NewLine +
                "If you think files may have been added since the queue was last run, you can refresh the queue with the refresh button." + Environment.NewLine +
                "Otherwise, there's nothing left to do but close MCAutoQueue." + Environment.NewLine + Environment.NewLine +
                "(In the future, you can use MCAutoQueue's command line options to automatically quit the application when the queue finishes.)";
            MessageBox.Show(infoMessage, "Queue Complete", MessageBoxButtons.OK);
            }

        private void timerQuit_Tick(object sender, EventArgs e)
            {
            // timerQuit has a 5000 ms interval and is started by CheckAutoExit when the queue
            // completes while the window is minimized. The form therefore closes about five
            // seconds later, through the normal FormClosing path.
            Close();
            }


        /// <summary>
        /// Event handler for when AQConfigs preferences change
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        void AQConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            switch (e.PropertyName)
                {
                case "QueuePlaylistPath" :
                    // Mirrors the two displayed settings into the read-only text boxes. Other
                    // config properties are not shown on this form.
                    textBoxPlaylist.Text = QFiles.AQConfig.QueuePlaylistPath;
                    break;
                case "FieldToProcess":
                    textBoxFieldToProcess.Text = QFiles.AQConfig.FieldToProcess;
                    break;
                default:
                    break;
                }
            }
        private void QFiles_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            switch (e.PropertyName)
                {
                case "AQConfig" :
                    // A newly assigned config is shown and subscribed here, because
                    // formMain_PropertyChanged only covers the config present when QFiles itself
                    // was set.
                    textBoxPlaylist.Text = QFiles.AQConfig.QueuePlaylistPath;
                    textBoxFieldToProcess.Text = QFiles.AQConfig.FieldToProcess;
                    QFiles.AQConfig.PropertyChanged += AQConfig_PropertyChanged;
                    break;
                case "Status":
                    HandleQueueStatus(QFiles.Status);
                    break;
                case "StatusMessage":
                    // Empty messages are skipped, so clearing StatusMessage logs nothing. A
                    // non-empty message is logged as an error and shown in a balloon with the
                    // error icon.
                    if (!String.IsNullOrEmpty(QFiles.StatusMessage))
                        {
                        //Write the Queue StatusMessage to the Log
                        SimpleLogger.Instance.Error(QFiles.StatusMessage);
                        ShowTrayBalloon(QFiles.StatusMessage, ToolTipIcon.Error);
                        }
                    break;
                case "ProcessCurrentItem":
                    HandleQueueProgress(QFiles.ProcessCurrentItem);
                    break;
                case "PlaylistCount":
                    // The count comes straight from the queue, while the grid itself is bound to
                    // QFiles.List in SetupQueueGridView.
                    textBoxQueueCount.Text = QFiles.PlaylistCount.ToString();
                    break;
                }
            }
        #endregion

        #region tray context menu event handlers
        
        private void notifyIconNormal_DoubleClick(object sender, EventArgs e)
            {
            RestoreFromTray();
            }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
            {
            RestoreFromTray();
            }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
            {
            RestoreFromTray();
            // The window is restored first because ShowSettingsDialog opens the dialog with this
            // form as its owner.
            ShowSettingsDialog();
            }

        private void processQueueToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Throws InvalidOperationException unless the queue is Ready. ConfigureButtons enables
            // this menu item only in Normal mode.
            if (QFiles.Status == QueuedFiles.QueueStatus.Ready)
                QFiles.ProcessQueue();
            else
                throw new InvalidOperationException();
            }

        private void cancelQueueToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Unlike the button, the tray item checks for Processing first, because the tray menu
            // can be opened at any time. The cancel steps are the same as in buttonCancel_Click.
            if (QFiles.Status == QueuedFiles.QueueStatus.Processing)
                {
                QFiles.ProcessCancel = true;
                SimpleLogger.Instance.Info("Cancel Requested: The current item will complete and then the queue will be stopped.");
                buttonCancel.Enabled = false;
                cancelQueueToolStripMenuItem.Enabled = false;
                }
            }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Close goes through formMain_FormClosing, so a running queue still prompts for
            // confirmation.
            Close();
            }
        #endregion

        #region tray safety net
        /// <summary>
        /// The fall-back method for trapping the minimize event and switching to the tray icon.
        /// This already happens in multiple places, but this is a final net that checks 
        /// for the form state change to minimized.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void formMain_Resize(object sender, EventArgs e)
            {
            // Runs on every resize. A size change that is not a minimize hides the tray icon again
            // through the else branch of MinimizeToTray.
            MinimizeToTray();
            }

        private void MinimizeToTray()
            {
            if (WindowState == FormWindowState.Minimized)
                {
                // The icon must be visible before the balloon is shown, since ShowTrayBalloon does
                // nothing while the icon is hidden.
                notifyIconNormal.Visible = true;
                notifyIconNormal.BalloonTipIcon = ToolTipIcon.Info;
                if (Settings.Default.ShowIntroTooltips)
                    {
                    string infoMessage = "MCAutoQueue has been minimized to the System Tray." + Environment.NewLine +
                        Environment.NewLine + "To access the application in the future, you can double-click on the tray icon, or use the right-click context menu.";
                    ShowTrayBalloon(infoMessage);
                    // The intro balloon is shown once per user: the flag is cleared and saved
                    // right away.
                    Settings.Default.ShowIntroTooltips = false;
                    Settings.Default.Save();
                    }
                // Hide removes the window from the taskbar, leaving the tray icon as the way back.
                Hide();
                }
            else
                notifyIconNormal.Visible = false;
            }

        private void RestoreFromTray()
            {
            // Show must come before the state change because MinimizeToTray hid the window. The
            // log is then scrolled to its end again so the latest entries are visible.
            Show();
            if (WindowState == FormWindowState.Minimized)
                {
                WindowState = FormWindowState.Normal;
                Activate();

                textBoxLog.SelectionLength = 0;
                textBoxLog.SelectionStart = textBoxLog.Text.Length;
                textBoxLog.ScrollToCaret();
                textBoxLog.Refresh();
                }
            }

        internal void ShowTrayBalloon(string message)
            {
            // Uses a default balloon time of 3 seconds with the Info icon. The shorter overloads
            // all end in the four-argument version.
            int timeout = 3;
            ShowTrayBalloon(message, timeout, ToolTipIcon.Info);
            }
        internal void ShowTrayBalloon(string message, int secondsTimeout)
            {
            ShowTrayBalloon(message, secondsTimeout, ToolTipIcon.Info);
            }
        internal void ShowTrayBalloon(string message, ToolTipIcon icon)
            {
            int timeout = 3;
            ShowTrayBalloon(message, timeout, icon);
            }
        internal void ShowTrayBalloon(string message, int secondsTimeout, ToolTipIcon icon)
            {
            // Balloons appear only when the user setting allows them and the tray icon is visible,
            // which happens while the window is minimized to the tray. Otherwise the call does
            // nothing.
            if (Settings.Default.ShowTrayTooltips && notifyIconNormal.Visible)
                {
                // ShowBalloonTip takes milliseconds, so the seconds value is converted first.
                int timeout = (int)TimeSpanUtil.ConvertSecondsToMilliseconds(secondsTimeout);
                notifyIconNormal.ShowBalloonTip(timeout, Program.AppNameText, message, icon);
                }
            }
        #endregion
        }
    }
