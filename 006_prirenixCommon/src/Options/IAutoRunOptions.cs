/*
 * Settings for unattended runs: whether to run, start minimized, show progress in a chosen style,
 * and exit when done.
 */
namespace prirenix.Common.Options
{
    public interface IAutoRunOptions : IOptionSet
    {
        bool RunMinimized { get; set; }

        AutoRunOptions.ShowProgressStyles ShowProgress { get; set; }

        bool AutoExit { get; set; }

        bool AutoRun { get; set; }
    }
}
