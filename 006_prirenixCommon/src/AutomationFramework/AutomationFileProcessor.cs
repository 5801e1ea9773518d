/*
 * Adds a source file and a result file to the processor lifecycle. Assigning Source wraps the file
 * in a product tied to this processor, then either starts initialization or marks the processor
 * Ready once validation passes. Processing asks the subclass for a ProcessorResult and copies its
 * message, product and status onto the processor. Result can be set only while Processing, and a
 * missing Source both blocks Ready and stops auto-run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using prirenix.Common.Utilities;

namespace prirenix.Common.AutomationFramework
{
   public abstract class AutomationFileProcessor : AutomationProcessor, IAutomationFileProcessor
   {
      private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

      private IAutomationProductFile _source;
      public IAutomationProductFile Source
      {
         get
         {
            return this._source;
         }
         set
         {
            // Relies on the declared order of AutomationStatuses: any status after Ready rejects
            // the assignment, so the source cannot change once work has moved past Ready.
            if (this.Status > AutomationStatuses.Ready)
            {
               throw new InvalidOperationException($"Cannot set Source of Processor {this.Name} except when Status is Created (current Status: {this.Status}).");
            }

            // The value is rewrapped with this processor as creator and with its Options. Null
            // clears the source, and wrapping throws ArgumentNullException if this processor's
            // Options is null.
            this.SetProperty(ref this._source, value == null ? null : this.GetIAutomationProductFile(value));
            if(this.ShouldAutoInitialize())
            {
               this.Initialize();
            }
            else if(this.ValidateProcessorReady())
            {
               this.Status = AutomationStatuses.Ready;
            }
         }
      }

      protected bool SourceInitializes { get; set; }

      /// <summary>
      /// True only when SourceInitializes is set, the processor is still Created and a source is
      /// present; in that case the Source setter calls Initialize instead of checking readiness.
      /// </summary>
      protected bool ShouldAutoInitialize()
      {
         return (this.SourceInitializes && this.Status == AutomationStatuses.Created && this.Source != null);
      }

      private IAutomationProductFile _result;
      public IAutomationProductFile Result
      {
         get
         {
            return this._result;
         }
         private set
         {
            if (this.Status == AutomationStatuses.Processing)
            {
               this.SetProperty(ref this._result, value == null ? null : this.GetIAutomationProductFile(value));
            }
            else
            {
               throw new InvalidOperationException($"Cannot assign Result to Processor {this.Name} because it is not currently Processing (current Status: {this.Status}).");
            }
         }
      }

      protected override async Task<AutomationStatuses> HandleProcessorCreation()
      {
         _logger.Debug("{0} AutomationFileProcessor.HandleProcessorCreation() was reached.", this.Name);
         // This goes through the Source setter, so it throws if Status is past Ready; with a null
         // source, neither auto-initialization nor the Ready status follows.
         this.Source = null;
         return await base.HandleProcessorCreation();
      }

      protected override bool ValidateProcessorReady()
      {
         _logger.Debug("{0} Checking Source for null.", this.Name);
         if (this.Source == null)
         {
            _logger.Debug("{0} Source check failed.", this.Name);
            this.StatusMessage = "Processor is not Ready because no valid Source has been provided.";
            return false;
         }

         return base.ValidateProcessorReady();
      }

      protected override bool ShouldAutoRun()
      {
         if(this.Source == null)
         {
            return false;
         }

         return base.ShouldAutoRun();
      }
      
      protected override async Task<AutomationStatuses> HandleProcessorProcessing()
      {
         if (this.Status != AutomationStatuses.Processing)
         {
            throw new InvalidOperationException($"Unable to run {this.Name} because it is not in the right state (current Status: {this.Status}). Use StartProcessor() to launch it.");
         }

         ProcessorResult<System.IO.FileInfo> result;
         // Cancellation raised by the subclass is reported as Canceled instead of being rethrown;
         // other exceptions propagate.
         try
         {
            result = await this.GetProcessorResult(this.CancelToken);
         }
         catch (OperationCanceledException)
         {
            _logger.Debug("OperationCanceledException handled.");
            return AutomationStatuses.Canceled;
         }

         // The product must be an IAutomationProductFile or the cast throws. Result is assigned
         // while Status is still Processing, as its setter requires, and a null result counts as
         // Failed.
         if (result != null)
         {
            this.StatusMessage = result.StatusMessage;
            this.Result = (IAutomationProductFile)result.ResultProduct;
            return result.Status;
         }

         return await Task.FromResult(AutomationStatuses.Failed);
      }

      protected abstract Task<ProcessorResult<System.IO.FileInfo>> GetProcessorResult(CancellationToken cancellationToken);
   }
}
