using System;
using System.IO;
using NLog.Targets;

namespace prirenix.Common.Logging
{
   /// <summary>
   /// Log file under application data\TopLevelLogFolderName\program name (or beside the program with
   /// LogWithExe), one file a day with RotateLog, the older ones deleted after RotateLogDays with DeleteOldLogs.
   /// </summary>
   public class SimpleFileLogger : SimpleLogTarget, IFileLogger
   {
      private DirectoryInfo _logDirectory;

      public string FileName { get; set; }

      public FileInfo LogFile => new FileInfo(Path.Combine(this.LogDirectory.FullName,
         this.BaseName + (this.RotateLog ? "-" + DateTime.Now.ToString("yyyy-MM-dd") : string.Empty) + ".log"));

      public bool LogWithExe { get; set; }

      public string TopLevelLogFolderName { get; set; }

      public DirectoryInfo LogDirectory
      {
         get
         {
            if (this._logDirectory != null)
            {
               return this._logDirectory;
            }

            var folder = this.LogWithExe
               ? AppDomain.CurrentDomain.BaseDirectory
               : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                  this.TopLevelLogFolderName ?? string.Empty, Program.AppName);
            return new DirectoryInfo(folder);
         }
         set
         {
            this._logDirectory = value;
         }
      }

      public bool RotateLog { get; set; }

      public bool DeleteOldLogs { get; set; }

      public uint RotateLogDays { get; set; }

      private string BaseName => string.IsNullOrEmpty(this.FileName) ? Program.AppName : this.FileName;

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
         var date = this.RotateLog ? "-${date:format=yyyy-MM-dd}" : string.Empty;
         return new FileTarget(name)
         {
            FileName = Path.Combine(this.LogDirectory.FullName, this.BaseName + date + ".log"),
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

         foreach (var file in this.LogDirectory.GetFiles(this.BaseName + "-*.log"))
         {
            if (file.LastWriteTime < DateTime.Now.AddDays(-this.RotateLogDays))
            {
               file.Delete();
            }
         }
      }
   }
}
