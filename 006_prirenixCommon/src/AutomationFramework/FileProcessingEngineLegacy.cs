/*
 * Runs a queue of file processors one after another as a single engine job, feeding each
 * processor's output file into the next. The constructor subscribes to the engine's own property
 * changes and to queue list changes. These handlers lock the queue while it runs and keep
 * CurrentJob pointing at the first queued job while the queue is edited. CurrentJob is the only
 * job whose PropertyChanged the engine listens to. When that job reports Ready during
 * configuration, the engine finishes its own configuration step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace prirenix.Common.AutomationFramework
{
    public abstract class FileProcessingEngineLegacy : FileProcessor
    {
        #region class variables

        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Backing field for CurrentJob; write it only through the property setter, which moves the
        /// PropertyChanged subscription from the old job to the new one.
        /// </summary>
        private IFileProcessor _currentJob;
        protected FileProcessingEngineLegacy()
        {
            ClassLogger.Trace("{0} Entering AutomationEngine.cs Constructor (Status: {1}).", Name, Status);
            Name = Program.AppName + " Automation Engine";
            ClassLogger.Debug("{0} Initializing JobQueue List.", Name);
            JobQueue = new BindingList<FileProcessor>();
            JobQueue.ListChanged += JobQueue_ListChanged;
            PropertyChanged += AutomationEngine_PropertyChanged;
            ClassLogger.Trace("{0} Exiting AutomationEngine.cs Constructor (Status: {1}).", Name, Status);
        }

        #endregion class variables

        #region public members

        public BindingList<FileProcessor> JobQueue { get; protected set; }

        public IFileProcessor CurrentJob
        {
            get { return _currentJob; }
            private set
            {
                // Returning on the same reference avoids subscribing the same job's handler twice.
                if (ReferenceEquals(_currentJob, value)) return;

                ClassLogger.Debug("{0} setting Current Job to: {1}", Name, value == null ? "null" : value.Name);
                // With an empty or null queue any requested value is ignored and the job becomes
                // null, so the queue-emptied handler can clear it without the null check below
                // throwing.
                if (JobQueue == null || JobQueue.Count == 0)
                {
                    if (_currentJob != null)
                    {
                        ClassLogger.Debug("{0} Unregistering old Current Job ({1}) event handler.", Name, _currentJob.Name);
                        _currentJob.PropertyChanged -= CurrentJob_PropertyChanged;
                    }
                    ProgressPercentage = -1;
                    ClassLogger.Debug("{0} JobQueue is empty. Current Job set to null.", Name);
                    SetProperty(ref _currentJob, null);
                    return;
                }

                // With jobs queued, only a job that is actually in the queue may become current.
                if (value == null) throw new ArgumentNullException("value", "Current Job cannot be set to null while there is a valid Processor in the Queue.");
                if (!JobQueue.Contains(value)) throw new ArgumentException(String.Format("Provided Job ({0}) is not in the Job Queue.", value.Name), "value");

                if (_currentJob != null)
                {
                    ClassLogger.Debug("{0} Unregistering old Current Job ({1}) event handler.", Name, _currentJob.Name);
                    _currentJob.PropertyChanged -= CurrentJob_PropertyChanged;
                }
                value.PropertyChanged += CurrentJob_PropertyChanged;
                ClassLogger.Debug("{0} registered new Current Job ({1}) event handler", Name, value.Name);
                SetProperty(ref _currentJob, value);
            }
        }


        #endregion public members

        #region helpers

        /// <summary>
        /// Ready only when the base checks pass, the queue has at least one job, and the current
        /// job (defaulting to the first queued job) has left the Configuring state.
        /// </summary>
        protected override sealed bool ValidateProcessorReady()
        {
            if (base.ValidateProcessorReady())
            {
                if (JobQueue.Count > 0)
                {
                    if (CurrentJob == null)
                        CurrentJob = JobQueue[0];
                    return CurrentJob.Status != AutomationStatuses.Configuring; //we either have a valid job, or we can create one
                }
            }
            return false;
        }

        /// <summary>
        /// Runs every unfinished job in queue order and chains the output of each into the input of
        /// the next, starting from the engine's Source. It returns early with the first job's
        /// status when a job is still Configuring after initialization, throws, fails, is canceled
        /// or ends in any state other than Completed. The last result's file is returned after all
        /// jobs complete.
        /// </summary>
        protected sealed override async Task<AutomationProcessorResult<System.IO.FileInfo>> ProcessFile(CancellationToken cancellationToken)
        {
            ClassLogger.Trace("{0} GetProcessorResult() reached.", Name);
            ProgressPercentage = -1;
            var result = new AutomationProcessorResult<System.IO.FileInfo> { ResultProduct = Source };
            ProgressPercentage = CalculateProgressPercentage();
            // Jobs that have already finished are skipped, so a rerun resumes at the first
            // unfinished job but still starts from the engine's original Source.
            foreach (var processor in JobQueue.Where(processor => !processor.HasFinished))
            {
                await LoadProcessor(processor, result.ResultProduct, cancellationToken);
                // A job that still needs configuration after initialization stops the queue and
                // passes its message up so the user can configure it.
                if (processor.Status == AutomationStatuses.Configuring)
                {
                    result.Status = processor.Status;
                    result.StatusMessage = processor.StatusMessage;
                    return result;
                }

                try
                {
                    result.Status = await processor.RunProcessorAsync();
                }
                catch (Exception e)
                {
                    // Cancellation is reported as Canceled with the job's queue index; any other
                    // exception becomes Failed and is logged.
                    if (e is OperationCanceledException)
                    {
                        result.Status = AutomationStatuses.Canceled;
                        result.StatusMessage = String.Format("{0} Canceled at Job {1} ({2}).", Name, JobQueue.IndexOf(processor), processor.Name);
                    }
                    else
                    {
                        result.Status = AutomationStatuses.Failed;
                        result.StatusMessage = String.Format("Error: {0}: {1}", e.GetType(), e.Message);
                        ClassLogger.Error("{0} Queue Failed: Job {1} ({2}) Generated error: {3}", Name, JobQueue.IndexOf(processor), processor.Name, e.Message);
                        ClassLogger.Debug(e);
                    }
                    return result;
                }
                result.StatusMessage = processor.StatusMessage;
                // The next job's Source is taken from this product.
                result.ResultProduct = processor.Result;
                ProgressPercentage = CalculateProgressPercentage();
                switch (result.Status)
                {
                    case AutomationStatuses.Failed:
                        return result;
                    case AutomationStatuses.Completed:
                        continue;
                    case AutomationStatuses.Canceled:
                        return result;
                    // Any status other than Completed, Failed or Canceled is treated as a failure.
                    default:
                        ClassLogger.Error("{0} Queue Failed: Job {1} ({2}) exited with an invalid state: {3}", Name, JobQueue.IndexOf(processor), processor.Name, processor.Status);
                        result.Status = AutomationStatuses.Failed;
                        return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Progress counts one step for initialization, one per completed job and one for the
        /// engine's own completion. Example: 3 jobs, initialized, 1 completed and the engine not
        /// done gives current 2 of 5 steps, which is 40 percent.
        /// </summary>
        protected override int CalculateProgressPercentage()
        {
            if (!HasInitialized || JobQueue == null || JobQueue.Count <= 0)
                return 0;

            int steps = JobQueue.Count + 2;
            int current = 0;
            if (HasInitialized)
                current++;
            current += JobQueue.Count(completedJobs => completedJobs.Status == AutomationStatuses.Completed);
            if (Status == AutomationStatuses.Completed)
                current++;
            return (int)Math.Round(((double)current / steps) * 100);
        }

        /// <summary>
        /// Wires the token and input product into the job and makes it current before initializing
        /// it.
        /// </summary>
        private async Task<AutomationStatuses> LoadProcessor(IFileProcessor processor, IAutomationProduct<System.IO.FileInfo> source, CancellationToken cancellationToken)
        {
            processor.CancelToken = cancellationToken;
            processor.Source = source;
            CurrentJob = processor;
            return await processor.RunInitalizerAsync();
        }

        #endregion helpers

        #region event handlers

        /// <summary>
        /// Once the engine is processing or finished, the queue is frozen against additions, edits
        /// and removals. Options set on the engine are copied to every queued job.
        /// </summary>
        private void AutomationEngine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Status":
                    if (HasFinished || Status == AutomationStatuses.Processing)
                    {
                        JobQueue.AllowNew = false;
                        JobQueue.AllowEdit = false;
                        JobQueue.AllowRemove = false;
                    }
                    break;
                case "Options":
                    foreach (var job in JobQueue)
                    {
                        job.Options = Options;
                    }
                    break;
            }
        }

        /// <summary>
        /// Structural changes to the queue reset CurrentJob to the first job, or to null when the
        /// queue is empty. Changes are ignored while processing or after finishing, and ItemChanged
        /// notifications are ignored because those are property changes inside existing jobs.
        /// </summary>
        private void JobQueue_ListChanged(object sender, ListChangedEventArgs e)
        {
            ClassLogger.Debug("{0} JobQueue ListChanged Handler Reached.", Name);
            if (HasFinished || Status == AutomationStatuses.Processing) return;
            if (e.ListChangedType == ListChangedType.ItemChanged) return;

            if (JobQueue != null && JobQueue.Count > 0)
            {
                ClassLogger.Info("{0} Job Queue Changed. Resetting Current Job.", Name);
                CurrentJob = JobQueue[0];
            }
            else
                CurrentJob = null;
        }

        /// <summary>
        /// Events from a job that is no longer current are ignored. Because this handler is async
        /// void, an exception cannot reach the caller, so it is caught here and the engine is put
        /// into the Halted state with the message.
        /// </summary>
        private async void CurrentJob_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != CurrentJob) return;

            switch (e.PropertyName)
            {
                case "Status":
                    try
                    {
                        await MarkCurrentJobReady();
                    }
                    catch (Exception ex)
                    {
                        ClassLogger.Fatal(ex);
                        StatusMessage = String.Format("Fatal Error: {0}: {1}", ex.GetType(), ex.Message);
                        Status = AutomationStatuses.Halted;
                    }
                    break;
                case "CurrentJob":
                    ClassLogger.Info("{0} activated new Job: {1}", Name, CurrentJob.Name);
                    ProgressPercentage = CalculateProgressPercentage();
                    break;
            }
        }
        #endregion event handlers

        #region event helper methods
        /// <summary>
        /// Configuration is completed only when the engine is still Configuring, has initialized,
        /// has not finished and the current job has reached Ready. The engine status then becomes
        /// whatever HandleProcessorConfiguration returns.
        /// </summary>
        private async Task MarkCurrentJobReady()
        {
            if (Status == AutomationStatuses.Configuring && CurrentJob.Status == AutomationStatuses.Ready && HasInitialized && !HasFinished)
            {
                Status = await HandleProcessorConfiguration();
            }
        }
        #endregion event helper methods
    }
}
