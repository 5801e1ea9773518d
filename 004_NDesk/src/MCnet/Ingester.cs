using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MediaCenter;
using Utilities;

namespace MCnet
{
  public class Ingester : INotifyPropertyChanged
  {
    public enum SourceTypes
    {
      Single = 0,
      Playlist = 1,
    }
    public enum Statuses
    {
      Unprocessed = 0,
      Processing = 1,
      Completed = 2,
      Failed = 3,
    }
    /// <summary>
    /// One entry to ingest: a source file, an optional new name without path, and the ingest file
    /// object once processing has started.
    /// </summary>
    public class SourceItem
    {
      // source file
      private string _sourceFilename;

      // destination file (no path)
      private string _newFilename;

      // ingest file object
      private MC.IngestFile _ingestFile;

      public MC.IngestFile.Statuses Status
      {
        get
        {
          // An item reports Unprocessed until an ingest run attaches an ingest file to it; after
          // that it mirrors that file's status.
          return IngestFile == null ? MC.IngestFile.Statuses.Unprocessed : IngestFile.Status;
        }
      }
      /// <summary>
      /// Filename with path
      /// </summary>
      public string SourceFilename
      {
        get
        {
          return _sourceFilename;
        }

        set
        {
          _sourceFilename = value;
        }
      }
      /// <summary>
      /// MediaCenter File Object
      /// </summary>
      public IMJFileAutomation SourceFile
      {
        get
        {
          // Looked up from the library on every read, so it reflects the library at the moment of
          // access.
          return MC.Instance.GetFile(SourceFilename);
        }
      }
      /// <summary>
      /// New Filename
      /// </summary>
      public string NewFilename
      {
        get
        {
          return _newFilename;
        }

        set
        {
          _newFilename = value;
        }
      }
      public MC.IngestFile IngestFile
      {
        get
        {
          return _ingestFile;
        }

        set
        {
          _ingestFile = value;
        }
      }

    }

    // shared lock object
    private static readonly Object _locker = new Object();
    private bool _backupFirst;
    private MC.IngestFile.IngestModes _mode;
    private MC.IngestFile.IngestTypes _ingestType;
    /// <summary>
    /// Only copy stats instead of creating a full clone
    /// </summary>
    private bool _cloneOnlyStats;
    /// <summary>
    /// Create a full clone for source files when stacking
    /// </summary>
    private bool _stackClone;
    /// <summary>
    /// Stack the new file before or after the source file
    /// </summary>
    private bool _addAsStackTop;
    private bool _deleteSource;

    private SourceTypes _sourceType;
    private string _sourceString;
    private string _newString;
    /// <summary>
    /// Only used if NewExtension Mode is selected
    /// </summary>
    private string _newExtension;

    private IMJPlaylistAutomation sourceIMJPlaylist = null;
    private IMJPlaylistAutomation newIMJPlaylist = null;

    private List<SourceItem> _sources;
    private Statuses _status;

    #region Properties

    public bool BackupFirst
    {
      get
      {
        return _backupFirst;
      }

      set 
      {
        SetProperty(ref _backupFirst, value); 
      }
    }
    public MC.IngestFile.IngestModes Mode
    {
      get
      {
        return _mode;
      }

      set 
      {
        SetProperty(ref _mode, value); 
      }
    }
    public MC.IngestFile.IngestTypes IngestType
    {
      get
      {
        return _ingestType;
      }

      set
      {
        SetProperty(ref _ingestType, value);
      }
    }
    /// <summary>
    /// Create a full clone when stacking
    /// </summary>
    public bool StackClone
    {
      get
      {
        return _stackClone;
      }

      set
      {
        SetProperty(ref _stackClone, value); 
      }
    }
    public bool CloneOnlyStats
    {
      get
      {
        return _cloneOnlyStats;
      }

      set
      {
        SetProperty(ref _cloneOnlyStats, value); 
      }
    }
    public bool AddAsStackTop
    {
      get
      {
        return _addAsStackTop;
      }

      set
      {
        SetProperty(ref _addAsStackTop, value); 
      }
    }

    public bool DeleteSource
    {
      get
      {
        return _deleteSource;
      }

      set
      {
        SetProperty(ref _deleteSource, value); 
      }
    }

