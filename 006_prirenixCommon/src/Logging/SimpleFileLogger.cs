/*
 * Logs to a file whose folder and name come from the application data folder,
 * TopLevelLogFolderName and Program.AppName, dated when RotateLog is set. Both NLog targets write
 * to that path, and activation can delete rotated files older than RotateLogDays.
 */
using System;
using System.IO;
using NLog.Targets;

namespace prirenix.Common.Logging
{
   /// <summary>
   /// Log file under application data\TopLevelLogFolderName\program name, one file a day with RotateLog,
   /// the older ones deleted after RotateLogDays with DeleteOldLogs.
   /// </summary>
   public class SimpleFileLogger : SimpleLogTarget, IFileLogger
   {
      /// <summary>
      /// The path is derived, not set: reading or setting throws, and LogFile gives the path
      /// instead.
      /// </summary>
      public string FileName
      {
         get { throw new NotSupportedException(); }
         set { throw new NotSupportedException(); }
      }

      /// <summary>
      /// Rebuilt on each read from the current date, so with RotateLog it names today's file, such
      /// as Tool-yyyy-MM-dd.log for a program named Tool.
      /// </summary>
      public FileInfo LogFile => new FileInfo(Path.Combine(this.LogDirectory.FullName,
         Program.AppName + (this.RotateLog ? "-" + DateTime.Now.ToString("yyyy-MM-dd") : string.Empty) + ".log"));

      public bool LogWithExe
      {
         get { throw new NotSupportedException(); }
         set { throw new NotSupportedException(); }
      }

      public string TopLevelLogFolderName { get; set; }

      public DirectoryInfo LogDirectory
      {
         get
         {
            // A null TopLevelLogFolderName adds no folder level.
            return new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
               this.TopLevelLogFolderName ?? string.Empty, Program.AppName));
         }
         set { throw new NotSupportedException(); }
      }

      public bool RotateLog { get; set; }

      public bool DeleteOldLogs { get; set; }

      public uint RotateLogDays { get; set; }

      protected override TargetWithLayout GetFormattedLogTarget()
      {
         return this.GetFileTarget("formattedFileTarget", "${longdate} " + this.FormattedLayout);
      }

      protected override TargetWithLayout GetUnformattedLogTarget()
      {
         return this.GetFileTarget("unformattedFileTarget", "${message}");
      }

      private FileTarget GetFileTarget(string name, string layout)
      {
         // NLog fills in the date for each event, so the target moves to a new file each day,
         // named as LogFile names it.
         var date = this.RotateLog ? "-${date:format=yyyy-MM-dd}" : string.Empty;
         return new FileTarget(name)
         {
            FileName = Path.Combine(this.LogDirectory.FullName, Program.AppName + date + ".log"),
            Layout = layout,
            CreateDirs = true,
         };
      }

      /// <summary>
      /// Deletes rotated logs older than RotateLogDays when asked to.
      /// </summary>
      protected override void ActivationPostProcess()
      {
         if (!this.RotateLog || !this.DeleteOldLogs || this.RotateLogDays == 0 || !this.LogDirectory.Exists)
         {
            return;
         }

         // Only names with a dash after the program name match, so the undated log is never
         // deleted; with RotateLogDays 7, a file last written 8 days ago goes, one written 6 days
         // ago stays.
         foreach (var file in this.LogDirectory.GetFiles(Program.AppName + "-*.log"))
         {
            if (file.LastWriteTime < DateTime.Now.AddDays(-this.RotateLogDays))
            {
               file.Delete();
            }
         }
      }
   }
}
