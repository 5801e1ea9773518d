/*
 * Automation option set that exposes AutoRun through a getter only, so holders cannot change it.
 */
using prirenix.Common.Options;

namespace prirenix.Common.AutomationFramework
{
    public interface IAutomationOptionsReadOnly : IOptionSet
    {
        bool AutoRun { get; }
    }
}