    /// <summary>
    /// Source Type
    /// </summary>
    public SourceTypes SourceType
    {
      get
      {
        return _sourceType;
      }
      // Each assignment replaces Sources, even with the same value. Set this before SourceString
      // and NewString: their setters branch on SourceType, and the single-file branch writes to
      // Sources[0].
      set
      {
        switch(value)
        {
          case SourceTypes.Single:
            SetProperty(ref _sourceType, value);
            // The single-file mode keeps exactly one item so that SourceString and NewString can
            // write to Sources[0].
            Sources = new List<SourceItem>();
            Sources.Add(new SourceItem());
            break;
          case SourceTypes.Playlist:
            SetProperty(ref _sourceType, value);
            // The list starts empty for a playlist and is filled only once a playlist has been
            // resolved.
            Sources = new List<SourceItem>();
            FillSourceList();
            break;            
          default:
            throw new NotImplementedException("Source Type: " + value + " is not implemented.");
        }
      }
    }
    /// <summary>
    /// Source Path + Filename
    /// Playlist Name
    /// </summary>
    public string SourceString
    {
      get
      {
        return _sourceString;
      }
      set
      {
        SetProperty(ref _sourceString, value);

        if (SourceType == SourceTypes.Playlist)
        {
          // The value is a playlist name, and each change rebuilds the whole list.
          sourceIMJPlaylist = MC.GetPlaylist(value);
          FillSourceList();
        }
        else 
        {
          sourceIMJPlaylist = null;
          Sources[0].SourceFilename = value;
        }
      }
    }
    /// <summary>
    /// Path + Filename
    /// Playlist Name
    /// </summary>
    public string NewString
    {
      get
      {
        return _newString;
      }
      set
      {
        SetProperty(ref _newString, value);

        // Mode must already be set: only ChangeFilename takes new names. Playlist names are paired
        // with source files by position.
        if (SourceType == SourceTypes.Playlist && Mode == MC.IngestFile.IngestModes.ChangeFilename)
        {
          newIMJPlaylist = MC.GetPlaylist(value);
          FillSourceList();
        }
        else if (SourceType == SourceTypes.Single && Mode == MC.IngestFile.IngestModes.ChangeFilename)
        {
          newIMJPlaylist = null;
          Sources[0].NewFilename = value;
        }
        else
        {
          // Clearing the names means no new filename is passed to the ingest file for any item.
          newIMJPlaylist = null;
          foreach (SourceItem si in Sources)
          {
            si.NewFilename = null;
          }
        }
      }
    }
    /// <summary>
    /// Only used if NewExtension Mode is selected
    /// </summary>
    public string NewExtension
    {
      get
      {
        return _newExtension;
      }
      set
      {
        // An invalid value throws before it is stored, so the previous extension stays in effect.
        if (!StringUtilities.IsValidFileExtension(value, false))
        {
          throw new ArgumentException("The New Extension Value provided is not valid: " + value);
        }
        else
        {
          SetProperty(ref _newExtension, value);

          if((Mode == MC.IngestFile.IngestModes.ChangeExtension) && (SourceType == SourceTypes.Playlist))
          {
            FillSourceList();
          }
        }
      }
    }

    /// <summary>
    /// Only the Unprocessed state lets Ingest or IngestAsync start, so each instance runs one
    /// ingest.
    /// </summary>
    public Statuses Status
    {
      get
      {
        return _status;
      }
      private set
      {
        _status = value;
      }
    }

    public List<SourceItem> Sources
    {
      get
      {
        return _sources;
      }

      private set
      {
        SetProperty(ref _sources, value);
      }
    }
    #endregion

    #region Async Processing

    /// <summary>
    /// BackgroundWorker object used for asynchronous processing
    /// </summary>
    private BackgroundWorker backgroundWorker;
    public event ProgressChangedEventHandler ProgressChanged;
    public event RunWorkerCompletedEventHandler RunWorkerCompleted;

    #endregion

    public Ingester()
    {
      _status = Statuses.Unprocessed;
      IMJVersionAutomation oVersion = MC.Instance.GetVersion();
      Logger.Instance.AddLogMessage("Media Center Version: " + oVersion.ToString());
    }

    #region Helper / Utility

