/*
 * Non-generic contract for an automation processor: it takes Options and a CancelToken, runs
 * through an awaitable RunProcessor that yields a final status, and reports progress through
 * change events.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace prirenix.Common.AutomationFramework
{
    public interface IAutomationProcessor : INotifyPropertyChanged
    {
        String Name { get; }

        [DefaultValue(true)]
        bool SupportsCancellation { get; }

        AutomationProcessor.AutoRunModes AutoRunMode { get; }

        AutomationProcessor.AutomationStatuses Status { get; }

        String StatusMessage { get; }

        /// <summary>
        /// The demo engines set this to -1 while their cleanup runs.
        /// </summary>
        int ProgressPercentage { get; }

        IAutomationOptions Options { get; set; }

        CancellationToken CancelToken { get; set; }

        void Initialize();

        Task<AutomationProcessor.AutomationStatuses> RunProcessor();

        event ProgressChangedEventHandler ProgressChanged;
    }
}
