/*
 * Output of an automation step: the product object, read-only options and the processor that
 * created it.
 */
namespace prirenix.Common.AutomationFramework
{
    /// <summary>
    /// The out modifier makes this covariant, so a product of FileInfo can be used where a product
    /// of object is expected.
    /// </summary>
    public interface IAutomationProduct<out TProduct> where TProduct : class
    {
        TProduct Product { get; }

        IAutomationOptionsReadOnly Options { get; }

        IAutomationProcessor CreatorProcessor { get; }
    }
}
