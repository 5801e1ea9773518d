using System;
using System.Windows.Forms;
using NLog;
using NLog.Config;

namespace prirenix.Common.Logging
{
   /// <summary>
   /// The log every part of the suite writes through; the targets it reaches are switched on by the
   /// SimpleLogTarget classes.
   /// </summary>
   public sealed class SimpleLogger
   {
      private static readonly Lazy<SimpleLogger> LazyInstance = new Lazy<SimpleLogger>(() => new SimpleLogger());

      private readonly Logger _logger = LogManager.GetLogger("SimpleLogger");

      private SimpleLogger()
      {
         this.Configuration = LogManager.Configuration ?? new LoggingConfiguration();
      }

      public static SimpleLogger Instance => LazyInstance.Value;

      /// <summary>
      /// The configuration the targets are added to; it becomes NLog's configuration once activated.
      /// </summary>
      public LoggingConfiguration Configuration { get; }

      /// <summary>
      /// Puts targets and rules added to the configuration into effect.
      /// </summary>
      public void ActivateConfiguration()
      {
         if (!ReferenceEquals(LogManager.Configuration, this.Configuration))
         {
            LogManager.Configuration = this.Configuration;
         }

         LogManager.ReconfigExistingLoggers();
      }

      /// <summary>
      /// Appends every following log line to the text box.
      /// </summary>
      public void ActivateSimpleFormControlLogger(TextBox textBox)
      {
         new SimpleFormControlLogger(textBox).ActivateLogger();
      }

      public void Trace(string message)
      {
         this._logger.Trace(message);
      }

      public void Debug(object sender, string message)
      {
         this._logger.Debug((sender?.GetType().Name ?? string.Empty) + ": " + message);
      }

      public void Info(string message)
      {
         this._logger.Info(message);
      }

      public void Warn(string message)
      {
         this._logger.Warn(message);
      }

      public void Error(string message)
      {
         this._logger.Error(message);
      }

      public void Fatal(string message)
      {
         this._logger.Fatal(message);
      }

      /// <summary>
      /// Writes the closing line of the program's log and flushes it. It goes through the formatted logger,
      /// because the first target's "unformatted*" rule is final and would keep the line from the others.
      /// </summary>
      public void GoodByeMessage(string appNameText)
      {
         this._logger.Info($"{appNameText} closed at {DateTime.Now}.");
         LogManager.Flush();
      }
   }
}
