/*
 * Demonstrates a file processor whose stages are timed delays rather than real work. Initialize
 * waits four seconds before handing off to the base initializer. ValidateProcessorReady gates
 * readiness on either of two boolean switches. ProcessFile returns the Source itself as the result
 * product while raising progress in ten two-second steps. The failure, cancellation and completion
 * handlers each wait two seconds and return the matching status, and the option set is found or
 * created on demand in Options under this processor's Name.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace prirenix.Common.AutomationFramework {
	public class DemoFileProcessor : FileProcessor {
		private static Logger _logger = LogManager.GetCurrentClassLogger();

		private bool _configurationProperty;
		public DemoFileProcessorOptions DemoFileProcessorOptions => GetCustomOptions();

		public bool ConfigurationProperty {
			get { return _configurationProperty; }
			set { SetProperty(ref _configurationProperty, value); }
		}

		public DemoFileProcessor() {
			this.SourceInitializes = false;
			// Starting true lets ValidateProcessorReady pass even when the options' BoolOption is
			// false.
			this.ConfigurationProperty = true; // Boolean property to indicate success validation
		}

		private DemoFileProcessorOptions GetCustomOptions() {
			Common.Options.OptionSet options;
			DemoFileProcessorOptions customOptions;
			// An existing set of another type throws rather than being replaced; when none exists,
			// a new set carrying this Name is added to Options and returned.
			if(Options.TryGetValue(Name, out options)) {
				customOptions = options as DemoFileProcessorOptions;
				if(customOptions != null)
					return customOptions;
				throw new InvalidOperationException($"{Name} Options contains existing Option Set, but of the wrong type (Expected: DemoFileProcessorOptions, Found: {options.GetType()}).");
			}
			customOptions = new DemoFileProcessorOptions { Name = Name };
			Options.Add(customOptions);
			return customOptions;
		}


		protected override async Task<AutomationStatuses> HandleProcessorFailure() {
			_logger.Error("{0} HandleProcessorFailure reached.", Name);
			ProgressPercentage = -1;
			StatusMessage = "Failure reason: blah blah blah.";
			_logger.Info("Fake Cleaning up for 2 seconds...");
			await Task.Delay(2000);
			ProgressPercentage = 0;
			_logger.Info("{0} Failure Cleanup complete.", Name);
			return AutomationStatuses.Failed;
		}

		protected override async Task<AutomationStatuses> HandleProcessorCancellation() {
			_logger.Warn("{0} HandleProcessorCancellation() reached.", Name);
			ProgressPercentage = -1;
			_logger.Info("{0} Fake Cleaning up for 2 seconds...", Name);
			await Task.Delay(2000);
			// -0 is the integer 0, so this resets progress the same way the failure handler does.
			ProgressPercentage = -0;
			_logger.Info("{0} Cancel Cleanup complete.", Name);
			return AutomationStatuses.Canceled;
		}

		protected override async Task<bool> Initialize() {
			_logger.Debug("{0} Initialize() reached.", Name);
			ProgressPercentage = -1;
			// Do deep validation on the Source, Options, or any other validatables in here.
			_logger.Info("Fake Initializing for 4 seconds...");
			await Task.Delay(4000);
			return await base.Initialize();
		}

		protected override async Task<AutomationStatuses> HandleProcessorCompletion() {
			_logger.Debug("{0} HandleProcessorCompletion() reached.", Name);
			ProgressPercentage = -1;
			// A result equal to Source fails completion before the cleanup delay, leaving progress
			// at -1.
			if(Result == Source) { // Just because I don't want that aspect duplicated.
				_logger.Error("They're the same object now.");
				return AutomationStatuses.Failed;
			}
			_logger.Info("Fake Cleaning up for 2 seconds...");
			await Task.Delay(2000);
			ProgressPercentage = 100;
			_logger.Info("{0} Success Cleanup complete.", Name);
			return AutomationStatuses.Completed;
		}

		/// <summary>
		/// Performs checks (after Initialize) that cannot be run until this Processor is assigned a Source.
		/// </summary>
		/// <returns></returns>
		protected override bool ValidateProcessorReady() {
			// Either flag being true defers to the base checks; with both false, StatusMessage
			// explains why and readiness fails without calling the base.
			if(ConfigurationProperty || DemoFileProcessorOptions.BoolOption)
				return base.ValidateProcessorReady();
			StatusMessage = $"{Name}.ConfigurationProperty or this Processor's BoolOption must be True to continue.";
			return false;
		}


		protected override async Task<AutomationProcessorResult<FileInfo>> ProcessFile(CancellationToken cancellationToken) {
			_logger.Debug("{0} GetProcessorResult() reached.", Name);
			ProgressPercentage = -1;

			// Let's double check the Source.
			_logger.Info("{0} Checking Source:", Name);
			_logger.Info("  File: {0}", Source.Product.FullName);
			_logger.Info("  CreatorProcessor.Name: {0}", Source.CreatorProcessor.Name);

			// Create the result file
			_logger.Info("{0} Creating Result:", Name);
			// The result product is the Source instance itself, so the file and creator logged
			// below match the Source lines above.
			var result = new AutomationProcessorResult<FileInfo>() {
				ResultProduct = Source,
				Status = AutomationStatuses.Completed,
				StatusMessage = "It worked!"
			};
			_logger.Info("  File: {0}", result.ResultProduct.Product.FullName);
			_logger.Info("  CreatorProcessor.Name: {0}", result.ResultProduct.CreatorProcessor.Name);

			// Do the fake long-running work
			_logger.Info("Fake Running for 20 seconds...");
			// Progress starts at 1, then each two-second delay adds 10: 10, 20, ... 100 after ten
			// passes, about 20 seconds in all.
			ProgressPercentage = 1;
			int progressCounter = 0;
			try {
				while(progressCounter < 100) {
					await Task.Delay(2000, cancellationToken);
					progressCounter += 10;
					ProgressPercentage = progressCounter;
				}
			} catch(TaskCanceledException) {
				_logger.Warn("Cancel Exception Handled");
				result.Status = AutomationStatuses.Canceled;
				result.StatusMessage = "Operation canceled.";
				return result;
			}

			_logger.Info("{0} RunProcessor Finished.", Name);

			return result;
		}
	}
}
