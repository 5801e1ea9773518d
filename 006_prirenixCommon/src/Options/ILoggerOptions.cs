/*
 * Logging options: whether and where to save the log, rotation rules, file log level, the file
 * logger instance and a call that sets it up.
 */
using prirenix.Common.Logging;

namespace prirenix.Common.Options
{
    public interface ILoggerOptions : IOptionSet
    {
        bool SaveLog { get; set; }

        string LogFilename { get; set; }

        bool RotateLog { get; set; }

        bool DeleteOldLogs { get; set; }

        uint RotateLogDays { get; set; }

        LoggerOptions.LogLevels LogFileLevel { get; set; }

        IFileLogger LogFileInstance { get; }

        /// <summary>
        /// This overload takes another ILoggerOptions as the defaults to load from.
        /// </summary>
        void LoadSettings(ILoggerOptions defaultSettings);

        void SetupFileLogger();
    }
}
