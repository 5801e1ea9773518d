/*
 * Adds a subclass's pair of NLog targets to the shared SimpleLogger configuration and removes them
 * again. Activation registers an unformatted target for loggers whose names start with
 * "unformatted" and a formatted target for all others, then applies the configuration.
 * Deactivation strips the targets from the rules and disposes them. Both paths take one lock
 * shared by every instance and end with an overridable hook.
 */
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace prirenix.Common.Logging
{
   public abstract class SimpleLogTarget : ISimpleLogTarget
   {
      /// <summary>
      /// Because it is static, activations and deactivations of different subclasses are serialized
      /// against each other, not only calls on one instance.
      /// </summary>
      protected static readonly object ThreadLocker = new object();

      private string _layout;

      protected TargetWithLayout FormattedLogTarget { get; set; }

      protected TargetWithLayout UnformattedLogTarget { get; set; }

      protected abstract TargetWithLayout GetFormattedLogTarget();

      protected abstract TargetWithLayout GetUnformattedLogTarget();

      protected string FormattedLayout
      {
         get
         {
            // An unset or empty layout falls back to the level padded to five characters. For
            // example, an Info event reads "INFO  Started": four letters, one pad space, then the
            // separating space.
            if(string.IsNullOrEmpty(this._layout))
            {
               return "${level:uppercase=True:padding=-5:padCharacter= } ${message}";
            }

            return this._layout;
         }
         set
         {
            this._layout = value;
         }
      }

      public bool Activated { get; protected set; }

      public virtual void ActivateLogger()
      {
         this.ActivateLogger(LogLevel.Info);
      }

      public virtual void ActivateLogger(LogLevel minLevel)
      {
         // Checked before the lock and again inside it, so a second caller that waited on the lock
         // returns instead of adding the rules twice.
         if (this.Activated) { return; }

         lock(ThreadLocker)
         {
            if (this.Activated) { return; }

            this.UnformattedLogTarget = this.GetUnformattedLogTarget();
            SimpleLogger.Instance.Configuration.AddTarget(this.UnformattedLogTarget.Name, this.UnformattedLogTarget);
            // Added before the catch-all rule and marked final, so a logger named
            // unformattedReport stops here, while one named App.Worker skips this rule and reaches
            // the formatted rule below.
            var unformattedRule = new LoggingRule("unformatted*", minLevel, this.UnformattedLogTarget) { Final = true, };
            SimpleLogger.Instance.Configuration.LoggingRules.Add(unformattedRule);

            this.FormattedLogTarget = this.GetFormattedLogTarget();
            SimpleLogger.Instance.Configuration.AddTarget(this.FormattedLogTarget.Name, this.FormattedLogTarget);
            var formattedRule = new LoggingRule("*", minLevel, this.FormattedLogTarget);
            SimpleLogger.Instance.Configuration.LoggingRules.Add(formattedRule);

            SimpleLogger.Instance.ActivateConfiguration();
            // Set before the hook runs, so ActivationPostProcess sees the logger as active.
            this.Activated = true;

            this.ActivationPostProcess();
         }
      }

      protected virtual void ActivationPostProcess()
      {
      }

      public void DeactivateLogger()
      {
         if (!this.Activated) { return; }

         lock (ThreadLocker)
         {
            if (this.Activated)
            {
               // Targets are detached from every rule, and a rule left without targets is removed, so
               // that a final rule cannot outlive its target and keep lines from a later activation.
               foreach (var rule in LogManager.Configuration.LoggingRules.ToList())
               {
                  rule.Targets.Remove(this.FormattedLogTarget);
                  rule.Targets.Remove(this.UnformattedLogTarget);
                  if (rule.Targets.Count == 0)
                  {
                     LogManager.Configuration.LoggingRules.Remove(rule);
                  }
               }

               this.FormattedLogTarget.Dispose();
               this.UnformattedLogTarget.Dispose();
            }

            // Loggers keep the targets they were configured with until they are reconfigured; this
            // and the post-process hook run even when another thread deactivated first.
            NLog.LogManager.ReconfigExistingLoggers();
            this.Activated = false;
            this.DeactivationPostProcess();
         }
      }

      public virtual void DeactivationPostProcess()
      {
      }
   }
}
