using prirenix.Common.Logging;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// The commonly shared class for managing Logger Options
    /// </summary>
    public class LoggerOptions : OptionCore, ILoggerOptions
    {
        private bool _saveLog = true;
        /// <summary>
        /// if true the app will save a log - the type of log is controlled by other parameters
        /// </summary>
        public bool SaveLog
        {
            get { return _saveLog; }
            set
            {
                SetOptionsProperty(ref _saveLog, value);
                // Turning logging off also turns rotation off, and RotateLog's setter then turns
                // DeleteOldLogs off as well.
                if (!value)
                {
                    // logs are rotated daily - we don't want to rotate the log if we're not saving the log
                    RotateLog = false;
                }
            }
        }

        private string _logFilename;
        /// <summary>
        /// allows the user to specify where to save the log file
        /// </summary>
        public string LogFilename
        {
            get { return _logFilename; }
            set
            {
                SetOptionsProperty(ref _logFilename, value);
                // A named log file and rotation exclude each other: any non-empty name turns
                // rotation off, and turning rotation on clears the name. An empty name is skipped
                // here, so clearing the name does not turn rotation back off.
                if (!string.IsNullOrEmpty(value))
                {
                    // change log file to specific name - turn off rotation...
                    // the user will deal with it.
                    RotateLog = false;
                }
            }
        }

        private bool _rotateLog;
        /// <summary>
        /// creates a new log each day the application is run instead of reusing the same log file.
        /// this allows users to go back to previous days if something has gone awry.
        /// </summary>
        public bool RotateLog
        {
            get { return _rotateLog; }
            set
            {
                SetOptionsProperty(ref _rotateLog, value);
                if (!value)
                {
                    // old logs are only deleted when a new one is created
                    // don't delete old logs until the log is rotated.
                    DeleteOldLogs = false;
                }
                else
                {
                    // clear log filename otherwise log rotation will get disabled automatically
                    LogFilename = string.Empty;
                }
            }
        }

        private bool _deleteOldLogs;
        /// <summary>
        /// if RotateLog is true, this will delete logs that are older than a specified time.
        /// </summary>
        public bool DeleteOldLogs
        {
            get { return _deleteOldLogs; }
            set
            {
                SetOptionsProperty(ref _deleteOldLogs, value);
                if (value)
                {
                    // deleting old logs requires a rotated log
                    RotateLog = true;
                }
                // This check runs whether value is true or false, so any assignment replaces a
                // zero day count with 7. Assigning RotateLogDays = 0 therefore ends with
                // RotateLogDays at 7 and DeleteOldLogs false.
                if (RotateLogDays == 0)
                {
                    // this is the default value
                    RotateLogDays = 7;
                }
            }
        }

        private uint _rotateLogDays;
        /// <summary>
        /// the number of days to keep rotated logs
        /// </summary>
        public uint RotateLogDays
        {
            get { return _rotateLogDays; }
            set
            {
                SetOptionsProperty(ref _rotateLogDays, value);
                if (value == 0)
                {
                    // guard condition to shut off an invalid state
                    DeleteOldLogs = false;
                }
            }
        }

        private IFileLogger _logFileInstance;
        /// <summary>
        /// the handle to the file logger
        /// </summary>
        public IFileLogger LogFileInstance
        {
            get { return _logFileInstance; }
            // Only SetupFileLogger assigns this; it stays null until a logger has been set up.
            private set { SetOptionsProperty(ref _logFileInstance, value); }
        }

        public void LoadSettings()
        {
            LoadLoggerSettings();
        }

        public void LoadSettings(ILoggerOptions defaultSettings)
        {
            LoadLoggerSettings(defaultSettings);
        }

        private void LoadLoggerSettings()
        {
            UpdateSettings();
            // Order matters because each setter can reset the ones before it. A stored RotateLog
            // of true clears the LogFilename loaded on the line above, and a stored DeleteOldLogs
            // of true forces RotateLog on.
            SaveLog = Properties.Settings.Default.SaveLog;
            LogFilename = Properties.Settings.Default.LogFilename;
            RotateLog = Properties.Settings.Default.RotateLog;
            DeleteOldLogs = Properties.Settings.Default.DeleteOldLogs;

            // The day count is unsigned, so only an upper limit is needed. A stored value above
            // 257 is clamped, and the clamped value is written back.
            if (Properties.Settings.Default.RotateLogDays <= 257)
            {
                RotateLogDays = Properties.Settings.Default.RotateLogDays;
            }
            else
            {
                RotateLogDays = 257;
                Properties.Settings.Default.RotateLogDays = 257;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// This applies the same order and the same 257 cap as the stored-settings load, but it
        /// neither upgrades nor writes the settings store. defaultSettings must not be null.
        /// </summary>
        private void LoadLoggerSettings(ILoggerOptions defaultSettings)
        {
            SaveLog = defaultSettings.SaveLog;
            LogFilename = defaultSettings.LogFilename;
            RotateLog = defaultSettings.RotateLog;
            DeleteOldLogs = defaultSettings.DeleteOldLogs;

            if (defaultSettings.RotateLogDays <= 257)
            {
                RotateLogDays = defaultSettings.RotateLogDays;
            }
            else
            {
                RotateLogDays = 257;
            }
        }

        public void SaveSettings()
        {
            SaveLoggerSettings();
        }

        private void SaveLoggerSettings()
        {
            Properties.Settings.Default.SaveLog = SaveLog;
            Properties.Settings.Default.LogFilename = LogFilename;
            Properties.Settings.Default.RotateLog = RotateLog;
            Properties.Settings.Default.DeleteOldLogs = DeleteOldLogs;
            Properties.Settings.Default.RotateLogDays = RotateLogDays;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// If SaveLog is false, no logger is created and LogFileInstance keeps its previous value.
        /// </summary>
        public void SetupFileLogger()
        {
            // handle the case of the file logger
            // if the user wants a logfile
            if (SaveLog)
            {
                // default to a simple file logger
                IFileLogger logger = new SimpleFileLogger();

                // if the author name is available save the logs under it
                if (!string.IsNullOrEmpty(Program.AppAuthor))
                {
                    // save the log files under the author name
                    logger.TopLevelLogFolderName = Program.AppAuthor;
                }

                logger.RotateLog = RotateLog; // set to true to rotate the log daily
                logger.DeleteOldLogs = DeleteOldLogs; // set to true to automatically delete old logs
                logger.RotateLogDays = RotateLogDays; // set the number of days to keep rotated logs if we're rotating them
                // The logger is published only after ActivateLogger returns, so an exception here
                // leaves LogFileInstance unchanged.
                logger.ActivateLogger();
                LogFileInstance = logger;
            }
        }
    }
}
