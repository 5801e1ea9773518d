/*
 * Automation processor contract with a settable source file product and a read-only result file
 * product.
 */
namespace prirenix.Common.AutomationFramework
{
    public interface IAutomationFileProcessor : IAutomationProcessor
    {
        IAutomationProductFile Source { get; set; }

        IAutomationProductFile Result { get; }
    }
}
