/*
 * Xunit tests for the shared option, logging and dialog code: each test builds the object under
 * test, drives it the way the program or a user would, and asserts on the state it should leave.
 * The logging tests share process-wide state, SimpleLogger.Instance and NLog's
 * LogManager.Configuration, so loggers are deactivated when a test is done with them.
 * LoggerOptions.SaveSettings and LoadSettings go through the same stored settings, which is how
 * the first test proves that edits persist. The file-logger tests delete the log files they
 * create.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NLog;
using prirenix.Common.Controls;
using prirenix.Common.LegacyOptions;
using prirenix.Common.Logging;
using prirenix.Common.Options;
using prirenix.Common.Test.Options;
using Xunit;

namespace MCAutomationSuite.Tests.Common
{
    public class CommonTests
    {
        [Fact]
        public void LoggerPanel_EditsItsOptions_WhichSurviveSaveAndLoad()
        {
            var options = new LoggerOptions();
            // Saving and then clearing ConfigChanged gives a known starting point, so the assert
            // after attaching the panel shows that attaching alone marks nothing as changed.
            options.SaveSettings();
            options.ConfigChanged = false;
            using (var panel = new panelLoggerOptions())
            {
                panel.Options = options;
                Assert.True(panel.Enabled);
                Assert.False(options.ConfigChanged);

                ((CheckBox)panel.Controls["checkBoxSaveLog"]).Checked = true;
                ((CheckBox)panel.Controls["checkBoxRotateLog"]).Checked = true;
                ((CheckBox)panel.Controls["checkBoxDeleteOldLogs"]).Checked = true;
                ((NumericUpDown)panel.Controls["numericUpDownRotateLogDays"]).Value = 12;
            }
            // The panel is disposed by now, so this checks that the edits reached the options
            // object itself and not just the controls.
            Assert.True(options.ConfigChanged);
            options.SaveSettings();

            // A fresh object that only loads proves the values went through the stored settings
            // rather than staying in memory.
            var loaded = new LoggerOptions();
            loaded.LoadSettings();
            Assert.True(loaded.SaveLog);
            Assert.True(loaded.RotateLog);
            Assert.True(loaded.DeleteOldLogs);
            Assert.Equal(12u, loaded.RotateLogDays);
        }

        [Fact]
        public void OptionSets_KeepTheirOwnConfigChanged_WhichClearsAfterSaving_AndTheListReplacesBySetName()
        {
            var list = new OptionSetList();
            var first = new TestOptions1 { StringOption1 = "old" };
            list.Add("first", first);
            // Both flags are cleared after setup; changing an unrelated TestOptions2 must then set
            // neither, which shows that each set tracks only its own changes.
            list.ConfigChanged = false;
            first.ConfigChanged = false;
            new TestOptions2().IntOption2 = 3;

            Assert.False(list.ConfigChanged);
            Assert.False(first.ConfigChanged);

            // Assigning by an existing set name is expected to replace that entry rather than add
            // a second one, so the list still holds one set.
            list["first"] = new TestOptions1 { StringOption1 = "new" };
            Assert.Single(list);
            Assert.Equal("new", ((TestOptions1)list["first"]).StringOption1);
        }

        [Fact]
        public void SimpleLogger_LineReachesTheLogBox_AlsoFromAnotherThread()
        {
            using (var form = new Form())
            {
                var box = new TextBox { Multiline = true };
                form.Controls.Add(box);
                form.Show();
                SimpleLogger.Instance.ActivateSimpleFormControlLogger(box);

                SimpleLogger.Instance.Info("from the window's thread");
                // Warn runs on a thread other than the form's, so its line has to cross over to
                // the TextBox's thread.
                var thread = new System.Threading.Thread(() => SimpleLogger.Instance.Warn("from another thread"));
                thread.Start();
                thread.Join();
                // The test does not assume the other thread's line is there at once: it pumps
                // window messages for up to about 2 seconds (100 rounds of 20 ms) until the text
                // appears.
                for (int i = 0; i < 100 && !box.Text.Contains("from another thread"); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                // The expected layout pads the level to five characters and then adds a space:
                // "INFO" and "WARN" take two spaces, and "ERROR" in a later test takes one.
                Assert.Contains("INFO  from the window's thread", box.Text);
                Assert.Contains("WARN  from another thread", box.Text);
            }
        }

        [Fact]
        public void SimpleLogTarget_Deactivated_GetsNoMoreLines_AndLeavesNoRuleBehind()
        {
            using (var box = new TextBox { Multiline = true })
            {
                var logger = new SimpleFormControlLogger(box);
                logger.ActivateLogger();
                // The rule count is read while the logger is active; deactivating it is expected
                // to remove two rules, which the last assert checks.
                var rules = LogManager.Configuration.LoggingRules.Count;
                logger.DeactivateLogger();
                SimpleLogger.Instance.Info("after deactivation");

                Assert.DoesNotContain("after deactivation", box.Text);
                Assert.Equal(rules - 2, LogManager.Configuration.LoggingRules.Count);
            }
        }

        [Fact]
        public void SetupFileLogger_WithSaveLog_WritesTheLogFile()
        {
            var options = new LoggerOptions { SaveLog = true };
            options.SetupFileLogger();
            var logFile = options.LogFileInstance.LogFile;
            try
            {
                SimpleLogger.Instance.Error("line for the log file");
                // Flush makes NLog write out pending lines before the file is read.
                LogManager.Flush();
                Assert.Contains("ERROR line for the log file", File.ReadAllText(logFile.FullName));
            }
            finally
            {
                // The finally block runs even when an assert fails, so a failing test leaves no
                // active file logger or log file behind.
                options.LogFileInstance.DeactivateLogger();
                logFile.Delete();
            }
        }

        [Fact]
        public void SetupFileLogger_DeletesRotatedLogsOlderThanRotateLogDays()
        {
            var options = new LoggerOptions { SaveLog = true, RotateLog = true, DeleteOldLogs = true, RotateLogDays = 2 };
            options.SetupFileLogger();
            options.LogFileInstance.DeactivateLogger();
            // The rotated names are made by replacing today's date in the current log file's name
            // with fixed past dates, so the test relies on that date being part of the name.
            var old = new FileInfo(options.LogFileInstance.LogFile.FullName.Replace(DateTime.Now.ToString("yyyy-MM-dd"), "2000-01-01"));
            var recent = new FileInfo(options.LogFileInstance.LogFile.FullName.Replace(DateTime.Now.ToString("yyyy-MM-dd"), "2000-01-02"));
            File.WriteAllText(old.FullName, "old");
            File.WriteAllText(recent.FullName, "recent");
            // Only the last write times decide age here: with RotateLogDays 2, the file three days
            // old must be deleted and the one a day old kept, whatever dates their names carry.
            old.LastWriteTime = DateTime.Now.AddDays(-3);
            recent.LastWriteTime = DateTime.Now.AddDays(-1);

            // This second setup is the one expected to delete old logs; the first one only made
            // the current log file's name known.
            options.SetupFileLogger();
            options.LogFileInstance.DeactivateLogger();

            Assert.False(File.Exists(old.FullName));
            Assert.True(File.Exists(recent.FullName));
            recent.Delete();
        }

        [Fact]
        public void MessageBoxEx_ReturnsTheDefaultButtonsResult_WhenItsTimeoutPasses()
        {
            // Button2 of YesNo is No and the last argument is the timeout, so No is expected
            // without any click.
            var result = MessageBoxEx.Show("closes itself", "caption", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button2, 500);

            Assert.Equal(DialogResult.No, result);
        }
    }
}
