/*
 * Option set that holds a replaceable working directory, with the change flag and notification of
 * core options.
 */
using prirenix.Common.Options;
using prirenix.Common.Utilities;

namespace prirenix.Common
{
    public interface IWorkingDirectoryOptions : IOptionSet, ICoreOptions
    {
        WorkingDirectory WorkDirectory { get; set; }
    }
}
