using System.ComponentModel;
using prirenix.Common.Logging;

namespace prirenix.Common.AutomationFramework
{
    /// <summary>
    /// An <see cref="IAutomationProcessorResult{TProduct}"/> implementation for simpler applications.
    /// </summary>
    /// <typeparam name="TProduct">The type of the resulting product from the <see cref="AutomationProcessor{TSource,TResult}"/>.</typeparam>
    public class AutomationProcessorResult<TProduct> : IAutomationProcessorResult<TProduct>
        where TProduct : class
    {
        /// <summary>
        /// A new result counts as Failed until something sets Status, so a processor that never
        /// reports an outcome is treated as a failure; this matches the DefaultValue attribute on
        /// Status.
        /// </summary>
        private AutomationProcessor.AutomationStatuses _status = AutomationProcessor.AutomationStatuses.Failed;

        /// <summary>
        /// Initialize a new instance of the <see cref="AutomationProcessorResult{TProduct}"/> class.
        /// </summary>
        public AutomationProcessorResult()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating the status of the result of the Automation Processor
        /// </summary>
        [DefaultValue(AutomationProcessor.AutomationStatuses.Failed)]
        public AutomationProcessor.AutomationStatuses Status
        {
            get { return _status; }
            // No validation or change notification here; any status value is stored as given.
            set { _status = value; }
        }

        /// <summary>
        /// Gets or sets a value to more explain the success, failure, or cancellation of the Automation Processor
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the resulting product of the Automation Process.
        /// </summary>
        public IAutomationProduct<TProduct> ResultProduct { get; set; }
    }
}
