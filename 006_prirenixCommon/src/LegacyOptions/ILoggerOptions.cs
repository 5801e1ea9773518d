using prirenix.Common.Logging;
using JetBrains.Annotations;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// Interface for Logger Options control
    /// </summary>
    [PublicAPI]
    public interface ILoggerOptions : IOptionSet
    {
        /// <summary>
        /// Gets or sets whether or not to save to the log.
        /// </summary>
        /// <value><c>true</c> if the log is to be saved; otherwise, <c>false</c>.</value>
        bool SaveLog { get; set; }

        /// <summary>
        /// Gets or sets the log filename.
        /// </summary>
        /// <value>The log filename.</value>
        string LogFilename { get; set; }

        /// <summary>
        /// Gets or sets whether or not to rotate the log.
        /// </summary>
        /// <value><c>true</c> if the log is to be rotated; otherwise, <c>false</c>.</value>
        bool RotateLog { get; set; }

        /// <summary>
        /// Gets or sets whether or not to delete old logs.
        /// </summary>
        /// <value><c>true</c> if the deletion of logs is to be done; otherwise, <c>false</c>.</value>
        bool DeleteOldLogs { get; set; }

        /// <summary>
        /// Gets or sets the number of days worth of logs to keep.
        /// </summary>
        /// <value>The number of days to keep.</value>
        uint RotateLogDays { get; set; }

        /// <summary>
        /// Gets the log file instance.
        /// </summary>
        /// <value>The log file instance.</value>
        IFileLogger LogFileInstance { get; }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="defaultSettings">The default settings.</param>
        void LoadSettings(ILoggerOptions defaultSettings);

        /// <summary>
        /// Setups the file logger.
        /// </summary>
        void SetupFileLogger();
    }
}
