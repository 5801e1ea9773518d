/*
 * Runs a queue of file processors as one processor. The constructor leaves it Initializing with an
 * empty BindingList. Initialization first hooks the list's ListChanged and AddingNew events, then
 * lets the subclass fill the queue, then hands over to the base file-processor initialization.
 * Subclasses decide how list changes are handled, and additions through AddingNew are allowed only
 * while the engine is Initializing or Configuring.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using prirenix.Common;

namespace prirenix.Common.AutomationFramework
{
   public abstract class AutomationEngine : AutomationFileProcessor
   {
      private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();


      protected AutomationEngine()
      {
         this.Name = Program.AppName + " Automation Engine";
         this.JobQueue = new BindingList<IAutomationFileProcessor>();
         this.Status = AutomationStatuses.Initializing;
      }

      public BindingList<IAutomationFileProcessor> JobQueue { get; protected set; }

      /// <summary>
      /// Events are hooked before the subclass adds its processors, so those additions already
      /// raise ListChanged.
      /// </summary>
      protected override async Task<AutomationStatuses> HandleProcessorInitialization()
      {
         _logger.Debug("{0} Initializing JobQueue Events.", this.Name);
         this.InitializeJobQueueEvents(this.JobQueue);

         _logger.Debug("{0} Initializing JobQueue Processors.", this.Name);
         this.InitializeJobQueueProcessors(this.JobQueue);
         return await base.HandleProcessorInitialization();
      }

      protected abstract void InitializeJobQueueProcessors(BindingList<IAutomationFileProcessor> jobQueue);

      protected void InitializeJobQueueEvents(BindingList<IAutomationFileProcessor> jobQueue)
      {
         jobQueue.ListChanged += JobQueue_ListChanged;
         jobQueue.AddingNew += JobQueue_AddingNew;
      }

      protected abstract void JobQueue_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e);

      protected override bool ValidateProcessorReady()
      {
         return base.ValidateProcessorReady();
      }

      protected virtual void JobQueue_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
      {
         // In any other status the new item is cancelled out of the list and the caller gets an
         // InvalidOperationException naming the current status.
         if (this.Status == AutomationStatuses.Initializing || this.Status == AutomationStatuses.Configuring)
         {
            return;
         }

         var newProcessor = (IAutomationFileProcessor)e.NewObject;
         var index = this.JobQueue.IndexOf(newProcessor);
         this.JobQueue.CancelNew(index);
         throw new InvalidOperationException("Cannot add new Processor to JobQueue due to invalid state. Current Status: " + this.Status);
      }
   }
}
