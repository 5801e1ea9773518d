/*
 * Sends log events into one text box: the formatted and unformatted targets wrap the same box and
 * differ only in layout.
 */
using System;
using System.Windows.Forms;
using NLog;
using NLog.Targets;

namespace prirenix.Common.Logging
{
   /// <summary>
   /// Appends each log line to a text box, from any thread.
   /// </summary>
   public class SimpleFormControlLogger : SimpleLogTarget
   {
      private readonly TextBox _textBox;

      public SimpleFormControlLogger(TextBox textBox)
      {
         this._textBox = textBox;
      }

      protected override TargetWithLayout GetFormattedLogTarget()
      {
         return new TextBoxTarget(this._textBox) { Name = "formattedFormControlTarget", Layout = this.FormattedLayout };
      }

      protected override TargetWithLayout GetUnformattedLogTarget()
      {
         return new TextBoxTarget(this._textBox) { Name = "unformattedFormControlTarget", Layout = "${message}" };
      }

      /// <summary>
      /// An NLog target that renders each event as one line and appends it to the box.
      /// </summary>
      private class TextBoxTarget : TargetWithLayout
      {
         private readonly TextBox _textBox;

         public TextBoxTarget(TextBox textBox)
         {
            this._textBox = textBox;
         }

         protected override void Write(LogEventInfo logEvent)
         {
            // Rendered on the logging thread, so a queued append carries finished text; the
            // newline keeps lines apart.
            var line = this.Layout.Render(logEvent) + Environment.NewLine;
            if (this._textBox.InvokeRequired)
            {
               // Queued to the window's thread, so a logging thread never waits on a busy window.
               this._textBox.BeginInvoke(new Action(() => this._textBox.AppendText(line)));
            }
            else
            {
               // On the window's own thread the append runs at once.
               this._textBox.AppendText(line);
            }
         }
      }
   }
}
