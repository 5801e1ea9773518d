/*
 * Drives one video through the VideoReDo engine and, optionally, the ingester, tracking progress
 * through a Status state machine. Construction starts an asynchronous engine load that moves
 * Status from Initializing to Ready. RunProcessor checks inputs, picks the output file and starts
 * a BackgroundWorker whose DoWork chooses an ad scan, a QSF pre-pass or a profile save, then polls
 * the engine. The completion handler routes to one of three finish methods; a finished QSF pass
 * restarts RunProcessor for the real save. Finishes that succeed either hand the output to the
 * ingester, whose completion sets the final status, or end as Completed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using prirenix.Utilities;
using System.Runtime.CompilerServices;
using MCnet;
using VRDnet;

namespace MCVideoRedoer
{
    /// <summary>
    /// Raises PropertyChanged for each changed property and ValidationError or
    /// ValidationErrorCleared whenever the source, extension or profile is read or set, so
    /// listeners see validation results even on reads.
    /// </summary>
    [BrowsableAttribute(false)]
    public class VideoRedoer : INotifyPropertyChanged, INotifyValidationError
    {
        #region Nested Types

        /// <summary>
        /// Failed is -1, so the normal flow Initializing, Ready, Processing, Ingesting, Completed
        /// runs 0 through 4; any finish step can jump straight to Failed.
        /// </summary>
        public enum Statuses { Failed = -1, Initializing, Ready, Processing, Ingesting, Completed }
        
        #endregion

        #region Fields

        // Private Fields
        Statuses _status = Statuses.Initializing;
        /// <summary>
        /// Holds the profile chosen through the SelectedProfile setter, which can replace an
        /// invalid value with profile 1.
        /// </summary>
        VRD.Profile _selectedProfile;
        bool _qsfPassCompleted = false;
        string _qsfFilename;
        /// <summary>
        /// Backing flag for AdScanMode; both the AdScanMode getter and the SourceFilename setter
        /// force it off when the source is a .VPrj project.
        /// </summary>
        bool _adScanMode = false;
        /// <summary>
        /// Static, so the last reported percent and the loop count are shared by every VideoRedoer
        /// instance and by both passes of a QSF run.
        /// </summary>
        static int VrdProgressCounter;
        static int VrdProgressLoops;

        /// <summary>
        /// Null whenever the SourceFilename setter was given a path that does not exist on disk.
        /// </summary>
        string _sourceFilename;
        /// <summary>
        /// Stored lower-case and without a guaranteed leading dot, or null when the setter rejected
        /// the value.
        /// </summary>
        string _newExtension;
        
        /// <summary>
        /// Created once in Init and reused, so its PropertyChanged subscription lasts for the life
        /// of this object.
        /// </summary>
        Ingester _ingester;

        FileInfo _outputFile;

        #endregion

        #region Events

        /// <summary>
        /// Raised on the thread that receives the worker's progress reports, and only for
        /// percentages that CheckVRDLooping accepts.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        public event ValidationErrorEventHandler ValidationError;
        public event ValidationErrorClearedEventHandler ValidationErrorCleared;

        #endregion

        #region Constructors

        /// <summary>
        /// Init runs synchronously here but only starts the engine load, so the constructor returns
        /// while Status is still Initializing.
        /// </summary>
        public VideoRedoer()
            : base()
        {
            //Intialize (synchronous tasks first)
            this.Init();
        }

        #endregion

        #region Properties
        

        /// <summary>
        /// Assigned only inside this class; the private setter raises PropertyChanged only when the
        /// value actually changes.
        /// </summary>
        [BrowsableAttribute(false)]
        public virtual Statuses Status
        {
            get { return this._status; }
            private set { SetProperty<Statuses>(ref this._status, value); }
        }
        /// <summary>
        /// Keeps the most recent worker so CancelProcessor can reach it; each RunProcessor call
        /// replaces it.
        /// </summary>
        [BrowsableAttribute(false), XmlIgnore]
        private BackgroundWorker VrdWorker { get; set; }
        public virtual string SourceFilename
        {
            [DebuggerStepThrough()]
            get
            {
                // Reading the property re-validates the stored path, so a file deleted after it
                // was set is reported on the next read.
                string validationString = ValidateSourceFilename(this._sourceFilename);
                if(string.IsNullOrEmpty(validationString)) {
                    OnValidationErrorCleared();
                } else {
                    OnValidationError(validationString);
                }
                return _sourceFilename;
            }
            [DebuggerStepThrough()]
            private set
            {
                string validationString = ValidateSourceFilename(this._sourceFilename);
                if (string.IsNullOrEmpty(validationString))
                {
                    OnValidationErrorCleared();
                }
                else
                {
                    OnValidationError(validationString);
                }
                // Any path that is not an existing file is stored as null rather than kept, so
                // later steps see an empty source.
                if (System.IO.File.Exists(value))
                {
                    // A project file (of any case) as the new source cannot be ad scanned.
                    if (string.Equals(Path.GetExtension(value), ".VPrj", StringComparison.OrdinalIgnoreCase) && _adScanMode)
                    {
                        // The name is passed explicitly because the caller name here would be
                        // SourceFilename, not AdScanMode.
                        this.SetProperty<bool>(ref this._adScanMode, false, "AdScanMode");
                    }
                    this.SetProperty<string>(ref this._sourceFilename, value);
                }
                else
                {
                    this.SetProperty<string>(ref this._sourceFilename, null);
                }
            }
        }
        [BrowsableAttribute(false), XmlIgnore]
        public virtual string AvailableNewFilename
        {
            [DebuggerStepThrough()]
            get
            {
                // Reading SourceFilename here also raises its validation event.
                if (string.IsNullOrEmpty(this.SourceFilename))
                {
                    return null;
                }
                // Makes sure the extension has a leading dot before Path.ChangeExtension, on a copy,
                // so the stored extension stays as it is.
                string extension = this.NewExtension;
                // Example: an extension of "mp4" becomes ".mp4", and a source of "C:\rec\show.ts"
                // becomes "C:\rec\show.mp4" before the available-name check; in ad scan mode the
                // extension is "VPrj", which gives "show.VPrj".
                if (StringUtilities.Left(extension,1) != ".") extension = "." + extension;
                string newFilename = Path.ChangeExtension(this.SourceFilename, extension);
                return StringUtilities.NextAvailableFilename(newFilename);
            }
        }
        [BrowsableAttribute(false)]
        public VRD.Profile SelectedProfile
        {
            get { return _selectedProfile; }
            private set
            {
                // A usable profile must carry an extension, because that extension decides the
                // output file name.
                if((value != null)&&(value.Extension != null))
                {
                    this.NewExtension = value.Extension;
                    this.SetProperty<VRD.Profile>(ref this._selectedProfile, value);
                    // Only a valid profile clears the command-line profile flag; the fallback path
                    // below leaves it as it was.
                    Program.Options.CliSetProfile = false;
                    return;
                }
                string invalidProfileMessage = "Invalid Profile provided. Switching to Profile 1 instead.";
                OnValidationError(invalidProfileMessage);
                // Falls back to profile 1 and stops with an exception if even that one is missing,
                // since nothing can be saved without a profile.
                VRD.Profile defaultProfile = VRDnet.VRD.FindProfile(1);
                if (defaultProfile == null) throw new InvalidOperationException("Fatal Error: VideoReDo has no valid profile at index 1.");
                this.NewExtension = defaultProfile.Extension;
                this.SetProperty<VRD.Profile>(ref this._selectedProfile, defaultProfile);
            }
        }
        /// <summary>
        /// Set to true by FinishVRDQsfMode; from then on DoWork saves from the QSF file and
        /// FinishVRDProcessor stops routing to the QSF finish.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool QsfPassComplete { get; private set; }
        [BrowsableAttribute(false)]
        public string QsfFilename
        {
            get
            {
                // Built once and cached, so the first pass writes the temporary .ts file and the
                // second pass reads back the same path.
                if (string.IsNullOrEmpty(_qsfFilename))
                {
                    // Adds a backslash only when the temp folder name lacks one, so the path never
                    // gets a doubled separator.
                    if (Program.Options.TempFolderName.EndsWith("\\"))
                    {
                        this._qsfFilename = Program.Options.TempFolderName
                            + Path.GetRandomFileName() + ".ts";
                    }
                    else
                    {
                        this._qsfFilename = Program.Options.TempFolderName
                            + "\\" + Path.GetRandomFileName() + ".ts";
                    }
                }
                return this._qsfFilename;
            }
        }
        [BrowsableAttribute(false)]
        public bool AdScanMode
        {
            get
            {
                // A project file source cannot be ad scanned, so reading the flag turns it off,
                // with a change notification, in that case.
                if(!string.IsNullOrEmpty(this.SourceFilename)
                    && string.Equals(Path.GetExtension(this.SourceFilename), ".VPrj", StringComparison.OrdinalIgnoreCase)
                    && _adScanMode)
                {
                    this.SetProperty<bool>(ref this._adScanMode, false);
                }
                return this._adScanMode;
            }
            set
            {
                this.SetProperty<bool>(ref this._adScanMode, value);
            }
        }
        public virtual string NewExtension
        {
            [DebuggerStepThrough()]
            get
            {
                // In ad scan mode the output is always a project file, so the stored extension and
                // its validation are bypassed.
                if (this.AdScanMode) return "VPrj";
                string validationString = ValidateNewExtension(this._newExtension);
                if (string.IsNullOrEmpty(validationString))
                {
                    OnValidationErrorCleared();
                }
                else
                {
                    OnValidationError(validationString);
                }
                return _newExtension;
            }
            [DebuggerStepThrough()]
            private set
            {
                // Empty values, values with spaces and values the utility rejects are all stored
                // as null, which the validation below reports.
                if (string.IsNullOrEmpty(value) || (value.Contains(" ")) || (!StringUtilities.IsValidFileExtension(value, false)))
                {
                    this.SetProperty<string>(ref this._newExtension, null);
                }
                else
                {
                    // Lower-casing means "MP4" becomes "mp4", and "Elementary" becomes
                    // "elementary" so ValidateNewExtension still catches it.
                    this.SetProperty<string>(ref this._newExtension, value.ToLower());
                }
                string validationString = ValidateNewExtension(this._newExtension);
                if (string.IsNullOrEmpty(validationString))
                {
                    OnValidationErrorCleared();
                }
                else
                {
                    OnValidationError(validationString);
                }
            }
        }
        [BrowsableAttribute(false)]
        public virtual Ingester Ingester
        {
            get { return this._ingester; }
            private set { SetProperty<Ingester>(ref this._ingester, value); }
        }
        /// <summary>
        /// A null assignment is ignored, so a file chosen earlier stays in place.
        /// </summary>
        public virtual FileInfo OutputFile
        {
            get { return this._outputFile; }
            private set
            {
                if (value != null) this.SetProperty<FileInfo>(ref this._outputFile, value);
            }
        }

        /// <summary>
        /// An empty return means valid; callers test with IsNullOrEmpty to pick the cleared or
        /// error event.
        /// </summary>
        protected virtual string ValidateSourceFilename(string sourceFilename)
        {
            if (string.IsNullOrEmpty(sourceFilename))
            {
                return "No --source file provided to process.  AutoRun is disabled.";
            }
            if (!File.Exists(sourceFilename))
            {
                return "The --source file does not exist on disk.  AutoRun is disabled.";
            }
            return string.Empty;
        }
        /// <summary>
        /// Elementary profiles are rejected because CheckProcessReady refuses them as well.
        /// </summary>
        protected virtual string ValidateNewExtension(string newExtension)
        {
            if (string.IsNullOrEmpty(newExtension))
            {
                return "Invalid --profile provided to process.  AutoRun is disabled.";
            }
            if (newExtension == "elementary")
            {
                return "Invalid --profile provided to process (elementary profiles cannot be used).  AutoRun is disabled.";
            }
            return string.Empty;
        }

        #endregion

        #region Methods
        #region Xml Serialization Helpers

        #endregion

        #region Initialize
        
        private void Init()
        {
            // The ingester is created before the load starts so its property hook is in place
            // early.
            this.Ingester = this.SetupIngester();
            // Status already starts at Initializing, so this assignment raises no PropertyChanged.
            this.Status = Statuses.Initializing;
            this.LoadProcessor();
        }

        private Ingester SetupIngester()
        {
            Ingester ingest = new Ingester();
            ingest.PropertyChanged += ingester_PropertyChanged;
            return ingest;
        }
        private void LoadProcessor()
        {
            Logger.Instance.AddLogMessage("Loading VideoReDo in a Background Thread...");
            // The loader reports back through AsyncLoadCompleted, which is the only place shown
            // that sets Status to Ready.
            VRDnet.VRD.AsyncLoader vrdLoader = new VRDnet.VRD.AsyncLoader();
            vrdLoader.AsyncLoadCompleted += vrdLoader_AsyncLoadCompleted;
            vrdLoader.LoadAsync();
        }
        private void vrdLoader_AsyncLoadCompleted(object sender, EventArgs e)
        {
            Logger.Instance.AddLogMessage("VideoReDo Loaded.");
            Logger.Instance.AddLogMessage("VRD Version: " + VRDnet.VRD.VersionString);
            this.Status = Statuses.Ready;
        }
        /// <summary>
        /// Each getter used here raises its validation event; on success it also fixes OutputFile
        /// to the next free name for the current extension.
        /// </summary>
        private bool CheckProcessReady()
        {
            // The non-short-circuit & evaluates all three operands even after one fails.
            if (!string.IsNullOrEmpty(SourceFilename)
                & System.IO.File.Exists(SourceFilename)
                & !string.IsNullOrEmpty(NewExtension))
            {
                if (NewExtension == "elementary") return false;
                this.OutputFile = new FileInfo(this.AvailableNewFilename);
                return true;
            }
            return false;
        }
        #endregion
        #region RunProcessor
        private void RunProcessor()
        {
            // When the checks fail, nothing happens: Status stays as it was and no worker starts.
            if (CheckProcessReady())
            {
                this.Status = Statuses.Processing;
                //Before we run, if this is an auto-Profile change, do some prep work here:
                if (VRDnet.VRD.AutoProfileEnabled & this.SelectedProfile.AutoProfile)
                {
                    VRDnet.VRD.AutoProfileH264Type = Program.Options.AutoProfileH264Type;
                    VRD.Profile p = VRDnet.VRD.FindAutoProfile(this.SourceFilename);
                    if (p != null)
                    {
                        NewExtension = p.Extension;
                        OutputFile = new FileInfo(AvailableNewFilename);
                    }
                    else
                    {
                        // A missing auto profile ends the run with an exception after Status has
                        // already become Processing.
                        throw new InvalidOperationException("Unable to load Auto Profile for this source file: " + this.SourceFilename);
                    }
                }
                Logger.Instance.AddLogMessage("Processing file with VideoReDo:");
                Logger.Instance.AddLogMessage("  Source File: " + this.SourceFilename);
                Logger.Instance.AddLogMessage("  Destination File: " + this.OutputFile.FullName);
                Logger.Instance.AddLogMessage("  VRD Profile: " + this.SelectedProfile.Name);
                Logger.Instance.AddLogMessage("  QSF Pass Enabled: " + Program.Options.QsfFirstMode);
                Logger.Instance.AddLogMessage("  AdScan Mode Enabled: " + this.AdScanMode);
                // Cancellation and progress are enabled because ReportVRDProgress polls
                // CancellationPending and reports percentages.
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                worker.DoWork += processorWorker_DoWork;
                worker.ProgressChanged += processorWorker_ProgressChanged;
                worker.RunWorkerCompleted += processorWorker_RunWorkerCompleted;
                // Stored before starting, so CancelProcessor can reach the worker as soon as it
                // runs.
                VrdWorker = worker;
                worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the worker thread after DoWork has started the engine job, polling every two
        /// seconds until neither output nor scan is in progress.
        /// </summary>
        private void ReportVRDProgress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            while (VRDnet.VRD.Instance.IsOutputInProgress() || VRDnet.VRD.Instance.IsScanInProgress())
            {
                if (worker.CancellationPending)
                {
                    Logger.Instance.AddLogMessage("Cancel request received.  Waiting for VideoReDo to abort...");
                    // After asking for an abort it waits up to 30 one-second checks, then one more
                    // second, before cleaning up.
                    VRDnet.VRD.Instance.AbortOutput();
                    int maxAbortLoops = 0;
                    while (VRDnet.VRD.Instance.IsOutputInProgress())
                    {
                        System.Threading.Thread.Sleep(1000);
                        maxAbortLoops++;
                        if (maxAbortLoops >= 30)
                        {
                            break; //provide a 30 second grace period for VRD to abort gracefully
                        }
                    }
                    System.Threading.Thread.Sleep(1000);

                    // DoWork puts the job's file into e.Result before calling this method, so a
                    // cancelled run can delete its partial output, but only once the engine has
                    // stopped writing.
                    FileInfo doomedFile = e.Result as FileInfo;
                    if (!VRDnet.VRD.Instance.IsOutputInProgress() && doomedFile != null)
                    {
                        doomedFile.Delete();
                    }
                    e.Cancel = true;
                    Logger.Instance.AddLogMessage("Processing Cancelled.");
                    return; //Close out the entire worker.
                }
                System.Threading.Thread.Sleep(2000);
                if (VRDnet.VRD.Instance.IsOutputInProgress())
                {
                    double progress = VRDnet.VRD.Instance.OutputPercentComplete;
                    worker.ReportProgress(Convert.ToInt32(progress));
                }
                else if (this.AdScanMode && VRDnet.VRD.Instance.IsScanInProgress())
                {
                    // Example: a duration of 600 gives 6000, and a cursor at 300000 ms gives
                    // 300000 / 6000 = 50 percent; results of 100 or more are reported as 100.
                    int duration = Convert.ToInt32(VRDnet.VRD.Instance.GetProgramDuration()) * 10;
                    int progress = VRDnet.VRD.Instance.GetCursorTimeMsec() / duration;
                    if (progress < 100)
                    {
                        worker.ReportProgress(progress);
                    }
                    else
                    {
                        worker.ReportProgress(100);
                    }
                }
            }
        }
        /// <summary>
        /// Progress below the last reported value counts as a loop; the first drop is tolerated and
        /// recorded, and the second returns true. Example: 40 then 10 logs loop 1 and continues;
        /// any later drop below the stored value returns true.
        /// </summary>
        private bool CheckVRDLooping(int currentProgress)
        {
            if (currentProgress < VrdProgressCounter)
            {
                Logger.Instance.AddLogMessage("WARNING: VideoReDo Output Progress seems to be looping.  This may indicate a problem with the source file.");
                Logger.Instance.AddLogMessage("  Current Loop Counter: " + (VrdProgressLoops + 1) + " (Max 2)");
                if (VrdProgressLoops > 0) return true;
                VrdProgressLoops++;
                VrdProgressCounter = currentProgress;
                return false;
            }
            VrdProgressCounter = currentProgress;
            return false;
        }
        /// <summary>
        /// Called from the worker's completion handler, which has already set finishedFile to null
        /// for a cancelled or failed worker.
        /// </summary>
        private bool FinishVRDProcessor(FileInfo finishedFile, bool cancelled)
        {
            // An ad scan makes no QSF pass (DoWork tests ad scan mode first), so with both modes on
            // the completion runs the ad scan finish.
            if (Program.Options.QsfFirstMode && !this.QsfPassComplete && !this.AdScanMode)
            {
                return FinishVRDQsfMode(finishedFile, cancelled);
            }
            else if (this.AdScanMode)
            {
                return FinishVRDAdScanMode(finishedFile, cancelled);
            }
            else
            {
                return FinishVRDNormalMode(finishedFile, cancelled);
            }
        }
        private bool FinishVRDNormalMode(FileInfo finishedFile, bool cancelled)
        {
            // Waits, then closes and quits the engine before checking the output, then refreshes
            // the FileInfo because it caches its Exists value.
            System.Threading.Thread.Sleep(2000);
            VRDnet.VRD.Instance.Close();
            VRDnet.VRD.QuitVRD();
            OutputFile.Refresh();
            // The non-short-circuit | evaluates both parts; a missing file or a cancellation both
            // fail.
            if ((!this.OutputFile.Exists) | cancelled)
            {
                Logger.Instance.AddLogMessage("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName);
                this.Status = Statuses.Failed;
                // After a completed QSF pass, a failed second pass also removes the temp folder
                // holding the QSF file.
                if (Program.Options.QsfFirstMode & this.QsfPassComplete)
                {
                    Program.Options.DeleteTempFolder();
                }
                return false;
            }
            if (Program.Options.RunIngester)
            {
                // Returns true while Status becomes Ingesting; the final Completed or Failed comes
                // later from Ingester_RunWorkerCompleted.
                this.RunIngester(finishedFile);
                return true;
            }
            else //didn't want to ingest
            {
                Logger.Instance.AddLogMessage("Ingesting disabled.  Processing Complete.");
                this.Status = Statuses.Completed;
                return true;
            }
        }
        private bool FinishVRDQsfMode(FileInfo finishedFile, bool cancelled)
        {
            System.Threading.Thread.Sleep(2000);
            VRDnet.VRD.Instance.Close();
            // Opens the QSF output in the engine and refreshes it before checking that it exists.
            if (finishedFile != null) VRDnet.VRD.OpenFileIfNotOpen(finishedFile, false);
            if (finishedFile != null) finishedFile.Refresh();
            if ((finishedFile == null) || (!finishedFile.Exists) || cancelled)
            {
                // The message shows the final output path, not the QSF path.
                Logger.Instance.AddLogMessage("VideoReDo QSF Processing Failed.  QSF File does not exist or was cancelled: " + this.OutputFile.FullName);
                this.Status = Statuses.Failed;
                return false;
            }
            // Must be set before RunProcessor so DoWork takes the second-pass branch that saves
            // from QsfFilename.
            this.QsfPassComplete = true;
            Logger.Instance.AddLogMessage("QSF Pass Completed.  Restarting Processor for second pass.");
            //Restart Processor Here
            VrdProgressCounter = 0;
            this.RunProcessor();
            return true;
        }
        private bool FinishVRDAdScanMode(FileInfo finishedFile, bool cancelled)
        {
            if ((finishedFile == null)
                || (cancelled))
            {
                Logger.Instance.AddLogMessage("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName);
                this.Status = Statuses.Failed;
                return false;
            }
            // OutputFile already ends in .VPrj here, because NewExtension returns VPrj in ad scan
            // mode when CheckProcessReady names it.
            FileInfo projectFile = VRDnet.VRD.SaveProjectFile(finishedFile, this.OutputFile.FullName);
            projectFile.Refresh();
            if (projectFile.Exists)
            {
                VRDnet.VRD.Instance.Close();

                if (Program.Options.RunIngester)
                {
                    this.RunIngester(projectFile);
                    return true;
                }
                else //didn't want to ingest
                {
                    Logger.Instance.AddLogMessage("Ingesting disabled.  Processing Complete.");
                    this.Status = Statuses.Completed;
                    return true;
                }
            }
            Logger.Instance.AddLogMessage("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName);
            this.Status = Statuses.Failed;
            return false;
        }
        /// <summary>
        /// Only requests cancellation; the running ReportVRDProgress loop notices it on its next
        /// poll and does the abort and cleanup.
        /// </summary>
        private void CancelProcessor()
        {
            if (VrdWorker != null && VrdWorker.IsBusy)
            {
                VrdWorker.CancelAsync();
            }
        }
        
        #endregion
        #region RunIngester
        private void RunIngester(FileInfo newFile)
        {
            Logger.Instance.AddLogMessage("Ingesting file into MC.");
            this.Status = Statuses.Ingesting;
            // Replaces OutputFile when the finished file is a different FileInfo reference, so the
            // ingester gets the file that was actually produced.
            if (OutputFile != newFile) this.OutputFile = newFile;
            this.Ingester.SourceString = this.SourceFilename;
            this.Ingester.NewString = this.OutputFile.FullName;
            // A project file source turns on OverrideTypeMatching before ingesting.
            if (Path.GetExtension(this.Ingester.SourceString).ToLower() == ".vprj")
            {
                this.Ingester.OverrideTypeMatching = true;
            }
            Logger.Instance.AddLogMessage("Ingester Ready to Process:");
            Logger.Instance.AddLogMessage("  Ingester Mode: " + Ingester.Mode.ToString());
            Logger.Instance.AddLogMessage("  Ingester Type: " + Ingester.IngestType.ToString());
            Logger.Instance.AddLogMessage("  Source: " + this.Ingester.SourceString);
            if (!string.IsNullOrEmpty(this.Ingester.NewString)) Logger.Instance.AddLogMessage("  New: " + this.Ingester.NewString);
            Logger.Instance.AddLogMessage("Launching Ingester...");
            // Subscribes to completion on each call before IngestAsync, so
            // Ingester_RunWorkerCompleted sets the final status.
            this.InitializeIngesterEvents();
            this.Ingester.IngestAsync();
        }

        private void InitializeIngesterEvents()
        {
            this.Ingester.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Ingester_RunWorkerCompleted);
        }
        private void Ingester_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any ingester status other than Succeeded ends the run as Failed.
            if (this.Ingester.Status == Ingester.Statuses.Succeeded)
            {
                this.Status = Statuses.Completed;
            }
            else
            {
                this.Status = Statuses.Failed;
            }
            Logger.Instance.AddLogMessage("Ingest Completed: " + this.Status.ToString());
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Branch order matters: ad scan is tested first, so it wins over QSF mode and no QSF pass
        /// runs in ad scan mode.
        /// </summary>
        private void processorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (this.AdScanMode)
            {
                // Each branch stores the engine call's returned file in e.Result, which
                // ReportVRDProgress and the completion handler read later.
                e.Result = VRDnet.VRD.RunAdScan(this.SourceFilename, Program.Options.AdScanAutoCut, false);
            }
            else if (Program.Options.QsfFirstMode & !this.QsfPassComplete)
            {
                e.Result = VRDnet.VRD.SaveQSFFile(this.SourceFilename, this.QsfFilename);
            }
            else if (!Program.Options.QsfFirstMode)
            {
                e.Result = VRDnet.VRD.SaveWithVRD(this.SourceFilename,
                    this.OutputFile.FullName, this.SelectedProfile);
            }
            else if (Program.Options.QsfFirstMode & this.QsfPassComplete)
            {
                // The second pass saves from the temporary QSF file, not from the original source.
                e.Result = VRDnet.VRD.SaveWithVRD(this.QsfFilename, this.OutputFile.FullName, this.SelectedProfile);
            }
            else
            {
                throw new InvalidOperationException("Cannot run Normal VideoReDo processing when in QSF Mode until the QSF pass has completed!");
            }
            // Blocks this worker until the engine job ends or is cancelled, so completion fires
            // only after the output has finished.
            ReportVRDProgress(worker, e);
            
        }
        private void processorWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Any string passed as the user state is logged; progress reports in this class pass
            // none.
            if (e.UserState != null)
            {
                string message = e.UserState as string;
                Logger.Instance.AddLogMessage(message);
            }
            // On a detected loop the worker is cancelled and Status set to Failed, and this report
            // is not forwarded to listeners.
            if (CheckVRDLooping(e.ProgressPercentage))
            {
                Logger.Instance.AddLogMessage("ERROR:  Problem detected with VideoReDo Processing (exceeded maximum progress loops).  Cancelling...");
                BackgroundWorker thisWorker = sender as BackgroundWorker;
                thisWorker.CancelAsync();
                this.Status = Statuses.Failed;
                return;
            }
            OnProgressChanged(e);
        }
        private void processorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FileInfo finishedFile = null;
            // A cancelled or failed worker is not allowed to read Result, so it is only read when
            // neither; a failed one finishes as a cancelled one does, as a failure.
            if (!e.Cancelled && e.Error == null && e.Result != null)
            {
                finishedFile = e.Result as FileInfo;
            }
            // A failed worker is passed on as cancelled, so every finish method treats it as a
            // failure.
            if (this.FinishVRDProcessor(finishedFile, e.Cancelled || e.Error != null))
            {
                Logger.Instance.AddLogMessage("VideoReDo Processing Completed.");
            }
            else
            {
                Logger.Instance.AddLogMessage("VideoReDo Processing was not successful.");
            }
            // Disposed after the finish step, which in QSF mode may already have started the next
            // pass's worker.
            BackgroundWorker thisWorker = sender as BackgroundWorker;
            if (thisWorker != null)
            {
                thisWorker.Dispose();
            }
        }

        void ingester_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These five ingester settings mark the program configuration as changed; any other
            // property is ignored.
            switch (e.PropertyName)
            {
                case "IngestType":
                    Program.Options.ConfigChanged = true;
                    break;
                case "StackClone":
                    Program.Options.ConfigChanged = true;
                    break;
                case "CloneOnlyStats":
                    Program.Options.ConfigChanged = true;
                    break;
                case "AddAsStackTop":
                    Program.Options.ConfigChanged = true;
                    break;
                case "DeleteSource":
                    Program.Options.ConfigChanged = true;
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Notification Helpers
        protected void OnProgressChanged(ProgressChangedEventArgs eventArgs)
        {
            // Copies the delegate first so a handler removed on another thread between the null
            // check and the call does not cause a null call.
            ProgressChangedEventHandler handler = this.ProgressChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes under the type's default
        /// equality; the name defaults to the calling property.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }
        /// <summary>
        /// The name defaults to the calling member, so errors raised from a property accessor carry
        /// that property's name.
        /// </summary>
        protected virtual void OnValidationError(string errorMessage, [CallerMemberName] string name = "")
        {
            ValidationErrorEventHandler handler = this.ValidationError;
            if (handler != null)
            {
                handler(this, new ValidationErrorEventArgs(name, errorMessage));
            }
        }
        /// <summary>
        /// Clearing is signalled through the ValidationErrorCleared event with an empty message.
        /// </summary>
        protected virtual void OnValidationErrorCleared([CallerMemberName] string name = "")
        {
            // Raised on every valid read or write, not only when an earlier error existed.
            ValidationErrorClearedEventHandler handler = this.ValidationErrorCleared;
            if (handler != null)
            {
                handler(this, new ValidationErrorEventArgs(name, string.Empty));
            }
        }
        #endregion
#endregion
    }
}
