/*
 * Specializes the product for a single FileInfo and adds a check that the wrapped path exists on
 * disk. It mirrors the generic factory so that the object built is this file type, which callers
 * need in order to get an IAutomationProductFile.
 */
using System;
using System.IO;

namespace prirenix.Common.AutomationFramework
{
   class AutomationProductFile : AutomationProduct<FileInfo>, IAutomationProductFile
   {
      public bool FileExists
      {
         get
         {
            // The disk is checked on each read, so the answer can change after the product was
            // made; a null product reads as false.
            return (this.Product != null && File.Exists(this.Product.FullName));
         }
      }

      protected static internal IAutomationProductFile GetAutomationProductFile(IAutomationProcessor creatorProcessor, FileInfo product = null)
      {
         if (creatorProcessor != null && creatorProcessor.Options != null)
         {
            var result = new AutomationProductFile()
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

      protected static internal IAutomationProductFile GetAutomationProductFile(IAutomationProcessor creatorProcessor, IAutomationProductFile originalProduct)
      {
         return AutomationProductFile.GetAutomationProductFile(creatorProcessor, originalProduct.Product);
      }
   }
}
