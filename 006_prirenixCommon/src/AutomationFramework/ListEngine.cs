using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using prirenix.Common.Utilities;
using JetBrains.Annotations;

namespace prirenix.Common.AutomationFramework {
	public abstract class ListEngine<TProduct>
		: AutomationProcessor<TProduct>
		where TProduct : class, IAutomationProduct<object> {
		// ReSharper disable once StaticFieldInGenericType
		private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Cancellation Token Source used when JobQueue is building; replaced at the start of every build.
		/// </summary>
		private CancellationTokenSource _listBuildingCTS = new CancellationTokenSource();
		/// <summary>
		/// Replaced at the start of every build, so a waiter always awaits the build that was
		/// running when it checked.
		/// </summary>
		private TaskCompletionSource<bool> _listBuildingCompleted = new TaskCompletionSource<bool>();
		///<summary>Current Job is building?</summary>
		protected bool JobQueueIsBuilding { get; private set; }
		///<summary>Job Queue is Locked: Starting to Process OR has Finished?</summary>
		protected bool JobQueueIsLocked { get { return HasStartedProcessing || HasFinished; } }
		/// <summary>
		/// InitializeAllJobs() after overrided CreateJobs() completes in BuildJobQueue()?
		/// </summary>
		protected bool PreInitializeChildJobs { get; set; }
		/// <summary>
		/// Requires that all Jobs in Job Queue are Ready (reach Ready status) before ProcessingEngine is Ready.
		/// </summary>
		protected bool RequireJobQueueChildrenReady { get; set; }


		protected ListEngine() {
			// The engine listens to its own changes; the handler ignores events forwarded with
			// another sender.
			this.PropertyChanged += AutomationEngine_PropertyChanged;
		}

		/// <summary>
		/// Async void: any exception not caught here would be lost or end the process, so every
		/// failure is turned into Halted.
		/// </summary>
		private async void AutomationEngine_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(sender != this)
				return;
			// Once Halted, further property changes do nothing, so a fatal error cannot trigger
			// rebuilds.
			if(this.Status == AutomationStatuses.Halted)
				return;

			try {
				await HandlePropertyChangedAsync(e);
			} catch(Exception ex) {
				ClassLogger.Fatal(ex);
				this.StatusMessage = $"Fatal Error: {ex.GetType()}: {ex.Message}";
				this.Status = AutomationStatuses.Halted;
			}
		}

		/// <summary>
		/// Events that arrive before initialization are ignored; Initialize builds the queue
		/// itself.
		/// </summary>
		protected virtual async Task HandlePropertyChangedAsync(PropertyChangedEventArgs e) {
			if(!this.HasInitialized)
				return;
			switch(e.PropertyName) {
				case "Source":
					try {
						await BuildJobQueue();
					} catch(Exception ex) {
						ClassLogger.Fatal("{0} ListProcessor.InitJobQueue() returned an unexpected error: {1}: {2}.",
							this.Name, ex.GetType(), ex.Message);
						ClassLogger.Debug(ex);
						this.StatusMessage = $"Fatal Error building the Job Queue: {ex.Message}";
						this.Status = AutomationStatuses.Halted;
					}
					break;
				// A new CancelToken is pushed to every job, and jobs still Configuring get
				// initialized; an empty queue (e.g. no valid Source) has no jobs to reach.
				case "CancelToken":
					if(!Jobs().IsNullOrEmpty())
						await InitializeAllJobs(Jobs());
					break;

				case "Options":
					// Skipped during a build because the queue being replaced may not be the one
					// that gets processed.
					if(JobQueueIsBuilding)
						break;

					foreach(AutomationProcessor job in Jobs())
						job.Options = this.Options;
					break;
			}
		}

