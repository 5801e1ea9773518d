/*
 * Turns a source list of products into one processor per item and runs them in batches limited by
 * ProcessorConcurrencyLimit. After each batch it rebuilds a single list result from every job's
 * current Result. CreateJobs builds the queue through GetProcessorList, which calls the subclass's
 * GetJobProcessor for each item. Process then loops over batches, and GetListProcessorResult
 * reduces the jobs' statuses to one status for the whole list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;

namespace prirenix.Common.AutomationFramework
{

    public abstract class ProductListEngine<TProduct> : ListEngine<IAutomationProduct<IList<TProduct>>> where TProduct : class, IAutomationProduct<object>
    {
        #region class variables
        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Replaced as a whole by CreateJobs rather than edited in place.
        /// </summary>
        private BindingList<AutomationProcessor<TProduct>> _jobQueue;
        /// <summary>
        /// Serializes GetProcessorList so two builds cannot run at the same time.
        /// </summary>
        private readonly object _listBuilderLock = new object();
        /// <summary>
        /// Defaults to 1, so jobs run one at a time unless the limit is changed.
        /// </summary>
        private int _processorConcurrencyLimit = 1;

        protected ProductListEngine()
        {
            RequireSourceExists = true;
            PreInitializeChildJobs = true;

            RequireJobQueueChildrenReady = true;
        }
        #endregion class variables

        #region public properties

        public BindingList<AutomationProcessor<TProduct>> JobQueue
        {
            get { return _jobQueue; }
            // Moves the ListChanged subscription from the old list to the new one, so the engine
            // never listens to a list it has discarded.
            private set
            {
                if (ReferenceEquals(_jobQueue, value)) return;
                if (_jobQueue != null)
                    _jobQueue.ListChanged -= JobQueue_ListChanged;
                if (value != null)
                    value.ListChanged += JobQueue_ListChanged;
                SetProperty(ref _jobQueue, value);
            }
        }

        /// <summary>
        /// Null until CreateJobs has assigned a queue.
        /// </summary>
        protected sealed override IEnumerable<AutomationProcessor> Jobs()
        {
            return JobQueue;
        }

        public int ProcessorConcurrencyLimit
        {
            get { return _processorConcurrencyLimit; }
            // Negative values are reset to 1. Zero is kept and means no limit, because Process
            // then starts every unfinished job at once.
            set
            {
                if (value < 0)
                {
                    ClassLogger.Warn("{0} Processor Concurrency set to an invalid value ({1}). Reset to 1.", Name, value);
                    value = 1;
                }
                SetProperty(ref _processorConcurrencyLimit, value);
            }
        }
        #endregion public properties


        #region helper members

        protected sealed override async Task CreateJobs(CancellationToken cancelToken)
        {
            ClassLogger.Info("{0} Building a new Job Queue of {1} items...", Name, Source.Product.Count);
            // The token only stops the build from starting; a build that is already running is not
            // interrupted. An empty list is still assigned after the warning.
            var newQueue = await Task.Run(() => GetProcessorList(Source.Product), cancelToken);
            if (newQueue == null || newQueue.Count <= 0)
                ClassLogger.Warn("{0} Job Queue build produced an empty Processor list.", Name);
            JobQueue = newQueue;
        }

        /// <summary>
        /// Each processor must come back with its Source loaded, otherwise the whole build throws.
        /// It receives the engine's Options, and AllowManualConfiguration is only ever switched
        /// off, never on. The finished list refuses additions and removals.
        /// </summary>
        protected virtual BindingList<AutomationProcessor<TProduct>> GetProcessorList(IEnumerable<TProduct> sourceItems)
        {
            ClassLogger.Trace("{0} ListProcessor.GetNewProcessorQueue() reached.", Name);
            lock (_listBuilderLock)
            {
                #region collection building
                var newProcessors = new BindingList<AutomationProcessor<TProduct>>();
                foreach (var sourceItem in sourceItems)
                {
                    var newProcessor = GetJobProcessor(sourceItem);
                    if (newProcessor == null || newProcessor.Source == null)
                        throw new InvalidOperationException(String.Format("The GetJobProcessor() method for this Source provided a null Processor (or one without a loaded Source): {0}", sourceItem.Product));
                    newProcessor.Options = Options;
                    if (!AllowManualConfiguration) newProcessor.AllowManualConfiguration = false;
                    ClassLogger.Debug("{0} Created Processor for Source: {1}", Name, sourceItem.Product);
                    newProcessors.Add(newProcessor);
                }
                newProcessors.AllowNew = false;
                newProcessors.AllowRemove = false;
                #endregion collection building
                return newProcessors;
            }
        }

        /// <summary>
        /// Each pass checks the combined status first and stops on Halted, Configuring or Canceled.
        /// It then awaits the first ProcessorConcurrencyLimit unfinished jobs together and
        /// recomputes which jobs are unfinished. Example: 5 unfinished jobs with a limit of 2 run
        /// in batches of 2, 2 and 1, and each batch waits for its slowest job.
        /// </summary>
        protected sealed override async Task<IAutomationProcessorResult<object>> Process(CancellationToken cancellationToken)
        {
            ClassLogger.Trace("{0} ListProcessor.Process() reached.", Name);
            ProgressPercentage = -1;
            if (JobQueueIsBuilding)
                await BuildJobQueue();
            var unfinishedJobs = JobQueue.Where(job => !job.HasFinished).ToList();
            while (unfinishedJobs.Count > 0)
            {
                var result = GetListProcessorResult(JobQueue, cancellationToken);
                if (Status == AutomationStatuses.Halted)
                {
                    result.Status = AutomationStatuses.Halted;
                    return result;
                }
                else if (result.Status == AutomationStatuses.Configuring || result.Status == AutomationStatuses.Canceled)
                    return result;
                await Task.WhenAll(
                    ProcessorConcurrencyLimit > 0 ?
                        unfinishedJobs.Take(ProcessorConcurrencyLimit).Select(job => job.RunProcessorAsync()).ToList()
                        : unfinishedJobs.Select(job => job.RunProcessorAsync()).ToList());

                unfinishedJobs = JobQueue.Where(job => !job.HasFinished).ToList();
                ProgressPercentage = CalculateProgressPercentage();
            }

            return GetListProcessorResult(JobQueue, cancellationToken);
        }

        private static IAutomationProcessorResult<object> GetNewListProcessorResult(IAutomationProduct<IList<TProduct>> initialProduct)
        {
            return new AutomationProcessorResult<IList<TProduct>>
            {
                ResultProduct = initialProduct
            };
        }

        /// <summary>
        /// The product lists every job's Result in queue order. Statuses are ranked: all Completed,
        /// then a cancel request, then any Configuring (with the first such message), then any
        /// unfinished job (Processing), then Failed or Halted (reported as Failed), then Canceled.
        /// Anything left over counts as Completed.
        /// </summary>
        private IAutomationProcessorResult<object> GetListProcessorResult(IList<AutomationProcessor<TProduct>> jobQueue, CancellationToken cancellationToken)
        {
            var updatedList = jobQueue.Select(job => job.Result).ToList().AsReadOnly();
            var result = GetNewListProcessorResult(ListProduct<TProduct>.GetAutomationListProduct(this, updatedList));
            var inProgressTasks = jobQueue.Where(job => job.Status != AutomationStatuses.Completed).ToList();

            if (inProgressTasks.Count <= 0)
            {
                result.Status = AutomationStatuses.Completed;
                return result;
            }
            else if (cancellationToken.IsCancellationRequested)
            {
                result.Status = AutomationStatuses.Canceled;
                return result;
            }

            var statuses = inProgressTasks.Select(job => job.Status).Distinct().ToList();
            if (statuses.Any(status => status == AutomationStatuses.Configuring))
            {
                result.Status = AutomationStatuses.Configuring;
                result.StatusMessage = inProgressTasks.First(job => job.Status == AutomationStatuses.Configuring).StatusMessage;
                return result;
            }
            else if (inProgressTasks.Any(job => !job.HasFinished))
            {
                result.Status = AutomationStatuses.Processing;
                return result;
            }
            else if (statuses.Any(status => ((status == AutomationStatuses.Failed) || (status == AutomationStatuses.Halted))))
            {
                result.Status = AutomationStatuses.Failed;
                result.StatusMessage = inProgressTasks.First(job => job.Status == AutomationStatuses.Failed || job.Status == AutomationStatuses.Halted).StatusMessage;
                return result;
            }
            else if (statuses.Any(status => status == AutomationStatuses.Canceled))
            {
                result.Status = AutomationStatuses.Canceled;
                result.StatusMessage = inProgressTasks.First(job => job.Status == AutomationStatuses.Canceled).StatusMessage;
                return result;
            }
            result.Status = AutomationStatuses.Completed;
            return result;
        }

        /// <summary>
        /// Must return a processor with its Source already set, or GetProcessorList throws.
        /// </summary>
        protected abstract AutomationProcessor<TProduct> GetJobProcessor(TProduct source);
        #endregion helper members
    }

    /// <summary>
    /// Shorthand for a processor whose input and output product types are the same.
    /// </summary>
    public abstract class AutomationProcessor<TAutomationProduct> : AutomationProcessor<TAutomationProduct, TAutomationProduct>
        where TAutomationProduct : class, IAutomationProduct<object>
    {
    }
}