    /// <summary>
    /// Fill filelist based on source and mode
    /// </summary>
    private bool FillSourceList()
    {
      if (SourceType == SourceTypes.Playlist && sourceIMJPlaylist != null)
      {
        int i = sourceIMJPlaylist.GetFiles().GetNumberFiles();

        // check to see if item count is 0, return if so
        if (i <= 0)
        {
          return false;
        }

        // if mode is ChangeFileName, make sure playlists match
        if (Mode == MC.IngestFile.IngestModes.ChangeFilename)
        {
          // if playlist is null, return
          if (newIMJPlaylist == null) { return false; }

          int j = newIMJPlaylist.GetFiles().GetNumberFiles();

          if (j <= 0)
          {
            return false;
          }

          // Item k of the source playlist is paired with item k of the new playlist. For example,
          // 12 and 12 gives 12 pairs, while 12 and 11 throws.
          if (i != j)
          {
            throw new ArgumentException("ERROR: Playlist Count Mismatch."
              + "  Source Playlist Count: " + i + ", New Playlist Count: " + j
              + ".  Playlists must correspond exactly for proper operation."
              );
          }
        }

        // Cleared only after every check has passed, so a rejected playlist keeps the previous
        // list.
        Sources.Clear();

        // iterate over playlist, adding each file
        for (int k = 0; k < i; k++)
        {
          SourceItem si = new SourceItem();
          si.SourceFilename = sourceIMJPlaylist.GetFiles().GetFile(k).Filename;
          if (Mode == MC.IngestFile.IngestModes.ChangeFilename)
          {
            si.NewFilename = newIMJPlaylist.GetFiles().GetFile(k).Filename;
          }
          Sources.Add(si);
          Logger.Instance.AddLogMessage("Source Added: " + si.SourceFilename);
          if (Mode == MC.IngestFile.IngestModes.ChangeFilename)
          {
            Logger.Instance.AddLogMessage("  New Filename: " + si.NewFilename);
          }
        }
        return true;
      }
      return false;
    }
    #endregion

    #region Synchronous Processing

    /// <summary>
    /// Ingest the inputs
    /// </summary>
    /// <returns>success/failure</returns>
    public Statuses Ingest()
    {
      // Holding the shared lock also blocks while a background run is in DoWork.
      lock (_locker)
      {
        if (Status == Statuses.Unprocessed)
        {
          if (Sources == null || Sources.Count() == 0)
          {
            // An empty list is not an error: the state stays Unprocessed so the ingest can be
            // tried again.
            return Statuses.Unprocessed;
          }
          else
          {
            // do the backup first if selected
            if (BackupFirst)
            {
              // Runs before the status changes and before any item is touched.
              MC.BackupLibrary();
            }
            Status = Statuses.Processing;

            Statuses completed = Statuses.Completed;

            foreach (SourceItem si in Sources)
            {
              MC.IngestFile ingFile = new MC.IngestFile(Mode, IngestType, true);

              // Attached before Process so the item's Status follows this file while it runs.
              si.IngestFile = ingFile;
              ingFile.OldFile = si.SourceFile;

              // set new name, new extension, and cloneonlystats flags
              if (si.NewFilename != null)
              {
                ingFile.NewFilename = si.NewFilename;
              }
              ingFile.NewExtension = NewExtension;

              ingFile.CloneOnlyStats = CloneOnlyStats;
              ingFile.DeleteSourceFile = DeleteSource;
              ingFile.StackAddAsTop = AddAsStackTop;
              ingFile.StackCloneSource = StackClone;

              MC.IngestFile.Statuses status = ingFile.Process();

              if (status != MC.IngestFile.Statuses.Completed)
              {
                // One failed item marks the whole run Failed, but the remaining items are still
                // processed.
                completed = Statuses.Failed;
              }
            }
            Status = completed;
            return completed;
          }
        }
        // An instance that is already processing or finished does no work and just reports its
        // state.
        return Status;
      }
    }
    #endregion

    #region Asynchronous Process
    /// <summary>
    /// Ingest the inputs asynchronously for better performance in GUI with meager thread usage
    /// </summary>
    public void IngestAsync()
    {
      if (Status == Statuses.Unprocessed)
      {
        if (Sources == null || Sources.Count() == 0)
        {
          Status = Statuses.Unprocessed;
        }
        else
        {
          // Set before the worker starts, so a second call returns without starting another run.
          Status = Statuses.Processing;

          InitializeBackgroundWorker();

          backgroundWorker.RunWorkerAsync();
        }
      }
    }

