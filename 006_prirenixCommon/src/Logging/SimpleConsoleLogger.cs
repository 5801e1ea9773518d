/*
 * Sends log output to a colored console through two targets whose distinct names let both be
 * registered in the same configuration. The constructor sets a message-only layout, so console
 * lines carry no level prefix.
 */
using NLog.Targets;

namespace prirenix.Common.Logging
{
   public class SimpleConsoleLogger : SimpleLogTarget
   {
      public SimpleConsoleLogger()
      {
         this.FormattedLayout = "${message}";
      }

      protected override TargetWithLayout GetFormattedLogTarget()
      {
         var target = new ColoredConsoleTarget
         {
            Name = "formattedConsoleTarget",
            Layout = this.FormattedLayout,
         };
         return target;
      }

      protected override TargetWithLayout GetUnformattedLogTarget()
      {
         var target = new ColoredConsoleTarget
         {
            Name = "unformattedConsoleTarget",
            Layout = this.FormattedLayout,
         };
         return target;
      }
   }
}