		protected override int CalculateProgressPercentage() {
			if(!this.HasInitialized || Jobs().IsNullOrEmpty())
				return 0;
			var jobs = Jobs().ToList();
			// Initialization and the engine's own completion count as two extra steps. Example: 3
			// jobs, initialized, 1 completed gives 2 of 5, which is 40.
			var totalCount = jobs.Count + 2;
			var finishedCount = 0;
			// This is always true here, because the early return has already handled the
			// uninitialized case.
			if(this.HasInitialized)
				finishedCount++;
			finishedCount += jobs.Count(completedJobs => completedJobs.Status == AutomationStatuses.Completed);
			if(this.Status == AutomationStatuses.Completed)
				finishedCount++;
			return (int)Math.Round((double)finishedCount / totalCount * 100);
		}
		/// <summary>
		///  Initialize the Processor
		/// </summary>
		/// <returns></returns>
		protected override async Task<bool> Initialize() {
			ClassLogger.Trace("{0} AutomationEngine.Initialize() reached.", this.Name);
			try {
				await BuildJobQueue();
			} catch(Exception ex) {
				ClassLogger.Fatal("{0} ListProcessor.BuildJobQueue() returned an error: {1}: {2}.", this.Name, ex.GetType(), ex.Message);
				ClassLogger.Debug(ex);
				return false;
			}

			// The queue is built before base initialization, so base readiness checks can already
			// see the jobs.
			return await base.Initialize();
		}

		protected override bool ValidateProcessorReady() {
			if(!base.ValidateProcessorReady())
				return false;
			if(Jobs().IsNullOrEmpty())
				return false;
			if(JobQueueIsBuilding)
				return false;
			if(this.RequireJobQueueChildrenReady && !ValidateJobQueueChildrenReady())
				return false;
			return true;
		}

		private bool ValidateJobQueueChildrenReady() {
			// Jobs already running or finished count as ready, so a queue that has started part
			// way still passes.
			var notReadyJobs = Jobs().Where(job =>
				job.Status != AutomationStatuses.Ready
				&& job.HasStartedProcessing == false
				&& job.HasFinished == false)
				.ToList();
			if(notReadyJobs.Count <= 0)
				return true;
			if(notReadyJobs.Count == 1) {
				var job = notReadyJobs[0];
				this.StatusMessage = $"{job.Name} in the Queue is not Ready: {job.StatusMessage}.";
			} else
				this.StatusMessage = $"{notReadyJobs.Count} jobs in the Queue are not Ready.";
			ClassLogger.Warn("{0} Job Queue Validation failed:", Name);
			var i = 0;
			foreach(var job in notReadyJobs) {
				i++;
				ClassLogger.Warn("  {0}: {1} not Ready. Status: {2} ({3}).", i, job.Name, job.Status, job.StatusMessage);
			}
			return false;
		}

		protected async void JobQueue_ListChanged(object sender, ListChangedEventArgs e) {
			await HandleJobQueueChanged(sender, e);
		}

		/// <summary>
		/// Handle changes to the JobQueue. Called by the JobQueue_ListChanged event handler.
		/// </summary>
		protected virtual async Task HandleJobQueueChanged(object sender, ListChangedEventArgs e) {
			ClassLogger.Trace("{0} AutomationEngine.HandleJobQueueChanged() reached.", this.Name);

			// Only item changes to HasInitialized or Status can change the engine's readiness;
			// adds, removes and other properties are ignored.
			if(e.ListChangedType != ListChangedType.ItemChanged)
				return;
			// Once processing starts, job status changes are handled by ProcessEngine and no
			// longer trigger a readiness check.
			if(!this.HasInitialized || this.HasStartedProcessing)
				return;
			if(e.PropertyDescriptor == null)
				return;
			if(e.PropertyDescriptor.Name != "HasInitialized" && e.PropertyDescriptor.Name != "Status")
				return;
			await ProcessStatus();
		}