    /// <summary>
    /// Initialize the BackgroundWorker object
    /// </summary>
    private void InitializeBackgroundWorker()
    {
      // A new worker is built for each run, so the handlers are attached once per worker.
      backgroundWorker = new BackgroundWorker();
      backgroundWorker.WorkerReportsProgress = true;
      // CancelAsync throws unless cancellation support is enabled.
      backgroundWorker.WorkerSupportsCancellation = true;
      backgroundWorker.DoWork +=
        new DoWorkEventHandler(backgroundWorker_DoWork);
      backgroundWorker.RunWorkerCompleted +=
        new RunWorkerCompletedEventHandler(
          backgroundWorker_RunWorkerCompleted);
      backgroundWorker.ProgressChanged +=
        new ProgressChangedEventHandler(
          backgroundWorker_ProgressChanged);
    }


    /// <summary>
    /// Only valid after IngestAsync, which creates the worker.
    /// </summary>
    public void CancelIngestAsync()
    {
      if (backgroundWorker.WorkerSupportsCancellation)
      {
        backgroundWorker.CancelAsync();
      }
    }

    /// <summary>
    /// This method is where all the main cpu-bound work of your long-running task should run. 
    /// 
    /// This is always run on a background thread. Never directly interact with the UI in this method. Instead, use the Backgroundworker's reporting mechanism to report progress.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      lock (_locker)
      {
        BackgroundWorker worker = sender as BackgroundWorker;

        // do the backup first if selected
        if (BackupFirst)
        {
          MC.BackupLibrary();
        }

        Statuses completed = Statuses.Completed;

        foreach (SourceItem si in Sources)
        {
          // Cancellation is checked only between items. An item already in Process runs to its
          // end.
          if (worker.CancellationPending)
          {
            e.Cancel = true;
            break;
          }
          // make the ingestfile, update it in the sourceitem
          MC.IngestFile ingFile = new MC.IngestFile(Mode, IngestType, true);

          si.IngestFile = ingFile;
          ingFile.OldFile = si.SourceFile;

          // set new name, new extension, and cloneonlystats flags
          if (si.NewFilename != null)
          {
            ingFile.NewFilename = si.NewFilename;
          }

          ingFile.NewExtension = NewExtension;

          ingFile.CloneOnlyStats = CloneOnlyStats;
          ingFile.DeleteSourceFile = DeleteSource;
          ingFile.StackAddAsTop = AddAsStackTop;
          ingFile.StackCloneSource = StackClone;

          MC.IngestFile.Statuses status = ingFile.Process();

          if (status != MC.IngestFile.Statuses.Completed)
          {
            // Set at once so readers on other threads see the failure before the run completes.
            Status = Statuses.Failed;
            completed = Statuses.Failed;
            
          }
          // Reports the count of items done, not a percentage. For example, the third of ten items
          // reports 3.
          worker.ReportProgress(Sources.IndexOf(si) + 1);
        }
        e.Result = completed;
      }
    }

    /// <summary>
    /// This event handler deals with the results of the background operation.
    /// If the operation was not cancelled, the results of the operation is stored in Status property and be retrieved after this method is called.
    /// If the operation throws an exception, that exception will be passed here, since it is rethrown in the BackgroundWorker thread
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Reading Result after a cancel or an exception throws, so it is read only on normal
      // completion.
      if (!e.Cancelled && e.Error == null)
      {
        Status = (Statuses)e.Result;
      }
      if (RunWorkerCompleted != null)
      {
        // Forwarded with this Ingester as the sender, not the worker.
        RunWorkerCompleted(this, e);
      }
    }

    private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (ProgressChanged != null)
      {
        ProgressChanged(this, e);
      }
    }
    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
    {
      // The event fires only on an actual change. The name comes from the calling property.
      if (!EqualityComparer<T>.Default.Equals(field, value))
      {
        field = value;
        // Copied to a local so an unsubscribe between the check and the call cannot null it.
        var handler = PropertyChanged;
        if (handler != null)
        {
          handler(this, new PropertyChangedEventArgs(name));
        }
      }
    }
    #endregion
  }
}
