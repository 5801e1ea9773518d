using System.ComponentModel;
using prirenix.Common.Logging;

namespace prirenix.Common.AutomationFramework
{

    /// <summary>
    /// Interface for the result produced at the end of an <see cref="AutomationProcessor{TSource,TResult}"/>
    /// </summary>
    /// <typeparam name="TProduct">The type of the produce.</typeparam>
    public interface IAutomationProcessorResult<out TProduct>
        where TProduct : class
    {
        /// <summary>
        /// Gets or sets the status of the result of the Automation Processor
        /// </summary>
        [DefaultValue(AutomationProcessor.AutomationStatuses.Failed)]
        AutomationProcessor.AutomationStatuses Status { get; set; }

        /// <summary>
        /// Gets or sets a value to more explain the success, failure, or cancellation of the Automation Processor
        /// </summary>
        string StatusMessage { get; set; }

        /// <summary>
        /// Gets the resulting product of the Automation Processor
        /// </summary>
        IAutomationProduct<TProduct> ResultProduct { get; }
    }
}
