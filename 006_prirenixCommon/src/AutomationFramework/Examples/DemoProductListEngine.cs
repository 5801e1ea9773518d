using System.IO;
using System.Threading.Tasks;
using prirenix.Common.Logging;

namespace prirenix.Common.AutomationFramework.Examples
{
    /// <summary>
    /// Runs one DemoFileProcessor per item of a product list instead of a fixed chain.
    /// </summary>
    public class DemoProductListEngine : ProductListEngine<IAutomationProduct<FileInfo>>
    {
        private static readonly NLog.Logger ClassLogger = NLog.LogManager.GetCurrentClassLogger();

        public DemoProductListEngine()
        {
            // At most three job processors run at once over the list.
            ProcessorConcurrencyLimit = 3;
        }

        /// <summary>
        /// Handles the processor failure. this is a Container method so that general cleanup can happen.
        /// </summary>
        /// <returns>AutomationProcessor.AutomationStatuses.</returns>
        protected override async Task<AutomationProcessor.AutomationStatuses> HandleProcessorFailure()
        {
            ClassLogger.Error("{0} HandleProcessorFailure reached.", Name);

            // more common cleanup
            ProgressPercentage = -1;

            ClassLogger.Info("Fake Cleaning up for 2 seconds...");
            await Task.Delay(2000);

            ProgressPercentage = CalculateProgressPercentage();

            ClassLogger.Info("{0} Failure Cleanup complete.", Name);

            return AutomationProcessor.AutomationStatuses.Failed;
        }

        /// <summary>
        /// Handles the processor cancellation. this is a Container method so that general cleanup can happen.
        /// </summary>
        /// <returns>AutomationProcessor.AutomationStatuses.</returns>
        protected override async Task<AutomationProcessor.AutomationStatuses> HandleProcessorCancellation()
        {
            ClassLogger.Warn("{0} HandleProcessorCancellation() reached.", Name);

            ProgressPercentage = -1;

            ClassLogger.Info("{0} Fake Cleaning up for 4 seconds...", Name);
            // Cancellation cleanup waits longer than the failure and success paths.
            await Task.Delay(4000);

            // Recomputed after cleanup instead of restoring the earlier value.
            ProgressPercentage = CalculateProgressPercentage();

            ClassLogger.Info("{0} Cancel Cleanup complete.", Name);

            return AutomationProcessor.AutomationStatuses.Canceled;
        }

        /// <summary>
        /// Handles the processor completion. this is a Container method so that general cleanup can happen.
        /// </summary>
        /// <returns>AutomationProcessor.AutomationStatuses.</returns>
        protected override async Task<AutomationProcessor.AutomationStatuses> HandleProcessorCompletion()
        {
            ClassLogger.Debug("{0} HandleProcessorCompletion() reached.", Name);

            ProgressPercentage = -1;

            ClassLogger.Info("Fake Cleaning up for 2 seconds...");
            await Task.Delay(2000);

            ProgressPercentage = CalculateProgressPercentage();

            ClassLogger.Info("{0} Success Cleanup complete.", Name);

            return AutomationProcessor.AutomationStatuses.Completed;
        }

        /// <summary>
        /// Called once for each source item; every call returns a new processor bound to that item,
        /// so processors are never shared between items.
        /// </summary>
        protected override AutomationProcessor<IAutomationProduct<FileInfo>> GetJobProcessor(IAutomationProduct<FileInfo> source)
        {
            return new DemoFileProcessor() { ConfigurationProperty = true, Source = source };
        }
    }
}
