using System;
using System.Windows.Forms;

namespace MCVideoRedoer
{

    public partial class panelLoggerOptions : UserControl
    {
        public panelLoggerOptions()
        {
            //Initialize Form
            InitializeComponent();
        }
        private void checkBoxSaveLog_CheckedChanged(object sender, EventArgs e)
        {
            GlobalOptions.SaveLog = checkBoxSaveLog.Checked;
            if (GlobalOptions.SaveLog)
            {
                checkBoxRotateLog.Enabled = true;
                // Writing back the stored values only raises the child handlers if a control's
                // state differs from GlobalOptions.
                checkBoxRotateLog.Checked = GlobalOptions.RotateLog;
                checkBoxDeleteOldLogs.Checked = GlobalOptions.DeleteOldLogs;
                numericUpDownRotateLogDays.Value = GlobalOptions.RotateLogDays;
            }
            else
            {
                checkBoxRotateLog.Enabled = false;
                checkBoxDeleteOldLogs.Enabled = false;
                numericUpDownRotateLogDays.Enabled = false;
                checkBoxRotateLog.Checked = GlobalOptions.RotateLog;
                checkBoxDeleteOldLogs.Checked = GlobalOptions.DeleteOldLogs;
                numericUpDownRotateLogDays.Value = GlobalOptions.RotateLogDays;

            }

            // Every handler marks the settings as changed, even when the value written back equals
            // the stored one.
            GlobalOptions.ConfigChanged = true;
        }

        private void checkBoxRotateLog_CheckedChanged(object sender, EventArgs e)
        {
            GlobalOptions.RotateLog = checkBoxRotateLog.Checked;
            if (GlobalOptions.RotateLog)
            {
                checkBoxDeleteOldLogs.Enabled = true;
            }
            else
            {
                checkBoxDeleteOldLogs.Enabled = false;
                // The stored value is reapplied even while the box is disabled, so turning
                // rotation back on restores the earlier choice.
                checkBoxDeleteOldLogs.Checked = GlobalOptions.DeleteOldLogs;
            }
            GlobalOptions.ConfigChanged = true;
        }

        private void checkBoxDeleteOldLogs_CheckedChanged(object sender, EventArgs e)
        {
            GlobalOptions.DeleteOldLogs = checkBoxDeleteOldLogs.Checked;
            // All three flags must be set before the day count can be edited.
            if (GlobalOptions.SaveLog & GlobalOptions.RotateLog & GlobalOptions.DeleteOldLogs)
            {
                numericUpDownRotateLogDays.Enabled = true;
                labelDeleteOldLogs.Enabled = true;
            }
            else
            {
                numericUpDownRotateLogDays.Enabled = false;
                labelDeleteOldLogs.Enabled = false;
            }
            numericUpDownRotateLogDays.Value = GlobalOptions.RotateLogDays;
            GlobalOptions.ConfigChanged = true;
        }

        private void numericUpDownRotateLogDays_ValueChanged(object sender, EventArgs e)
        {
            // Zero days unchecks the remove box, which raises its CheckedChanged handler and
            // disables the day count before the zero is stored.
            if (numericUpDownRotateLogDays.Value == 0)
            {
                checkBoxDeleteOldLogs.Checked = false;
                // The control's range of 0 to 257 fits in a uint, so the cast does not overflow.
                GlobalOptions.RotateLogDays = (uint)numericUpDownRotateLogDays.Value;
            }
            else
            {
                GlobalOptions.RotateLogDays = (uint)numericUpDownRotateLogDays.Value;
            }
            GlobalOptions.ConfigChanged = true;
        }
        internal void ShowLoggerOptions()
        {
            // Set Controls to current settings
            checkBoxSaveLog.Checked = GlobalOptions.SaveLog;
            // Each Checked or Value assignment that changes the control raises its handler, so
            // loading the settings also sets ConfigChanged.
            checkBoxRotateLog.Checked = GlobalOptions.RotateLog;
            checkBoxDeleteOldLogs.Checked = GlobalOptions.DeleteOldLogs;
            // Value must lie between the control's Minimum of 0 and Maximum of 257, or the
            // assignment throws; a stored RotateLogDays above 257 would stop the panel from
            // loading.
            numericUpDownRotateLogDays.Value = GlobalOptions.RotateLogDays;

            if (GlobalOptions.SaveLog)
            {
                checkBoxRotateLog.Enabled = true;
                if (GlobalOptions.RotateLog)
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
            // The day count is enabled on SaveLog and DeleteOldLogs alone, without RotateLog,
            // unlike the CheckedChanged handler.
            if (GlobalOptions.SaveLog && GlobalOptions.DeleteOldLogs)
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
        }

        private void panelLoggerOptions_Load(object sender, EventArgs e)
        {
            ShowLoggerOptions();
        }

    }
}
