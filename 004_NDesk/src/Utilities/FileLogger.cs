using System;
using System.IO;
using System.Reflection;

namespace Utilities
{
  class FileLogger : ILogger
  {
    private string _fileName;

    public string FileName
    {
      get
      {
        // Computed from the current date on each write, so messages after midnight go to the next
        // day's <assembly>-Log-yyyyMMdd.txt.
        if (RotateLog)
        {
          return Assembly.GetExecutingAssembly().GetName().Name + "-Log-" + string.Format("{0:yyyyMMdd}.txt", System.DateTime.Now);
        }
        else
        {
          return _fileName;
        }
      }
    }

    public bool RotateLog { get; set; }

    public bool DeleteOldLogs { get; set; }

    public uint DeleteLogDays { get; set; }

    public double SubtractDays 
    {
      get 
      {
        // Zero means unset and falls back to seven days.
        if (DeleteLogDays == 0)
        {
          return 7;
        }
        else
        {
          return DeleteLogDays;
        }
      }
    }

    public DirectoryInfo MyDirectory
    {
      get
      {
        // CodeBase is a file URI, so it is converted to a local path.
        string docPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);

        DirectoryInfo d = new DirectoryInfo(new Uri(docPath).LocalPath);

        return d;
      }
    }

    /// <summary>
    /// Create default instance
    /// </summary>
    public FileLogger()
    {
      _fileName = Assembly.GetExecutingAssembly().GetName().Name + "-Log.txt";
    }

    /// <summary>
    /// Create Instance with log FileName
    /// </summary>
    /// <param name="fileName"></param>
    public FileLogger(string fileName)
    {
      _fileName = fileName;
    }

    /// <summary>
    /// Create Instance with Log Rotate Option
    /// </summary>
    /// <param name="rotateLog">if true, log rotates daily</param>
    public FileLogger(bool rotateLog)
    {
      if(rotateLog)
      {
        // _fileName stays null here. FileName ignores it while RotateLog is set.
        RotateLog = true;
      }
      else
      {
        _fileName = Assembly.GetExecutingAssembly().GetName().Name + "-Log.txt";
      }
    }

    /// <summary>
    /// Process the log message by adding it to a log file
    /// </summary>
    /// <param name="logMessage">message to be logged</param>
    public void ProcessLogMessage(string logMessage)
    {
      try
      {
        // Opened in append mode and closed for every message, so no handle stays open between
        // messages.
        using (StreamWriter w = new StreamWriter(FileName, true))
        {
          w.WriteLine(logMessage);
          w.Close();
        }

        if (RotateLog & DeleteOldLogs)
        {
          // The pattern matches only the dated rotated files, so the fixed-name log is never
          // deleted. For example, with DeleteLogDays 0, files created more than seven days ago are
          // removed. The folder searched is the one the log was just written to.
          FileInfo[] fi = new FileInfo(FileName).Directory.GetFiles(Assembly.GetExecutingAssembly().GetName().Name + "-Log-*.txt", SearchOption.TopDirectoryOnly);

          foreach (FileInfo f in fi)
          {
            if (f.CreationTime < System.DateTime.Now.Subtract(System.TimeSpan.FromDays(SubtractDays)))
            {
              try
              {
                f.Delete();
              }
              catch
              {
                throw;
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // if there is a problem, unregister from the logger
        Logger.Instance.UnregisterObserver(this);

        throw;
      }
    }
  }
}
