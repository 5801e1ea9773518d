/*
 * Holds a produced value together with the processor that made it and that processor's options.
 * The factory methods build a product only when the creator and its Options are both present, and
 * throw ArgumentNullException with a separate message for each missing part. The second overload
 * rebuilds a product from an existing one under a new creator.
 */
using System;
using prirenix.Common.Utilities;

namespace prirenix.Common.AutomationFramework
{
   public class AutomationProduct<TProduct> : IAutomationProduct<TProduct> where TProduct : class
   {
      protected AutomationProduct()
      {
      }

      private TProduct _product = null;
      public virtual TProduct Product
      {
         get
         {
            return this._product;
         }
         // Null clears the value; anything else is stored as what Copy() returns, not as the given
         // reference.
         protected set
         {
            if(value == null)
            {
               this._product = null;
            }
            else
            {
               this._product = value.Copy();
            }
         }
      }

      private IAutomationOptionsReadOnly _options = null;
      public virtual IAutomationOptionsReadOnly Options
      {
         get
         {
            return this._options;
         }
         protected set
         {
            if(value == null)
            {
               this._options = null;
            }
            else
            {
               this._options = value.Copy();
            }
         }
      }

      public IAutomationProcessor CreatorProcessor { get; protected set; }

      /// <summary>
      /// Options is taken from the creator, not from any earlier product, so a product rebuilt
      /// under another processor carries that processor's options.
      /// </summary>
      protected static internal IAutomationProduct<TProduct> GetAutomationProduct(IAutomationProcessor creatorProcessor, TProduct product = null)
      {
         if (creatorProcessor != null && creatorProcessor.Options != null)
         {
            var result = new AutomationProduct<TProduct>()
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

      protected static internal IAutomationProduct<TProduct> GetAutomationProduct(IAutomationProcessor creatorProcessor, IAutomationProduct<TProduct> originalProduct)
      {
         // originalProduct must not be null, because its Product is read before any check.
         return AutomationProduct<TProduct>.GetAutomationProduct(creatorProcessor, originalProduct.Product);
      }
   }
}
