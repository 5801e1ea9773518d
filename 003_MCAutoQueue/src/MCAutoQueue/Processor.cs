/*
 * Builds a System.Diagnostics.Process that runs a queued file's configured processor command with
 * an argument string filled from the file's field values. Setting AQConfig or QueuedFile reruns
 * CreateProcessor and stores its result in ProcessorReady. CreateProcessor builds a process only
 * when both are set, the command file exists and the processor names match. Along the way
 * CheckConfig chooses the Timeout from the program options, the settings and the processor's
 * minute count. Property changes go through SetProperty, which raises PropertyChanged only for a
 * different value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using prirenix.Common.Logging;
using MCnet.COM;
using MediaCenter;
using prirenix.Common.Utilities;

namespace MCAutoQueue
{
    public class Processor : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _processorReady;
        internal Processor()
        {
        }
        /// <summary>
        /// AQConfig is assigned while QueuedFile is still null, so its CreateProcessor call returns
        /// false; the QueuedFile assignment then does the real setup.
        /// </summary>
        internal Processor(AQSettings aqConfig, QueuedFile queuedFile)
        {
            this.AQConfig = aqConfig;
            QueuedFile = queuedFile;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Get if the Processor is setup and ready to go.
        /// </summary>
        public bool ProcessorReady
        {
            get { return this._processorReady; }
            private set
            {
                this.SetProperty(ref this._processorReady, value);
            }
        }
        /// <summary>
        /// Get the configuration of the system to determine how the queued file be processed.
        /// </summary>
        public AQSettings AQConfig
        {
            get { return this._aqConfig; }
            set
            {
                this.SetProperty(ref this._aqConfig, value);
                ProcessorReady = CreateProcessor();
            }
        }

        /// <summary>
        /// Get the process that will do the processing of the QueuedFile.
        /// </summary>
        public Process Process
        {
            get { return this._process; }
            private set
            {
                this.SetProperty(ref this._process, value);
            }
        }

        /// <summary>
        /// Get the queued file to be processed and holds the processor settings.
        /// </summary>
        public QueuedFile QueuedFile
        {
            get { return this._queuedFile; }
            set
            {
                this.SetProperty(ref this._queuedFile, value);
                ProcessorReady = CreateProcessor();
            }
        }

        /// <summary>
        /// Get how long the processor is allowed to run.
        /// </summary>
        public TimeSpan Timeout
        {
            get { return this._timeout; }
            private set
            {
                this.SetProperty(ref this._timeout, value);
            }
        }

        /// <summary>
        /// File.Exists resolves a relative Command against the current working directory, and it
        /// returns false for a directory.
        /// </summary>
        public bool ProcessorExists
        {
            get
            {
                return this.QueuedFile != null && this.QueuedFile.ProcessorConfig != null &&
                       System.IO.File.Exists(this.QueuedFile.ProcessorConfig.Command);
            }
        }

        private AQSettings _aqConfig;
        private Process _process;
        private QueuedFile _queuedFile;
        private TimeSpan _timeout;

        /// <summary>
        /// Returns false for a null config or a missing command file. It returns true only when
        /// QueuedFile names this processor, and it sets Timeout as a side effect. ProcessorExists
        /// reads QueuedFile.ProcessorConfig rather than the config parameter; CreateProcessor
        /// passes that same object.
        /// </summary>
        private bool CheckConfig(ProcessorSetting config)
        {
            if (config == null)
                return false;
            // Calculate the processor timeout
            if (this.ProcessorExists)
            {
                // The program-wide option wins over every per-processor setting. Otherwise a
                // positive minute count is used, such as 30 giving 00:30:00. Zero or disabled
                // settings give an infinite timeout, and a negative count with timeouts enabled
                // throws.
                if (Program.Options.DisableProcessorTimeouts)
                {
                    SimpleLogger.Instance.Warn("Using No Timeout for Processor: " + config.Name);
                    this.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
                }
                else if (!this.AQConfig.DisableProcessorTimeouts & config.Timeout > 0)
                    this.Timeout = new System.TimeSpan(0, config.Timeout, 0);
                else if (this.AQConfig.DisableProcessorTimeouts || config.Timeout == 0)
                {
                    SimpleLogger.Instance.Warn("Using No Timeout for Processor: " + config.Name);
                    this.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
                }
                else
                    throw new ArgumentOutOfRangeException("Processor " + config.Name + " has an invalid timeout setting: " +
                                                          config.Timeout);
                // Check the queued file for the same processor
                if (this.QueuedFile != null)
                {
                    // The names are compared case-sensitively. A mismatch throws instead of
                    // returning false, so the exception reaches whichever property setter
                    // triggered the check.
                    if (this.QueuedFile.ProcessorField != config.Name)
                    {
                        throw new ArgumentException("Processor Name Mismatch: Processor Lists: " + config.Name +
                                                    "while Queued File lists: " + this.QueuedFile.ProcessorField);
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Replaces _process directly instead of going through the Process setter, so no
        /// PropertyChanged is raised for Process.
        /// </summary>
        private bool CreateProcessor()
        {
            if (this.AQConfig != null && this.QueuedFile != null)
            {
                if (CheckConfig(this.QueuedFile.ProcessorConfig))
                {
                    // Prepare the processor to process the file using the optional arguments
                    this._process = new Process();
                    // Needed for the process to raise its Exited event.
                    this._process.EnableRaisingEvents = true;
                    // Arguments are filled from the field values at the time of creation. Later
                    // changes to the file are only picked up if AQConfig or QueuedFile is assigned
                    // a different value.
                    this._process.StartInfo.Arguments = FormatArgument(this.QueuedFile.ProcessorConfig.Argument);
                    this._process.StartInfo.FileName = this.QueuedFile.ProcessorConfig.Command;
                    // Minimize the processor windows when configured
                    if (this.AQConfig.MinimizeProcessors)
                    {
                        this._process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The pattern matches a bracketed token with no brackets inside it, such as "[Filename]".
        /// Text without any token is returned unchanged.
        /// </summary>
        private string FormatArgument(string argumentSearch)
        {
            var regex = @"\[([^\][]+)\]";
            var r = new Regex(regex);
            if (!r.IsMatch(argumentSearch))
                return argumentSearch;
            // The MC-style path hands the whole template to the file's own filler, and
            // QuoteArgument is not applied.
            if (this.QueuedFile.ProcessorConfig.MCStyle)
                return this.QueuedFile.MCFile.GetFilledTemplate(argumentSearch);
            // If the search contains [] process with .NET template replacing
            IMJFileAutomation mcFile = this.QueuedFile.MCFile;
            List<string> fields = MCCore.GetAllFields();
            // Case-insensitive keys let "[filename]" match a field named "Filename". Add throws if
            // two field names differ only in case.
            var replacementValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // collect the value of each field, quoting values that contain spaces or quotes
            foreach (var field in fields)
            {
                var value = mcFile.Get(field, true);
                // A missing value becomes an empty string, which QuoteArgument leaves as is, so
                // its token is replaced by nothing.
                if (string.IsNullOrEmpty(value))
                {
                    value = string.Empty;
                }
                value = QuoteArgument(value);
                replacementValues.Add(field, value);
            }
            return StringUtilities.ReplaceTokens(regex, argumentSearch, replacementValues);
        }

        /// <summary>
        /// Quotes a value using the Windows command-line parsing rules, and only when it holds
        /// whitespace or a quote. Backslashes are counted and written only when the next character
        /// is known. For example, a "b" becomes "a \"b\"", and C:\My Dir\ becomes "C:\My Dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '"' }) < 0)
                return value;
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, n backslashes become 2n+1, so the escaped quote stays literal.
                // Before any other character they are kept as they are.
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so the closing quote still ends the argument.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name as the event's property name.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                }
            }
        }
    }
}
