/*
 * A WinForms user control that edits a logger options object through a save-log checkbox, a
 * rotate-log checkbox, a delete-old-logs checkbox and a day count. Assigning Options enables the
 * control and copies the stored settings into the controls. Each control's change handler writes
 * its value back into Options, sets ConfigChanged and enables or disables the dependent controls.
 * Options must be set before any control changes, because every handler reads it without a null
 * check.
 */
using System;
using System.Windows.Forms;

namespace prirenix.Common.Controls
{

    public partial class panelLoggerOptions : UserControl
    {
        public panelLoggerOptions()
        {
            //Initialize Form
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until assigned; both the setter and the Load handler skip ShowLoggerOptions
        /// while it is null.
        /// </summary>
        private LegacyOptions.ILoggerOptions _options;
        /// <summary>
        /// The logger options the panel shows and edits; the panel is enabled once it has them.
        /// </summary>
        public LegacyOptions.ILoggerOptions Options
        {
            get { return _options; }
            set
            {
                _options = value;
                // A null value disables the whole panel, which blocks user input to the handlers
                // that read Options.
                Enabled = value != null;
                if (value != null)
                {
                    ShowLoggerOptions();
                }
            }
        }

        private void checkBoxSaveLog_CheckedChanged(object sender, EventArgs e)
        {
            Options.SaveLog = checkBoxSaveLog.Checked;
            if (Options.SaveLog)
            {
                checkBoxRotateLog.Enabled = true;
                // Writing back the stored values only raises the child handlers if a control's
                // state differs from Options.
                checkBoxRotateLog.Checked = Options.RotateLog;
                checkBoxDeleteOldLogs.Checked = Options.DeleteOldLogs;
                numericUpDownRotateLogDays.Value = Options.RotateLogDays;
            }
            else
            {
                // With saving off, every dependent control is disabled but still shows the stored
                // values.
                checkBoxRotateLog.Enabled = false;
                checkBoxDeleteOldLogs.Enabled = false;
                numericUpDownRotateLogDays.Enabled = false;
                checkBoxRotateLog.Checked = Options.RotateLog;
                checkBoxDeleteOldLogs.Checked = Options.DeleteOldLogs;
                numericUpDownRotateLogDays.Value = Options.RotateLogDays;

            }

            Options.ConfigChanged = true;
        }

        private void checkBoxRotateLog_CheckedChanged(object sender, EventArgs e)
        {
            Options.RotateLog = checkBoxRotateLog.Checked;
            if (Options.RotateLog)
            {
                checkBoxDeleteOldLogs.Enabled = true;
            }
            else
            {
                // Turning rotation off disables the delete checkbox and resets its check mark from
                // Options.DeleteOldLogs.
                checkBoxDeleteOldLogs.Enabled = false;
                checkBoxDeleteOldLogs.Checked = Options.DeleteOldLogs;
            }
            Options.ConfigChanged = true;
        }

        private void checkBoxDeleteOldLogs_CheckedChanged(object sender, EventArgs e)
        {
            Options.DeleteOldLogs = checkBoxDeleteOldLogs.Checked;
            // The day count needs all three flags; for example, SaveLog true, RotateLog false and
            // DeleteOldLogs true disable it.
            if (Options.SaveLog & Options.RotateLog & Options.DeleteOldLogs)
            {
                numericUpDownRotateLogDays.Enabled = true;
                labelDeleteOldLogs.Enabled = true;
            }
            else
            {
                numericUpDownRotateLogDays.Enabled = false;
                labelDeleteOldLogs.Enabled = false;
            }
            // Writing the stored count back raises ValueChanged only if the control shows a
            // different number.
            numericUpDownRotateLogDays.Value = Options.RotateLogDays;
            Options.ConfigChanged = true;
        }

        private void numericUpDownRotateLogDays_ValueChanged(object sender, EventArgs e)
        {
            // A count of zero unchecks the delete option before the count is stored, which runs
            // that checkbox's handler if it was checked.
            if (numericUpDownRotateLogDays.Value == 0)
            {
                checkBoxDeleteOldLogs.Checked = false;
                // The control's range of 0 to 257 keeps the value within uint for this cast.
                Options.RotateLogDays = (uint)numericUpDownRotateLogDays.Value;
            }
            else
            {
                Options.RotateLogDays = (uint)numericUpDownRotateLogDays.Value;
            }
            Options.ConfigChanged = true;
        }
        /// <summary>
        /// Copies every stored setting into the controls, then sets each control's enabled state
        /// from the three flags; the Options setter and the Load handler call it.
        /// </summary>
        internal void ShowLoggerOptions()
        {
            // Set Controls to current settings
            bool configChanged = Options.ConfigChanged;
            checkBoxSaveLog.Checked = Options.SaveLog;
            // Each Checked or Value assignment that changes the control raises its handler, which
            // sets ConfigChanged; the flag is put back once the settings are shown.
            checkBoxRotateLog.Checked = Options.RotateLog;
            checkBoxDeleteOldLogs.Checked = Options.DeleteOldLogs;
            numericUpDownRotateLogDays.Value = Options.RotateLogDays;

            // Rotation can be toggled only while saving is on, and deletion only while saving and
            // rotation are both on.
            if (Options.SaveLog)
            {
                checkBoxRotateLog.Enabled = true;
                if (Options.RotateLog)
                {
                    checkBoxDeleteOldLogs.Enabled = true;
                }
                else
                {
                    checkBoxDeleteOldLogs.Enabled = false;
                }
            }
            else
            {
                checkBoxRotateLog.Enabled = false;
                checkBoxDeleteOldLogs.Enabled = false;
            }
            // The day count is enabled on all three flags, as in the CheckedChanged handler.
            if (Options.SaveLog && Options.RotateLog && Options.DeleteOldLogs)
            {
                numericUpDownRotateLogDays.Enabled = true;
                labelDeleteOldLogs.Enabled = true;
            }
            else
            {
                // disable two
                numericUpDownRotateLogDays.Enabled = false;
                labelDeleteOldLogs.Enabled = false;
            }
            Options.ConfigChanged = configChanged;
        }

        /// <summary>
        /// Shows the settings again if Options was assigned before the control loaded; with no
        /// options the controls keep their designer defaults.
        /// </summary>
        private void panelLoggerOptions_Load(object sender, EventArgs e)
        {
            if (Options != null)
            {
                ShowLoggerOptions();
            }
        }

    }
}
