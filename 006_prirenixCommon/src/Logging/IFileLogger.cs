/*
 * File-based log target: file name, resulting log file, folder placement and rotation settings, on
 * top of the activation calls of ISimpleLogTarget.
 */
using NLog;
using System.IO;

namespace prirenix.Common.Logging
{
    public interface IFileLogger : ISimpleLogTarget
    {
        string FileName { get; set; }

        FileInfo LogFile { get; }

        bool LogWithExe { get; set; }

        string TopLevelLogFolderName { get; set; }

        DirectoryInfo LogDirectory { get; set; }

        bool RotateLog { get; set; }

        bool DeleteOldLogs { get; set; }

        /// <summary>
        /// Unsigned, so a negative number of days cannot be set.
        /// </summary>
        uint RotateLogDays { get; set; }
    }
}
