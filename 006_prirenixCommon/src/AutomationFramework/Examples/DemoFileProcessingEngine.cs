using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using prirenix.Common.Logging;

namespace prirenix.Common.AutomationFramework.Examples
{
    /// <summary>
    /// Demonstration Automation Processing Engine
    /// </summary>
    public class DemoFileProcessingEngine : FileProcessingEngine
    {
        /// <summary>
        /// One logger per class, shared by all instances; each message passes Name so output from
        /// parallel engines can be told apart.
        /// </summary>
        private static readonly NLog.Logger ClassLogger = NLog.LogManager.GetCurrentClassLogger();

        public DemoFileProcessingEngine()
        {
            // Name and Status are whatever the base constructor left them, since this runs before
            // any initializer on the caller's side.
            ClassLogger.Trace<string, AutomationProcessor.AutomationStatuses>("{0} Entering DemoEngine Constructor (Status: {1}).", Name, Status);

            // this is required only because this demo file processor is written without regard for outside results
            // for most automation processor the default of TRUE should be OK
            RequireJobQueueChildrenReady = false;

            ClassLogger.Trace<string, AutomationProcessor.AutomationStatuses>("{0} Exiting DemoEngine Constructor (Status: {1}).", Name, Status);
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
            // Stands in for real cleanup work; the delay keeps the indeterminate progress visible.
            await Task.Delay(2000);

            // Recomputed rather than restored, so progress reflects state after cleanup.
            ProgressPercentage = CalculateProgressPercentage();

            ClassLogger.Info("{0} Failure Cleanup complete.", Name);

            // The returned status is what the engine reports, regardless of how cleanup went.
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
            // Cancellation cleanup is given twice the delay of the other paths.
            await Task.Delay(4000);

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

        protected override async Task<BindingList<AutomationProcessor<IAutomationProduct<FileInfo>>>> GetProcessorList(IAutomationProduct<FileInfo> source)
        {
            // Both processors share this engine's Options; only ConfigurationProperty differs
            // between them.
            var processors = new BindingList<AutomationProcessor<IAutomationProduct<FileInfo>>>
            {
                new DemoFileProcessor() {Name = "DemoProcessor1", ConfigurationProperty = true, Options = Options},
                new DemoFileProcessor() {Name = "DemoProcessor2", ConfigurationProperty = false, Options = Options}
            };
            // Only the first processor receives the source; the second gets no Source here and
            // depends on the chain to supply its input.
            processors[0].Source = source;
            // Wraps an already-built list so the async signature is kept without real asynchronous
            // work.
            return await Task.FromResult(processors);
        }
    }
}
