/*
 * Runs one VideoReDo job on a background worker in one of three modes: an ad scan saved as a
 * project, a direct save with the selected profile, or a two-pass QSF mode that first writes a
 * quick stream fix copy to the temp folder and then saves that copy with the profile. DoWork
 * starts the VRD call and polls it until it stops. ProgressChanged forwards progress unless
 * progress keeps falling back. RunWorkerCompleted hands the worker's FileInfo result to a finish
 * method for the current mode, which sets Output.Completed and raises completion. In QSF mode a
 * successful first finish sets QsfPassComplete and calls RunProcessor again, so the second DoWork
 * takes the second-pass branch and reads the same cached QSF path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using prirenix.Common.Logging;
using MCnet.IngestingProcessors;
using VRDnet;

namespace MCVideoRedoer
{
    /// <summary>
    /// Holds the chosen profile, the QSF pass state and path, and the ad scan flag across both runs
    /// of a QSF job, and reports through the base class's progress and completion hooks.
    /// </summary>
    class VideoReDoProcessor : IngestingProcessorProcessor
    {
        VRD.Profile _selectedProfile;
        bool _qsfPassComplete;
        string _qsfFilename;
        bool _adScanMode;

        #region Configuration Properties
        public List<VRD.Profile> Profiles
        {
            get { return VRD.Profiles; }
        }

        public VRD.Profile SelectedProfile
        {
            get { return _selectedProfile; }
            private set
            {
                // A profile with an extension other than elementary is accepted; an elementary one
                // is kept with a validation error, and any other falls back to profile 1.
                if (value != null && value.Extension != null && string.Compare(value.Extension, "elementary", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    SetProperty(ref _selectedProfile, value, "SelectedProfile");
                    OnValidationErrorCleared("SelectedProfile");
                }
                else if (value != null && string.Compare(value.Extension, "elementary", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The elementary profile is still stored, so CreateOutput later sees its
                    // extension and returns null instead of an output.
                    OnValidationError("Invalid --profile provided to process (elementary profiles cannot be used).", "SelectedProfile");
                    SetProperty(ref _selectedProfile, value, "SelectedProfile");
                }
                else
                {
                    OnValidationError("Invalid Profile provided. Switching to Profile 1 instead.", "SelectedProfile");
                    VRD.Profile newProfile = VRD.FindProfile(1);
                    if (newProfile == null)
                        throw new InvalidOperationException("Fatal Error: VideoReDo has no valid profile at index 1.");
                    SetProperty(ref _selectedProfile, newProfile, "SelectedProfile");
                }
            }
        }

        public bool QsfPassComplete
        {
            get { return _qsfPassComplete; }
            private set { SetProperty(ref _qsfPassComplete, value, "QsfPassComplete"); }
        }

        /// <summary>
        /// Built once and cached, so the first pass writes the QSF copy and the second pass reads
        /// it from the same path. A temp folder of C:\tmp and C:\tmp\ give the same form: the
        /// folder, one backslash, a random file name, then .ts.
        /// </summary>
        private string QsfFilename
        {
            get
            {
                if (String.IsNullOrEmpty(_qsfFilename))
                {
                    if (Program.Options.TempFolderName.EndsWith(@"\"))
                        _qsfFilename = Program.Options.TempFolderName + Path.GetRandomFileName() + ".ts";
                    else
                        _qsfFilename = Program.Options.TempFolderName + @"\" + Path.GetRandomFileName() + ".ts";
                }
                return _qsfFilename;
            }
        }

        public bool AdScanMode
        {
            // This getter writes state as well as reading it, so reading it once with a .VPrj
            // source clears the flag for good.
            get
            {
                // A .VPrj source (of any case) is already a project, so ad scan mode is forced off
                // for it.
                if (Source.SourceFile != null && string.Equals(Path.GetExtension(Source.SourceFile.FullName), ".VPrj", StringComparison.OrdinalIgnoreCase) && _adScanMode)
                    SetProperty(ref _adScanMode, false, "AdScanMode");
                return _adScanMode;
            }
            set { SetProperty(ref _adScanMode, value, "AdScanMode"); }
        }
        #endregion

        /// <summary>
        /// Auto profile is switched on before the version check, and any major version below 4
        /// stops construction with an exception.
        /// </summary>
        public VideoReDoProcessor()
        {
            VRD.AutoProfileEnabled = true;
            if (VRD.MajorVersion < 4)
                throw new InvalidOperationException("VideoReDo TVSuite version 4 required.  Version detected was: " + VRD.VersionString);
        }

        /// <summary>
        /// Missing source, destination or profile is written as an ERROR line rather than thrown,
        /// so the report can always be built.
        /// </summary>
        public override string ReportProcessorSettings()
        {
            StringBuilder returnString = new StringBuilder();

            returnString.AppendLine("Processing file with VideoReDo:");

            if (Source != null && Source.SourceFile != null)
                returnString.AppendLine("  Source File: " + Source.SourceFile.FullName);
            else
                returnString.AppendLine("  ERROR: Source file not set!");

            if (Output != null && Output.OutputFile != null)
                returnString.AppendLine("  Destination File: " + Output.OutputFile.FullName);
            else
                returnString.AppendLine("  ERROR: Destination File not set!");

            if (SelectedProfile != null)
                returnString.AppendLine("  VRD Profile: " + SelectedProfile.Name);
            else
                returnString.AppendLine("  ERROR: Destination Profile not set!");

            returnString.AppendLine("  QSF Pass Enabled: " + Program.Options.QsfFirstMode);
            returnString.AppendLine("  AdScan Mode Enabled: " + AdScanMode);

            return returnString.ToString();
        }
        
        /// <summary>
        /// Returning null rejects the source when there is no profile, its extension is empty or
        /// elementary, or the factory gives no output file; the profile's extension decides the
        /// output file's type.
        /// </summary>
        protected override IIngestingProcessorOutput CreateOutput(FileInfo sourceFile)
        {
            if (SelectedProfile == null || String.IsNullOrEmpty(SelectedProfile.Extension) || String.Compare(SelectedProfile.Extension, "elementary", StringComparison.OrdinalIgnoreCase) == 0)
                return null;
            
            IngestingProcessorOutput output = IngestingProcessorOutput.Factory(sourceFile, SelectedProfile.Extension);
            if (output.OutputFile == null)
                return null;
            else
                return output;
        }

        protected override void processorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // The branches are tested in order: ad scan wins over QSF mode. A QSF first pass
            // writes from the source to the temp .ts file, and the second pass saves from that
            // file rather than the source. The result is read later as a FileInfo by the cancel
            // path and by RunWorkerCompleted.
            if (AdScanMode)
                e.Result = VRD.RunAdScan(Source.SourceFile.FullName, Program.Options.AdScanAutoCut, false);
            else if (Program.Options.QsfFirstMode && QsfPassComplete == false)
                e.Result = VRD.SaveQSFFile(Source.SourceFile.FullName, QsfFilename);
            else if (!Program.Options.QsfFirstMode)
                e.Result = VRD.SaveWithVRD(Source.SourceFile.FullName, Output.OutputFile.FullName, SelectedProfile);
            else if (Program.Options.QsfFirstMode && QsfPassComplete == true)
                e.Result = VRD.SaveWithVRD(QsfFilename, Output.OutputFile.FullName, SelectedProfile);
            else
                throw new InvalidOperationException("Cannot run Normal VideoReDo processing when in QSF Mode until the QSF pass has completed!");

            // The VRD calls return while work is still running, so this call blocks the worker
            // thread until output and scan both stop.
            ReportVRDProgress(worker, e);
        }

        void ReportVRDProgress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // On cancel, output is aborted and then checked once a second for at most 60 tries.
            // After a further 2 seconds the result file is deleted only if output has really
            // stopped, and e.Cancel is set so the completed handler sees a cancellation.
            while (VRD.Instance.IsOutputInProgress() || VRD.Instance.IsScanInProgress())
            {
                if (worker.CancellationPending)
                {
                    SimpleLogger.Instance.Info("Cancel request received.  Waiting for VideoReDo to abort...");
                    VRD.Instance.AbortOutput();
                    int attemptCount = 0;
                    while (VRD.Instance.IsOutputInProgress())
                    {
                        System.Threading.Thread.Sleep(1000);
                        attemptCount++;
                        if (attemptCount >= 60)
                            break;
                    }
                    System.Threading.Thread.Sleep(2000);
                    FileInfo outputFile = e.Result as FileInfo;
                    if (!VRD.Instance.IsOutputInProgress() && outputFile != null)
                        outputFile.Delete();

                    e.Cancel = true;
                    SimpleLogger.Instance.Info("Processing Cancelled.");
                    return;
                }
                // Progress is polled every 2 seconds; output progress is preferred whenever output
                // is running.
                System.Threading.Thread.Sleep(2000);
                if (VRD.Instance.IsOutputInProgress())
                {
                    double progress = VRD.Instance.OutputPercentComplete;
                    worker.ReportProgress(Convert.ToInt32(progress));
                }
                else if (AdScanMode && VRD.Instance.IsScanInProgress())
                {
                    //VRD doesn't expose the scan percentage, so estimate it from the cursor position.
                    int runtimeMilliseconds = Convert.ToInt32(VRD.Instance.GetProgramDuration()) * 10;
                    // Integer division, capped at 100. For example, a duration of 1000 gives a
                    // divisor of 10000, and a cursor of 500000 gives 50.
                    int progress = VRD.Instance.GetCursorTimeMsec() / runtimeMilliseconds;
                    if (progress < 100)
                        worker.ReportProgress(progress);
                    else
                        worker.ReportProgress(100);
                }
            }
        }


        /// <summary>
        /// Track the last progress value and how many times progress has fallen back. Only the
        /// value is reset before the QSF second pass, so a drop already counted in the first pass
        /// still counts in the second.
        /// </summary>
        int _vrdProgressCounter = 0;
        int _vrdProgressLoops = 0;
        /// <summary>
        /// The first fall in progress is logged, counted and accepted; the second returns true. For
        /// example, 10, 50, 20 gives false with one loop counted, and a later 80, 30 gives true.
        /// </summary>
        bool CheckVRDLooping(int currentProgress)
        {
            if (currentProgress < _vrdProgressCounter)
            {
                SimpleLogger.Instance.Warn("VideoReDo Output Progress seems to be looping.  This may indicate a problem with the source file.");
                SimpleLogger.Instance.Warn("  Current Loop Counter: " + (_vrdProgressLoops + 1) + " (Max 2)");
                if (_vrdProgressLoops > 0)
                    return true;
                _vrdProgressLoops++;
                _vrdProgressCounter = currentProgress;
                return false;
            }
            else
            {
                _vrdProgressCounter = currentProgress;
                return false;
            }
        }

        protected override void processorWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A true result calls CancelAsync, which the polling loop sees through
            // CancellationPending and then aborts output. That progress value is not forwarded.
            if (CheckVRDLooping(e.ProgressPercentage))
            {
                SimpleLogger.Instance.Error("Problem detected with VideoReDo Processing (exceeded maximum progress loops).  Cancelling...");
                BackgroundWorker worker = sender as BackgroundWorker;
                if (worker != null)
                    worker.CancelAsync();
            }
            else
            {
                OnProgressChanged(e);
            }
        }

        protected override void processorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FileInfo finishedFile = null;

            // A cancelled or failed worker's Result is ignored (a failed one's cannot be read), so
            // the finish handlers get null; a failed one finishes as a cancelled one, as a failure.
            if (!e.Cancelled && e.Error == null && e.Result != null)
                finishedFile = e.Result as FileInfo;
            
            // A failed worker is passed on as cancelled, so each finish method treats it as a
            // failure.
            if (FinishVRDProcessor(finishedFile, e.Cancelled || e.Error != null))
                SimpleLogger.Instance.Info("VideoReDo Processing Completed.");
            else
                SimpleLogger.Instance.Error("VideoReDo Processing was not successful.");

            // The worker is disposed only after the finish methods have run, including a QSF
            // restart through RunProcessor.
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
                worker.Dispose();
        }

        private bool FinishVRDProcessor(FileInfo finishedFile, bool cancelled)
        {
            // Output.OutputFile is replaced only when the worker returned a file; on cancel or
            // failure the earlier path is kept for the finish methods and their log messages.
            if (finishedFile != null)
                Output.OutputFile = finishedFile;

            // A successful QSF first pass starts the second run and does not raise completion yet;
            // only a failed QSF pass completes the output as failed. An ad scan makes no QSF pass
            // (DoWork tests ad scan mode first), so it goes to the ad scan finish.
            if (Program.Options.QsfFirstMode && !QsfPassComplete && !AdScanMode)
            {
                //QSF Succeeded
                if (FinishVRDQsfMode(finishedFile, cancelled))
                    return true;
                else
                {
                    // Only a failed QSF pass raises completion here; a successful one defers it to
                    // the second run.
                    Output.Completed = false;
                    OnProcessorCompleted(Output);
                    return false;
                }
            }
            else if (AdScanMode)
            {
                Output.Completed = FinishVRDAdScanMode(finishedFile, cancelled);
                OnProcessorCompleted(Output);
                return Output.Completed;
            }
            else
            {
                Output.Completed = FinishVRDNormalMode(finishedFile, cancelled);
                OnProcessorCompleted(Output);
                return Output.Completed;
            }
        }

        /// <summary>
        /// After a 2 second pause, VRD is quit only when Close returns true. The output file is
        /// refreshed so that the existence check reflects the disk after the save.
        /// </summary>
        private bool FinishVRDNormalMode(FileInfo finishedFile, bool cancelled)
        {
            System.Threading.Thread.Sleep(2000);
            if (VRD.Instance.Close())
                VRD.QuitVRD();

            Output.OutputFile.Refresh();

            if (!File.Exists(Output.OutputFile.FullName) || cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + Output.OutputFile.FullName);
                
                // Only a failed second QSF pass removes the temp folder holding the QSF copy.
                if (Program.Options.QsfFirstMode == true && QsfPassComplete == true)
                {
                    Program.Options.DeleteTempFolder();
                }
                return false; 
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Closes the current VRD file, then reopens the QSF result so the second pass can use it.
        /// </summary>
        private bool FinishVRDQsfMode(FileInfo finishedFile, bool cancelled)
        {
            System.Threading.Thread.Sleep(2000);
            VRD.Instance.Close();
            // The finished file is opened and refreshed before the check; a failed or cancelled
            // pass leaves it null.
            if (finishedFile != null)
            {
                VRD.OpenFileIfNotOpen(finishedFile, false);
                finishedFile.Refresh();
            }

            if (finishedFile == null || !finishedFile.Exists || cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo QSF Processing Failed.  QSF File does not exist or was cancelled: " + Output.OutputFile.FullName);
                return false;
            }
            else
            {
                // Setting this flag before RunProcessor switches DoWork to the second-pass branch,
                // and keeps FinishVRDProcessor from routing the next completion back here.
                QsfPassComplete = true;
                SimpleLogger.Instance.Info("QSF Pass Completed.  Restarting Processor for second pass.");
                // The last progress value is reset so the second pass starting near 0 is not
                // counted as a loop.
                _vrdProgressCounter = 0;
                RunProcessor();
                return true;
            }
        }

        /// <summary>
        /// Turns a finished ad scan into a project file at the output path. VRD is closed only when
        /// that project file exists.
        /// </summary>
        private bool FinishVRDAdScanMode(FileInfo finishedFile, bool cancelled)
        {
            if (finishedFile == null || cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + Output.OutputFile.FullName);
                return false;
            }
            FileInfo projectFile = VRD.SaveProjectFile(finishedFile, Output.OutputFile.FullName);
            projectFile.Refresh();
            if (projectFile.Exists)
            {
                VRD.Instance.Close();
                return true;
            }
            else
            {
                SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + Output.OutputFile.FullName);
                return false;
            }
        }
    }
}
