/*
 * Extension methods let any processor wrap a FileInfo, or rewrap an existing file product, as a
 * file product it owns; both forward to AutomationProductFile. RequireProductFile is a
 * process-wide static flag that starts as true.
 */
using System.ComponentModel;
using System.IO;

namespace prirenix.Common.AutomationFramework
{
   public static class AutomationProductFactory
   {
      [DefaultValue(true)]
      public static bool RequireProductFile { get { return _requireProductFile; } set { _requireProductFile = value; } }

      private static bool _requireProductFile = true;

      public static IAutomationProductFile GetIAutomationProductFile(this IAutomationProcessor creatorProcessor, FileInfo product = null)
      {
         return AutomationProductFile.GetAutomationProductFile(creatorProcessor, product);
      }

      public static IAutomationProductFile GetIAutomationProductFile(this IAutomationProcessor creatorProcessor, IAutomationProductFile originalProduct)
      {
         return AutomationProductFile.GetAutomationProductFile(creatorProcessor, originalProduct);
      }
   }
}
