/*
 * Automation product whose value is a list, exposed through Items.
 */
using System.Collections.Generic;

namespace prirenix.Common.AutomationFramework
{
    public interface IListProduct<TAutomationProduct> : IAutomationProduct<IList<TAutomationProduct>>
    {
        IList<TAutomationProduct> Items { get; }
    }
}
