/*
 * Top-level option set that groups the auto-run, logger and working-directory options, each
 * replaceable through its setter.
 */
using prirenix.Common.Options;

namespace prirenix.Common.Options
{
    public interface IOptions : IOptionSet
    {
        IAutoRunOptions AutoRunOptions { get; set; }

        ILoggerOptions LoggerOptions { get; set; }

        IWorkingDirectoryOptions WorkingDirectoryOptions { get; set; }
    }
}