		/// <summary>
		/// Generates an updated Job Queue.
		/// </summary>
		/// <returns> True if build succeeded.</returns>
		protected async Task<bool> BuildJobQueue() {
			ClassLogger.Trace("{0} AutomationEngine.BuildJobQueue() reached.", this.Name);
			// Checked again after each wait, because another waiter may have started a build first.
			while(JobQueueIsBuilding) {
				// A running build is canceled so the newer Source wins.
				if(!JobQueueIsLocked)
					_listBuildingCTS.Cancel();
				ClassLogger.Debug("{0} is already building a JobQueue. Waiting for that process to finish...", this.Name);
				await _listBuildingCompleted.Task;
			}
			// Checked again after waiting, because processing may have started while the earlier
			// build ran.
			if(JobQueueIsLocked) {
				ClassLogger.Warn("{0} cannot rebuild Job Queue once Processing has begun (current status: {1}", this.Name, Status);
				return false;
			}
			JobQueueIsBuilding = true;
			_listBuildingCompleted = new TaskCompletionSource<bool>();
			_listBuildingCTS = new CancellationTokenSource();
			var cancelToken = _listBuildingCTS.Token;
			try {
				// Unregister last job Queue
				var jobQueue = this.Jobs() as IBindingList;
				// The old queue's ListChanged is detached before rebuilding, so stale jobs cannot
				// trigger readiness checks.
				if(jobQueue != null)
					UnsubscribeFromJobQueue(jobQueue);
				if(!ValidateSource(Source)) {
					ClassLogger.Debug("{0} cannot build JobQueue because it does not have a valid Source.", this.Name);
					return false;
				}
				await CreateJobs(cancelToken);
				if(Jobs().IsNullOrEmpty()) {
					ClassLogger.Warn("{0} failed to build new JobQueue.", this.Name);
					return false;
				}
			} catch(OperationCanceledException ex) {
				ClassLogger.Info("{0} JobQueue building canceled.", this.Name);
				ClassLogger.Trace("{0} OperationCanceledException Details:", this.Name);
				ClassLogger.Trace(ex);
				return false;
			} finally {
				JobQueueIsBuilding = false;
				_listBuildingCompleted.TrySetResult(true);
			}
			if(this.PreInitializeChildJobs)
				await InitializeAllJobs(Jobs());
			ClassLogger.Trace("{0} BuildJobQueue() has completed successfully.", this.Name);
			return true;
		}

		protected void UnsubscribeFromJobQueue(IBindingList jobQueue) {
			if(jobQueue != null) {
				jobQueue.ListChanged -= JobQueue_ListChanged;
				ClassLogger.Debug("{0} Unregistered existing JobQueue ListChanged event handler.", Name);
			}
		}

		/// <summary>
		/// Gets the Processors in the JobQueue.
		/// </summary>
		protected abstract IEnumerable<AutomationProcessor> Jobs();

		/// <summary>
		/// Create the Processors for the JobQueue.
		/// </summary>
		/// <param name="cancelToken"> The Cancellation Token that will indicate Processing needs to be reset</param>
		/// <exception cref="OperationCanceledException"> Operation was Canceled </exception>
		protected abstract Task CreateJobs(CancellationToken cancelToken);

		/// <summary>
		/// Run RunInitalizerAsync on all remaining Jobs in the JobQueue,
		/// ensuring CancelToken and Source are set correctly.
		/// </summary>
		/// <param name="jobs"> The AutomationProcessors to Initialize </param>
		/// <returns> True if no Jobs needed to be initialized. Else, False. </returns>
		/// <remarks> Overriding classes are responsible for suppressing FatalExceptions
		/// that should not cascade.</remarks>
		protected virtual async Task<bool> InitializeAllJobs([NotNull] IEnumerable<AutomationProcessor> jobs) {
			if(jobs == null)
				throw new ArgumentNullException(nameof(jobs), @"The jobs parameter is null");
			var jobList = jobs.ToList();
			// An empty list is an error, not a no-op; callers must check for jobs first.
			if(jobList.Count <= 0)
				throw new ArgumentException("The jobs list contains no jobs.", nameof(jobs));

			var jobsToWaitFor = new List<AutomationProcessor>();
			foreach(var job in jobList) {
				// Ensure child has the current CancelToken.
				job.CancelToken = this.CancelToken;
				// Only jobs still Configuring and not yet initialized have their initializer run.
				if(job.HasInitialized == false && job.Status == AutomationStatuses.Configuring)
					jobsToWaitFor.Add(job);
			}
			if(jobsToWaitFor.Count > 0) {
				await Task.WhenAll(jobsToWaitFor.Select(job => job.RunInitalizerAsync()).ToList());
				return false;
			}
			return true;
		}
	}
}
