/*
 * Specializes the product for a list of FileInfo entries and builds it through factory methods
 * that, unlike the file version, accept only file processors as creator. Creation throws
 * ArgumentNullException when the creator or its Options is missing, and the base Product setter's
 * Copy() rule applies to the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace prirenix.Common.AutomationFramework
{
   class AutomationProductList : AutomationProduct<List<FileInfo>>, IAutomationProductList
   {
      protected static internal IAutomationProductList GetAutomationProductList(IAutomationFileProcessor creatorProcessor, List<FileInfo> product = null)
      {
         if (creatorProcessor != null && creatorProcessor.Options != null)
         {
            var result = new AutomationProductList()
            {
               CreatorProcessor = creatorProcessor,
               Product = product,
               Options = creatorProcessor.Options
            };

            return result;
         }
         else if (creatorProcessor == null)
         {
            throw new ArgumentNullException(nameof(creatorProcessor), "The Creator Processor cannot be null.");
         }
         else
         {
            throw new ArgumentNullException(nameof(creatorProcessor), "The Creator Processor's Options Property cannot be null.");
         }
      }

      protected static internal IAutomationProductList GetAutomationProductList(IAutomationFileProcessor creatorProcessor, IAutomationProductList originalProduct)
      {
         // The original's list is passed on and stored through the base setter's Copy(); a null
         // originalProduct throws before any check.
         return AutomationProductList.GetAutomationProductList(creatorProcessor, originalProduct.Product);
      }
   }
}
