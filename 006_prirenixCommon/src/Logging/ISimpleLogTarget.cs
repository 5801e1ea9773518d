/*
 * Log target that reports whether it is active and can be switched on, optionally with an NLog
 * minimum level, and off.
 */
using NLog;
using NLog.Targets;

namespace prirenix.Common.Logging
{
    public interface ISimpleLogTarget
    {
        bool Activated { get; }

        void ActivateLogger();

        void ActivateLogger(LogLevel minLevel);

        void DeactivateLogger();
    }
}
