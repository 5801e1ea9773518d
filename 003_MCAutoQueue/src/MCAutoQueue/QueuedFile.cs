/*
 * Wraps one Media Center file from the queue playlist and works out, once at construction, which
 * processor its field names and whether that file exists on disk. Status shows Processor_Missing,
 * File_Missing or Ready from those checks, and the queue later moves it through Processing to
 * Complete or Failed. Run starts the prepared process, waits for it within its timeout, and writes
 * the result back into the field. Status changes raise PropertyChanged so the grid row updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using prirenix.Common.Logging;
using MediaCenter;

namespace MCAutoQueue
{
    /// <summary>
    /// One file of the queue playlist and the processor its field names. Each public property is a column of the queue grid.
    /// </summary>
    public class QueuedFile : INotifyPropertyChanged
    {
        public enum QueueFileStatus
        {
            Checking,
            Ready,
            Processor_Missing,
            File_Missing,
            Processing,
            Complete,
            Failed
        }

        internal QueuedFile(AQSettings aqConfig, IMJFileAutomation mcFile)
        {
            this.Status = QueueFileStatus.Checking;
            this.AQConfig = aqConfig;
            this.MCFile = mcFile;
            this.UniqueID = mcFile.GetKey();
            this.Filename = mcFile.Filename;
            // Checked only here, so a file removed later is not detected before Run.
            this.FileExists = File.Exists(this.Filename);
            // A missing value becomes empty and surrounding spaces are removed, so " EchoTester "
            // matches the processor named EchoTester.
            this.ProcessorField = (mcFile.Get(aqConfig.FieldToProcess, true) ?? string.Empty).Trim();
            // Only the first processor with a name is used
            this.ProcessorConfig = aqConfig.ProcessorConfigs.FirstOrDefault(p => p.Name == this.ProcessorField);
            // The processor is built from the settings and this file, and its ProcessorReady flag
            // decides the status below. Argument is read from its StartInfo only when it is ready.
            this.Processor = new Processor(aqConfig, this);
            if (this.Processor.ProcessorReady)
                this.Argument = this.Processor.Process.StartInfo.Arguments;
            // A missing processor is reported first, even when the file is also missing.
            if (!this.Processor.ProcessorReady)
                this.Status = QueueFileStatus.Processor_Missing;
            else if (!this.FileExists)
                this.Status = QueueFileStatus.File_Missing;
            else
                this.Status = QueueFileStatus.Ready;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int UniqueID { get; private set; }
        public IMJFileAutomation MCFile { get; private set; }
        public Processor Processor { get; private set; }
        public bool FileExists { get; private set; }
        public AQSettings AQConfig { get; private set; }
        public ProcessorSetting ProcessorConfig { get; private set; }

        public QueueFileStatus Status
        {
            get { return this._status; }
            internal set { this.SetProperty(ref this._status, value); }
        }

        public string Filename { get; private set; }
        public string Argument { get; private set; }
        public string ProcessorField { get; private set; }

        private QueueFileStatus _status;

        /// <summary>
        /// Runs the processor on the file and waits for it up to its timeout; a processor still running then is ended
        /// and counts as failed. Then updates the field in Media Center when the processor says so: cleared on
        /// success, "Failed" on failure.
        /// </summary>
        internal bool Run()
        {
            Process process = this.Processor.Process;
            bool success;
            SimpleLogger.Instance.Info("Processing " + this.Filename + " with " + this.ProcessorConfig.Name + ": " +
                                       process.StartInfo.FileName + " " + process.StartInfo.Arguments);
            try
            {
                process.Start();
                // The timeout is passed as int milliseconds. The largest timeout, 35790 minutes,
                // is 2,147,400,000 ms, which still fits below int.MaxValue (2,147,483,647).
                success = process.WaitForExit((int)this.Processor.Timeout.TotalMilliseconds);
                if (!success)
                {
                    SimpleLogger.Instance.Error("Processor " + this.ProcessorConfig.Name + " timed out after " +
                                                this.Processor.Timeout + " and was ended: " + this.Filename);
                    // A timed-out process is ended, and success stays false.
                    process.Kill();
                }
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
            {
                SimpleLogger.Instance.Error("Processor " + this.ProcessorConfig.Name + " could not run: " + ex.Message);
                success = false;
            }
            if (this.ProcessorConfig.UpdateField)
                this.MCFile.Set(this.AQConfig.FieldToProcess, success ? string.Empty : "Failed");
            return success;
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            // An equal status raises no event.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }
    }
}
