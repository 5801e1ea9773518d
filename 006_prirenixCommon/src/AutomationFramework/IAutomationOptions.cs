/*
 * Writable automation option set that adds only an AutoRun switch.
 */
using prirenix.Common.Options;

namespace prirenix.Common.AutomationFramework
{
    public interface IAutomationOptions : IOptionSet
    {
        bool AutoRun { get; set; }
    }
}
