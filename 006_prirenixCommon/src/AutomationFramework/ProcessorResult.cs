/*
 * Carries what a file processor's subclass returns from a run: the final status, a message and the
 * product. Status starts as Failed, so a result whose status is never set reports failure.
 */
using System.ComponentModel;

namespace prirenix.Common.AutomationFramework
{
   public class ProcessorResult<TProduct> where TProduct : class
   {
      private AutomationProcessor.AutomationStatuses _status = AutomationProcessor.AutomationStatuses.Failed;

      [DefaultValue(AutomationProcessor.AutomationStatuses.Failed)]
      public AutomationProcessor.AutomationStatuses Status
      {
         get
         {
            return this._status;
         }
         set
         {
            this._status = value;
         }
      }

      public string StatusMessage { get; set; }

      public IAutomationProduct<TProduct> ResultProduct { get; set; }
   }
}
