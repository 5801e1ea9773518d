using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Mono.Options;

using prirenix.Common;
using prirenix.Common.Controls;
using prirenix.Common.LegacyOptions;
using prirenix.Common.Logging;
using prirenix.Common.Utilities;
using MCnet;
using MCnet.Legacy;
using VRD = VRDnet.VRD;
using VRDnet;

namespace MCVideoRedoer
{
    public partial class FormMain : Form, INotifyPropertyChanged
    {
        #region Constructors and Init
        /// <summary>
        /// Initializes a new instance of the <see cref="FormMain"/> class.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Initializes this instance of the <see cref="FormMain"/> class.
        /// </summary>
        private void Init()
        {
            //Set the Application Title to current Version infromation
            Text = Program.AppNameText;

            //Set this immediately to account for odd cases when this form is closed 
            Program.ExitType = Program.ExitTypes.Failed;

            //register the PropertyChanged event
            PropertyChanged += formMain_PropertyChanged;

            //Initialize the Ingester object
            Ingester = SetupIngester();

            //Enable VRD Auto Profile detection
            VRD.AutoProfileEnabled = true;

            // Saved settings must load before the command line is parsed, so that command-line
            // options override them.
            LoadUserSettings();

            //Set the default startup status
            Status = Statuses.Initializing;

            SetupToolTips();

            //Parse the CommandLine before doing anything (can override configs stored in preferences)
            ParseCommandLine();

            //If, after parsing the command line there are errors, we log them now
            //  (We show the dialogs after the FormLoad event)
            if (CliParseError)
            {
                SimpleLogger.Instance.Error(CliParseErrorMessage);
            }

            ingesterOptionsPanel.PanelTitleText = "Ingester Options";
            // The panel is bound to the same Ingester instance the form uses, so changes in the
            // panel reach ingester_PropertyChanged.
            ingesterOptionsPanel.Ingester = Ingester;

            //Reset the config changed flag after loading setttings from config
            ShowGlobalOptions();
            // Showing options sets checkboxes, whose handlers mark the config as changed. Clearing
            // the flag afterwards keeps startup from looking like a user edit.
            Program.Options.ConfigChanged = false;

            // The window is minimised in Init, before it is first shown, but only when autorun is
            // also on. The runmin switch alone does nothing.
            if (Program.Options.AutoRunOptions.RunMinimized && Program.Options.AutoRunOptions.AutoRun)
            {
                //Lets minimize early so no flashes are seen
                WindowState = FormWindowState.Minimized;
            }
        }
        private void SetupLogBox()
        {
            //Here we setup a custom logger provider to display log
            //  information in the text box
            textBoxTemp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F);

            SimpleLogger.Instance.ActivateSimpleFormControlLogger(textBoxTemp);
        }
        private Ingester SetupIngester()
        {
            Ingester ing = new Ingester();

            ing.PropertyChanged += ingester_PropertyChanged;

            return ing;
        }
        private void LoadUserSettings()
        {
            //First the main options
            Program.Options.LoadSettings();
            
            //Next the Ingester Settings
            LoadIngesterSettings();

            //Now finish
            MCVideoRedoer.Properties.Settings.Default.Save();
        }
        private void LoadIngesterSettings()
        {
            // The mode is always Standard and the source type always Single. Only the values
            // below come from the saved settings.
            Ingester.Mode = IngestFile.IngestModes.Standard;
            // A saved IngestType outside the enum is replaced with the Ingester's current value,
            // so the next load reads a valid number.
            if (Enum.IsDefined(typeof(IngestFile.IngestTypes), Properties.Settings.Default.IngestType))
            {
                Ingester.IngestType = (IngestFile.IngestTypes)Properties.Settings.Default.IngestType;
            }
            else //correct config
            {
                Properties.Settings.Default.IngestType = Convert.ToInt32(Ingester.IngestType);
            }
            Ingester.StackClone = Properties.Settings.Default.StackClone;
            Ingester.CloneOnlyStats = Properties.Settings.Default.CloneOnlyStats;
            Ingester.AddAsStackTop = Properties.Settings.Default.AddAsStackTop;

            Ingester.DeleteSource = Properties.Settings.Default.DeleteSource;
            Ingester.SourceType = Ingester.SourceTypes.Single;
        }
        private void SaveUserSettings()
        {
            // This only acts when something changed. The flag is left set in autorun, so a later
            // interactive close can still offer to save.
            if (Program.Options.ConfigChanged)
            {
                if (Program.Options.AutoRunOptions.AutoRun) //our configs will change during autorun, so if autorun is enabled let the config stay the same.
                {
                    return; //we do not check if we should save
                }
                
                //If we are not autorun, lets turn off the flag now that asked to save it.  If the user does NOT want to save, the next run will still see the change is present.  If they do wish to save, it gets saved.
                Program.Options.ConfigChanged = false;

                //If we are in autorun, then the defaults will change, and we should ask first (this is to avoid crazy things with the autorun patterns)
                if (MessageBox.Show("Configuration Changed:" + Environment.NewLine + "Do you want to save the current configuration as the new defaults?", "Save Defaults?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                //If we want to save, lets log a note about us recording settings
                SimpleLogger.Instance.Info("Saving current settings as new defaults.");
                SimpleLogger.Instance.Info("To alter defaults again, simply open MCVideoRedoer again and set new settings.");

                Program.Options.SaveSettings();
                SaveIngesterSettings();
                // The profile index is stored on its own, outside Program.Options.SaveSettings. No
                // profile is selected before VideoReDo has loaded; the stored index then stays.
                if (SelectedProfile != null)
                {
                    Properties.Settings.Default.LastProfileIndex = SelectedProfile.Index;
                }
                MCVideoRedoer.Properties.Settings.Default.Save();
            }
        }
        private void SaveIngesterSettings()
        {
            Properties.Settings.Default.IngestType = (int)Ingester.IngestType;
            Properties.Settings.Default.StackClone = Ingester.StackClone;
            Properties.Settings.Default.CloneOnlyStats = Ingester.CloneOnlyStats;
            Properties.Settings.Default.AddAsStackTop = Ingester.AddAsStackTop;
            Properties.Settings.Default.DeleteSource = Ingester.DeleteSource;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the status of the current Application since its launch.  Fires the NotifyPropertyChanged event, and is bindable on the public interface.
        /// </summary>
        /// <value>
        /// The status <see cref="FormMain.Statuses"/>.
        /// </value>
        internal Statuses Status
        {
            get { return status; }
            private set 
            { 
                SetProperty(ref status, value);
            }
        }
        private Statuses status;

        /// <summary>
        /// Gets a value indicating whether the command line had a parse error.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the command line had a parse error; otherwise, <c>false</c>.
        /// </value>
        internal bool CliParseError
        {
            get { return cliParseError; }
            private set { SetProperty(ref cliParseError, value); }
        }
        private bool cliParseError;

        /// <summary>
        /// Gets the message generated during command line parsing.  This is only useful if a parsing error occured.
        /// </summary>
        /// <value>
        /// The command-line parse error message.
        /// </value>
        internal string CliParseErrorMessage 
        { 
            get { return this.cliParseErrorMessage; }
            private set { SetProperty(ref this.cliParseErrorMessage, value); }
        }
        private string cliParseErrorMessage;

        /// <summary>
        /// Gets or sets the background worker we use for processing commercials.
        /// </summary>
        /// <value>
        /// The VRD worker.
        /// </value>
        private BackgroundWorker VrdWorker { get; set; }

        /// <summary>
        /// Gets or sets the source filename.
        /// </summary>
        /// <value>
        /// The source filename.
        /// </value>
        internal string SourceFilename
        {
            get { return _sourceFilename; }
            private set
            {
                // A source that does not exist is stored as null rather than kept. Callers that
                // need the text the user typed read it from comboSource instead.
                if (File.Exists(value))
                {
                    //only change adScanMode off when you enter a new source file, not each source box validation
                    // a source change can legally turn this setting off in some ways, but otherwise it will be on
                    if (string.Equals(Path.GetExtension(value), ".VPrj", StringComparison.OrdinalIgnoreCase) && _adScanMode)
                    {
                        SetProperty(ref this._adScanMode, false, "AdScanMode");
                    }

                    SetProperty(ref _sourceFilename, value);
                }
                else
                {
                    SetProperty(ref _sourceFilename, null);
                }
            }
        }
        private string _sourceFilename;

        /// <summary>
        /// Gets the full path and filename of the next available (non-existant) filename, or sets to null on error or failure.
        /// </summary>
        /// <value>
        /// The available new filename.
        /// </value>
        internal string AvailableNewFilename
        {
            get
            {
                // Without a source there is no name to derive from, so callers get null. new
                // FileInfo(null) in CheckProcessReady is only reached once a source exists.
                if (string.IsNullOrEmpty(SourceFilename)) { return null; }

                // The property setter stores the extension without a leading dot. A copy read here
                // gets one so Path.ChangeExtension gets a proper extension.
                string extension = NewExtension;
                if (StringUtilities.Left(extension, 1) != ".") { extension = "." + extension; }

                // The source is renamed to the new extension and then made unique, for example
                // show.ts with profile mp4 becomes show.mp4, or the next free variant of it if
                // that name exists.
                return StringUtilities.NextAvailableFilename(Path.ChangeExtension(SourceFilename, extension));
            }
        }

        /// <summary>
        /// Gets or sets the selected profile.
        /// </summary>
        /// <value>
        /// The selected profile.
        /// </value>
        internal VRD.Profile SelectedProfile
        {
            get
            {
                return selectedProfile;
            }
            // A profile without an extension is replaced by profile 1 and reported as a
            // command-line error. Because CliParseError is set, this also stops autorun in
            // FinalizeSetup.
            private set
            {
                if (value != null && value.Extension != null)
                {
                    NewExtension = value.Extension;
                    SetProperty(ref selectedProfile, value);
                    // A valid profile clears CliSetProfile, but only CliProfileName decides in
                    // FinalizeSetup whether the command line wins over the saved index.
                    Program.Options.CliSetProfile = false;
                }
                else
                {
                    string errorMessage = "Invalid Profile provided. Switching to Profile 1 instead.";

                    SimpleLogger.Instance.Error(errorMessage);
                    CliParseError = true;
                    CliParseErrorMessage = errorMessage;

                    VRD.Profile newProfile = VRD.FindProfile(1);
                    if (newProfile == null)
                    {
                        // If profile 1 is also missing there is nothing to fall back to, so
                        // startup fails here.
                        throw new InvalidOperationException("Fatal Error: VideoReDo has no valid profile at index 1.");
                    }

                    NewExtension = newProfile.Extension;
                    SetProperty(ref selectedProfile, newProfile);
                }
            }
        }
        private VRD.Profile selectedProfile;

        /// <summary>
        /// Gets a value indicating whether the QSFCompleted.  Once this property is set to true it cannot be set back to false (until a new object when one is created).
        /// </summary>
        /// <value>
        ///   <c>true</c> if [QSF pass complete]; otherwise, <c>false</c>.
        /// </value>
        internal bool QsfPassComplete 
        {
            get { return _qsfPassComplete; }
            private set
            {
                // This property is a one-way latch. Setting false never clears it.
                if (value == true && _qsfPassComplete == false)
                {
                    _qsfPassComplete = true;
                }
            }
        }
        private bool _qsfPassComplete;

        /// <summary>
        /// Gets the filename that we should use for QSF Passes.
        /// </summary>
        /// <value>
        /// The QSF filename.
        /// </value>
        internal string QsfFilename
        {
            get
            {
                //Only generate it once
                if (string.IsNullOrEmpty(_qsfFilename))
                {
                    // The separator is added only when the folder name does not already end in
                    // one, so the two are never doubled.
                    if (Program.Options.TempFolderName.EndsWith("\\"))
                    {
                        _qsfFilename = Program.Options.TempFolderName + Path.GetRandomFileName() + ".ts";
                    }
                    //Has to always contain a \
                    else
                    {
                        _qsfFilename = Program.Options.TempFolderName + "\\" + Path.GetRandomFileName() + ".ts";
                    }
                }

                return _qsfFilename;
            }
        }
        private string _qsfFilename;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in AdScan mode.
        /// We want to ALWAYS start this false, by design
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ad scan mode]; otherwise, <c>false</c>.
        /// </value>
        internal bool AdScanMode
        {
            get
            {
                //We protect the AdScanMode check from being true with a VPrj Source, as that doesn't make sense.
                if (!string.IsNullOrEmpty(SourceFilename) && string.Equals(Path.GetExtension(SourceFilename), ".VPrj", StringComparison.OrdinalIgnoreCase) && _adScanMode)
                {
                    SetProperty(ref this._adScanMode, false);
                }

                return _adScanMode;
            }
            set
            {
                SetProperty(ref this._adScanMode, value);
            }
        }
        private bool _adScanMode;

        /// <summary>
        /// Gets or sets the ad scan previous ingester.  This is used to store our current ingester while working in AdScan mode.
        /// </summary>
        /// <value>
        /// The AdScan previous ingester.
        /// </value>
        private Ingester AdScanPrevIngester
        {
            // When no snapshot is stored, this returns the live Ingester. Leaving AdScan mode
            // without having entered it then just copies the current settings onto themselves.
            get
            {
                if (this._adScanPrevIngester != null)
                {
                    return this._adScanPrevIngester;
                }
                else
                {
                    return Ingester;
                }
            }
            set { _adScanPrevIngester = value; }
        }
        private Ingester _adScanPrevIngester;

        /// <summary>
        /// Gets or sets a value indicating whether [ad scan previous config changed] to restore after AdScan processing
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ad scan previous config changed]; otherwise, <c>false</c>.
        /// </value>
        private bool AdScanPrevConfigChanged { get; set; }

        /// <summary>
        /// Gets or sets the new file extension to use, which is dependent on the profile selected (or configured in the command line).  The user may not alter this.
        /// </summary>
        /// <value>
        /// The new extension.
        /// </value>
        internal string NewExtension
        {
            get
            {
                //if we are doing AdScan Mode, output must always be a VideoReDo Project File
                if (AdScanMode) { return "VPrj"; }

                return _newExtension;
            }
            // Input is normalised to lower case. An empty value, a value with a space, or an
            // invalid extension is stored as null, which later makes CheckProcessReady fail with
            // the profile error.
            private set
            {
                if (string.IsNullOrEmpty(value) || value.Contains(" ") || !StringUtilities.IsValidFileExtension(value, false)) { SetProperty(ref _newExtension, null); }
                else { SetProperty(ref _newExtension, value.ToLower()); }

                // This check runs even after a null was stored, so the error marker on
                // comboProfiles is cleared for every value other than "elementary".
                if (_newExtension == "elementary") //all elementary profiles
                {
                    CliParseError = true;
                    CliParseErrorMessage = "Invalid --profile provided to process (elementary profiles cannot be used).  AutoRun is disabled.";

                    errorProviderMain.SetError(comboProfiles, "Please choose a valid profile to use (elementary profiles cannot be used).");
                    comboProfiles.Focus();
                }
                else
                {
                    //MAY have had a previous bad state, we reset it now
                    errorProviderMain.SetError(comboProfiles, string.Empty);
                }
            }
        }
        private string _newExtension;

        /// <summary>
        /// Gets the ingester object used to load the final file into MC.
        /// </summary>
        /// <value>
        /// The ingester.
        /// </value>
        internal Ingester Ingester 
        { 
            get { return ingester; }
            private set { SetProperty(ref ingester, value); }
        }
        private Ingester ingester;

        /// <summary>
        /// Gets the output file created as a result of the processing step.  
        /// If IngestMode is set to "Skip", this file will be the final output file.  Otherwise, it will be used during Ingesting or MPEG creation.
        /// </summary>
        /// <value>
        /// The output file.
        /// </value>
        /// <remarks>
        /// This value will be null until the the VideoReDo processing is complete last.
        /// </remarks>
        internal FileInfo OutputFile 
        {
            get { return _outputFile; }
            private set 
            { 
                if (value != null)
                {
                    SetProperty(ref _outputFile, value);
                } 
            }
        }
        private FileInfo _outputFile;

        /// <summary>
        /// Gets the help URL for this program.
        /// </summary>
        /// <value>
        /// The help URL.
        /// </value>
        internal string HelpURL
        {
            get
            {
                return "http://yabb.jriver.com/interact/index.php?topic=76147.msg552751#msg552751";
            }
        }
        #endregion
        #region Command Line
        /// <summary>
        /// Parses the command line
        /// </summary>
        private void ParseCommandLine()
        {
            OptionSet p;

            p = new OptionSet()
                {
                    { "s|source=", "the source filename (must be a full filename) to process.", v => { if (!string.IsNullOrEmpty(v)) { SourceFilename = v; } } },
                    { "p|profile=", "the name of the VideoReDo Profile to use for processing.", v => { if (!string.IsNullOrEmpty(v)) { Program.Options.CliSetProfile = true; Program.Options.CliProfileName = v; } } },
                    { "qsffirst", "run a QSF pass first before running the regular processing routine.", v => { if (v != null) { Program.Options.QsfFirstMode = true; } } },
                    { "adscan", "run in AdScan Pass Mode instead of the normal Video Export mode.", v => { if (v != null) { AdScanMode = true; } } },
                    { "t|type=", "the Ingest Type (Clone, Stack, or Replace) to use.", v => { Ingester.IngestType = ParseIngestType(v); } },
                    { "stackclone", "Clone source metadata (for Stack IngestType).", v => { if (v != null) { Ingester.StackClone = true; } } },
                    { "cloneonlystats", "Clone only stats when cloning metadata.", v => { if (v != null) { Ingester.CloneOnlyStats = true; } } },
                    { "stacktop", "Add new file as stack top (for Stack IngestType).", v => { if (v != null) { Ingester.AddAsStackTop = true; } } },
                    { "deletesource", "Delete the original source file from disk when finished.", v => { if (v != null) { Ingester.DeleteSource = true; } } },
                    { "e|autoexit", "automatically exit after running.  This option is ignored if an error occurs and the relevant preference is set.", v => { if (v != null) { Program.Options.AutoRunOptions.AutoExit = true; } } },
                    { "a|autorun", "automatically run the processor.", v => { if (v != null) { Program.Options.AutoRunOptions.AutoRun = true; } } },
                    { "runmin", "start up minimized.  This has no effect if autorun is not also set.", v => { if (v != null) { Program.Options.AutoRunOptions.RunMinimized = true; } } },
                    { "h|help", "show the help dialog.", v => { throw new NotImplementedException("Help file not done yet."); } }
                };

            List<string> extraCliArgs;

            // The first element of GetCommandLineArgs is the program path, which OptionSet must
            // not see.
            var cliArgs = Environment.GetCommandLineArgs().ToList();
            if (cliArgs != null && cliArgs.Count > 0)
            {
                cliArgs.RemoveAt(0); //this is always the program name
                if (cliArgs.Count == 0) //no params can be passed in, so nothing to do and bail now.
                {
                    return;
                }
            }

            try
            {
                // A parse failure, like unknown extra arguments, is only recorded and blocks
                // autorun; the later error dialog shows it.
                extraCliArgs = p.Parse(cliArgs);
            }
            catch (OptionException e)
            {
                StringBuilder sb = new StringBuilder("Command Line Error" + Environment.NewLine);
                sb.AppendLine("  Parsing Error:");
                sb.AppendLine("  " + e.Message);
                sb.AppendLine("  AutoRun will be disabled.");

                CliParseError = true;
                CliParseErrorMessage = sb.ToString();
                extraCliArgs = null;
            }

            if (extraCliArgs != null && extraCliArgs.Count > 0)
            {
                StringBuilder sb = new StringBuilder("Command Line Error" + Environment.NewLine);
                sb.AppendLine("  Unrecognized Command Line Options Provided:");
                foreach (var cliArg in extraCliArgs)
                {
                    sb.AppendLine("  " + cliArg);
                }
                sb.AppendLine("  AutoRun will be disabled.");

                CliParseError = true;
                CliParseErrorMessage = sb.ToString();
            }

            if (Program.Options.QsfFirstMode && AdScanMode)
            {
                SimpleLogger.Instance.Warn("The QSF Pass is not performed during AdScan Processing.");
            }
        }

        /// <summary>
        /// Parses the ingest TYPE.
        /// </summary>
        /// <param name="typeString">The type string.</param>
        /// <returns>Returns a <see cref="IngestFile.IngestTypes"/> ingest types value.</returns>
        private IngestFile.IngestTypes ParseIngestType(string typeString)
        {
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings. Null or
                // unknown names fall into the catch.
                return (IngestFile.IngestTypes)Enum.Parse(typeof(IngestFile.IngestTypes), typeString);
            }
            catch
            {
                SimpleLogger.Instance.Error("Command Line Error: Invalid IngestType provided: " + typeString);
                SimpleLogger.Instance.Error("  AutoRun will be disabled.");
                CliParseError = true;

                return Ingester.IngestType;
            }
        }
        #endregion
        #region UI Code
        /// <summary>
        /// Shows the global options given then from the controller.
        /// </summary>
        private void ShowGlobalOptions()
        {
            checkBoxRunIngester.Checked = Program.Options.RunIngester;
            checkBoxAutoExit.Checked = Program.Options.AutoRunOptions.AutoExit;

            checkBoxQsfPassFirst.Checked = Program.Options.QsfFirstMode;
            checkBoxAdScanMode.Checked = AdScanMode;

            panelLoggerOptionsControl.Options = Program.Options.LoggerOptions;
        }

        /// <summary>
        /// Setups the tool tips.
        /// </summary>
        private void SetupToolTips()
        {
            toolTipMain = new ToolTip();
            toolTipMain.ShowAlways = true;
            toolTipMain.AutomaticDelay = 800; //milliseconds

            toolTipMain.SetToolTip(comboSource, "The file to be processed.");
            toolTipMain.SetToolTip(comboProfiles, "Choose which VideoReDo Profile you want to use to save the output file.");
            toolTipMain.SetToolTip(textBoxProfileExtension, "Displays the file type of the currently selected Profile.");
            toolTipMain.SetToolTip(checkBoxQsfPassFirst, "If enabled, MCVideoRedoer will first do a QSF Pass on the Source File (saving it to a temporary location)." + Environment.NewLine + "And then will do the regular processing using this QSF temp file as the new source." + Environment.NewLine + Environment.NewLine + "Please note that this adds time to the processing and requires additional temporary storage space, but it can" + Environment.NewLine + "solve problems with bad or damaged source files. (The recommendation is to leave this disabled unless required.)");
            toolTipMain.SetToolTip(checkBoxAdScanMode, "This enables a special AdScan processing mode of MCVideoRedoer." + Environment.NewLine + Environment.NewLine + "Instead of exporting a video file, it will save a VideoReDo Project file (VPrj) to disk, and then" + Environment.NewLine + "import this file into Media Center (using Stack Mode with Cloning enabled)." + Environment.NewLine + "You can then confirm the located ads at your leisure and then simply reprocess the file through MCVideoRedoer (using the" + Environment.NewLine + "VPrj file as the source this time), and MCVideoRedoer will then export the final file out and remove any marked commercials.");
            toolTipMain.SetToolTip(buttonVrdSettings, "Advanced MCVideoRedoer Processing settings.");
            toolTipMain.SetToolTip(checkBoxRunIngester, "Enable MCFileIngester to automatically run after VideoReDo Processing.");
            toolTipMain.SetToolTip(checkBoxAutoExit, "Automatically exit MCVideoRedoer after completion.");
            toolTipMain.SetToolTip(buttonProcess, "Run the VideoRedoer!");
        }
        /// <summary>
        /// Shows the current sources.
        /// </summary>
        private void ShowSources()
        {
            comboSource.Text = SourceFilename;

            labelSourceBox.Text = "Source File:";

            buttonSourceBrowse.Enabled = true;
            comboSource.Enabled = true;

            LoadVRD();
        }

        /// <summary>
        /// Just loads the VRD component and waits until it is ready in a background thread.  A callback is raised when it is OK to call FinalizeSetup() next.
        /// </summary>
        private void LoadVRD()
        {
            SimpleLogger.Instance.Info("Loading VideoReDo in a Background Thread...");

            VRD.AsyncLoader vrdLoader = new VRD.AsyncLoader();
            vrdLoader.AsyncLoadCompleted += vrdLoader_AsyncLoadCompleted;
            vrdLoader.LoadAsync();
        }
        void vrdLoader_AsyncLoadCompleted(object sender, EventArgs e)
        {
            SimpleLogger.Instance.Info("VideoReDo Loaded.");
            SimpleLogger.Instance.Info("VRD Version: " + VRD.VersionString);

            FinalizeSetup();
        }
        /// <summary>
        /// Finishes loading the VRD Instance object (obviously after it has been loaded by a call to VRD.Instance first)
        /// </summary>
        private void FinalizeSetup()
        {
            // The profile list only exists once VRD has loaded. Calling this earlier is treated as
            // a programming error.
            if (VRD.IsVRDInstanceAvailable())
            {
                //Setup initial data points
                comboProfiles.DataSource = VRD.Profiles;
                comboProfiles.DisplayMember = "Name";
                comboProfiles.Enabled = true;

                checkBoxAdScanMode.Enabled = true;
                checkBoxQsfPassFirst.Enabled = true;

                buttonVrdSettings.Enabled = true;

                //If profile selected in command ilne, honor that first!
                if (!string.IsNullOrEmpty(Program.Options.CliProfileName))
                {
                    SelectedProfile = VRD.FindProfile(Program.Options.CliProfileName);
                }
                else if (Program.Options.LastProfileIndex >= 0)
                {
                    SelectedProfile = VRD.FindProfile(Program.Options.LastProfileIndex);
                }
                else
                {
                    SelectedProfile = VRD.FindProfile(1); //some profile is always default
                }

                // AdScan setup is repeated now that the combo and profile exist, because the
                // earlier command-line call ran before VRD was loaded.
                if (AdScanMode) { AdScanModeSetup(AdScanMode); }

                Status = Statuses.Ready;

                //Show messages after GUI displayed
                if (!CliParseError && Program.Options.AutoRunOptions.AutoRun)
                {

                    if (Program.Options.AutoRunOptions.RunMinimized)
                    {
                        WindowState = FormWindowState.Minimized;
                    }
                    //This will attempt to process and will handle IngestMode as well
                    RunProcessor();
                }
                else if (CliParseError && Program.Options.AutoRunOptions.AutoRun)
                {
                    WindowState = FormWindowState.Normal;
                    Program.Options.AutoRunOptions.AutoRun = false;
                    
                    MessageBox.Show(CliParseErrorMessage, "Command Line Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("Cannot run FinalizeSetup() before the VRD.Instance is available.");
            }
        }
        private void CheckBeforeExit(object sender, FormClosingEventArgs e)
        {
            //First check if processor is running
            if (Status == Statuses.Ingesting || Status == Statuses.Processing)
            {
                if (MessageBoxEx.Show("The Processor is currently running!" + Environment.NewLine + Environment.NewLine + "Are you sure you want to shut-down (auto-closing in 30 seconds)?", Program.AppNameText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, 30000) == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    SimpleLogger.Instance.Warn(Program.AppName + " was closed while the Processor was running.  Why are you so mean?");
                    CancelProcessor();
                    Program.ExitType = Program.ExitTypes.Cancelled;
                }
            }

            //If we are not refusing to close, then lets close everything up now.
            if (!e.Cancel)
            {
                //Close VideoReDo before exit
                VRD.QuitVRD();

                // The exit code comes from the final Status. Anything other than Failed, Ready or
                // Completed, such as a run that was cancelled mid-way, counts as cancelled.
                switch (Status)
                {
                    case Statuses.Failed:
                        {
                            Program.ExitType = Program.ExitTypes.Failed;
                            SimpleLogger.Instance.Error("Exit Status (" + ((int)Program.ExitType).ToString() + "): Processing failed.");
                            break;
                        }
                    case Statuses.Ready:
                        {
                            Program.ExitType = Program.ExitTypes.Cancelled;
                            SimpleLogger.Instance.Warn("Exit Status (" + ((int)Program.ExitType).ToString() + "): No processor run.");
                            break;
                        }
                    case Statuses.Completed:
                        {
                            Program.ExitType = Program.ExitTypes.Normal;
                            SimpleLogger.Instance.Info("Exit Status (" + ((int)Program.ExitType).ToString() + "): Normal");
                            break;
                        }
                    default:
                        {
                            Program.ExitType = Program.ExitTypes.Cancelled;
                            SimpleLogger.Instance.Warn("Exit Status (" + ((int)Program.ExitType).ToString() + "): Processing cancelled.");
                            break;
                        }
                }

                SimpleLogger.Instance.GoodByeMessage(Program.AppNameText);
            }
        }
        private bool CheckAutoExit()
        {
            //If not set to auto-exit, immediately return false
            if (!Program.Options.AutoRunOptions.AutoExit) { return false; }

            //If it is set to auto-exit, lets take our status into account.
            if (Status == Statuses.Completed)
            {
                return true;
            }
            else if (Status == Statuses.Failed)
            {
                // After a failure, AutoExit still asks. OK is the default button, so it exits on
                // its own after 30 seconds.
                if (MessageBoxEx.Show("WARNING:" + Environment.NewLine + Program.AppName + " is set to AutoExit but the processor failed.  Do you still want to exit (will auto-exit in 30 seconds)?", Program.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 30000) == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region events
        /// <summary>
        /// Handles the Shown event of the formMain control.  We are using this to initialize VideoReDo
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void formMain_Shown(object sender, EventArgs e)
        {
            ShowSources();

            //Focus the source browse button
            buttonSourceBrowse.Focus();
        }

        /// <summary>
        /// Handles the FormClosed event of the formMain control.  We are using this to clean up when the form is closed
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs"/> instance containing the event data.</param>
        private void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Cleanup we can only do on exit time
            Program.Options.DeleteDefaultTempRoot();

            //Finally, set the return value for the application
            Environment.ExitCode = (int)Program.ExitType;
        }

        /// <summary>
        /// Handles the FormClosing event of the formMain control.  We are using this to close VideoReDo when the form is closed
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void formMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            CheckBeforeExit(sender, e);
            // Settings are only offered when the close was not refused.
            if (!e.Cancel)
            {
                SaveUserSettings();
            }
        }

        /// <summary>
        /// Handles the processing tasks for the UI when the status changes.
        /// </summary>
        private void HandleStatusChange()
        {
            labelStatus.Text = Status.ToString();
            SimpleLogger.Instance.Info("Status: " + Status.ToString());

            switch (Status)
            {
                case Statuses.Initializing:
                    {
                        LockFormControls(false);
                        progressBarProcess.Style = ProgressBarStyle.Marquee;
                        progressBarProcess.MarqueeAnimationSpeed = 30;

                        break;
                    }
                case Statuses.Ready:
                    {
                        LockFormControls(false);

                        progressBarProcess.Style = ProgressBarStyle.Blocks;
                        progressBarProcess.MarqueeAnimationSpeed = 0;

                        //Lets restore the window from the tray when we are ready if in fact we had minimized
                        //  This only EVER occurs when there is an error that needs attention
                        if (WindowState == FormWindowState.Minimized && !Program.Options.AutoRunOptions.AutoRun)
                        {
                            WindowState = FormWindowState.Normal;
                        }

                        break;
                    }
                case Statuses.Processing:
                    {
                        LockFormControls();

                        buttonCancel.Visible = true;
                        buttonCancel.Enabled = true;
                        cancelQueueToolStripMenuItem.Enabled = true;

                        buttonProcess.Visible = false;
                        labelStatus.ForeColor = System.Drawing.Color.Blue;

                        progressBarProcess.Style = ProgressBarStyle.Blocks;
                        progressBarProcess.MarqueeAnimationSpeed = 0;

                        buttonProcess.Text = "Processing...";

                        // Balloon tips only appear while the window is minimised to the tray.
                        if (WindowState == FormWindowState.Minimized)
                        {
                            string balloonText = "Processing file: " + SourceFilename + Environment.NewLine;
                            
                            if (AdScanMode) 
                            {
                                balloonText = balloonText + "AdScanning To: " + OutputFile;
                            }
                            else
                            {
                                balloonText = balloonText + "with profile: " + SelectedProfile.Name;
                            }

                            notifyIconMain.ShowBalloonTip(5000, Program.AppName, balloonText, ToolTipIcon.Info);
                        }

                        break;
                    }
                case Statuses.Ingesting:
                    {
                        LockFormControls();
                        buttonCancel.Enabled = false;
                        buttonProcess.Visible = false;
                        labelStatus.ForeColor = System.Drawing.Color.Blue;

                        progressBarProcess.Style = ProgressBarStyle.Marquee;
                        progressBarProcess.MarqueeAnimationSpeed = 30;

                        buttonProcess.Text = "Ingesting...";

                        if (WindowState == FormWindowState.Minimized)
                        {
                            notifyIconMain.ShowBalloonTip(5000, Program.AppName, "Ingesting file: " + OutputFile.FullName + Environment.NewLine, ToolTipIcon.Info);
                        }

                        break;
                    }
                case Statuses.Failed:
                    {
                        LockFormControls();
                        labelStatus.ForeColor = System.Drawing.Color.Red;

                        progressBarProcess.Style = ProgressBarStyle.Blocks;
                        progressBarProcess.MarqueeAnimationSpeed = 0;
                        progressBarProcess.Value = 0;

                        buttonProcess.Text = "Process";

                        if (WindowState == FormWindowState.Minimized)
                        {
                            // When autorun and auto-exit are both on, a failure only shows a
                            // balloon. Otherwise the window is restored so the user can see the
                            // error.
                            if (Program.Options.AutoRunOptions.AutoRun && Program.Options.AutoRunOptions.AutoExit)
                            {
                                notifyIconMain.ShowBalloonTip(10000, Program.AppName, "Processing FAILED: " + SourceFilename, ToolTipIcon.Error);
                            }
                            else
                            {
                                //Lets restore the window from the tray when we are ready if in fact we had minimized
                                WindowState = FormWindowState.Normal;
                            }
                        }
                        
                        //handle autoexit now
                        if (CheckAutoExit())
                        {
                            Close();
                        }

                        break;
                    }
                case Statuses.Completed:
                    {
                        LockFormControls();
                        labelStatus.ForeColor = System.Drawing.Color.Green;

                        progressBarProcess.Style = ProgressBarStyle.Blocks;
                        progressBarProcess.MarqueeAnimationSpeed = 0;
                        progressBarProcess.Value = 100;

                        if (WindowState == FormWindowState.Minimized)
                        {
                            notifyIconMain.ShowBalloonTip(5000, Program.AppName, "Processing Succeeded: " + SourceFilename, ToolTipIcon.Info);
                        }

                        //Finally exit in this scenario too
                        if (CheckAutoExit())
                        {
                            Close();
                        }

                        break;
                    }
                default:
                    {
                        return; //Nothing to do for this status
                    }
            }
        }
        /// <summary>
        /// Handles the SelectedProfile property change by updating the UI.
        /// </summary>
        private void HandleSelectedProfileChange()
        {
            //we update the UI with our new selectedProfile!
            if (SelectedProfile != null)
            {
                SimpleLogger.Instance.Info("Loaded Profile Name:  " + SelectedProfile.Name);
                SimpleLogger.Instance.Info("  Profile Extension:  " + SelectedProfile.Extension);

                // The comparison avoids resetting the combo to the item it already shows. That
                // also stops comboProfiles_SelectedIndexChanged from re-entering and marking the
                // config as changed.
                if (SelectedProfile != comboProfiles.SelectedItem)
                {
                    comboProfiles.SelectedItem = SelectedProfile;
                }

                textBoxProfileExtension.Text = SelectedProfile.Extension;
            }
        }

        /// <summary>
        /// A simple wrapper for LockFormControls(bool)
        /// </summary>
        private void LockFormControls()
        {
            LockFormControls(true);
        }
        /// <summary>
        /// Locks the form controls.
        /// </summary>
        /// <param name="lockControls">if set to <c>true</c> [lock controls].</param>
        private void LockFormControls(bool lockControls)
        {
            if (lockControls)
            {
                groupBoxSources.Enabled = false;
                groupBoxGlobalOptions.Enabled = false;
                buttonProcess.Enabled = false;

                buttonProcess.Visible = true;
                buttonCancel.Enabled = false;

                cancelQueueToolStripMenuItem.Enabled = false;
                processQueueToolStripMenuItem.Enabled = false;
            }
            else
            {
                groupBoxSources.Enabled = true;
                groupBoxGlobalOptions.Enabled = true;
                buttonCancel.Enabled = false;
                buttonProcess.Enabled = true;
                buttonProcess.Visible = true;
                cancelQueueToolStripMenuItem.Enabled = false;
                processQueueToolStripMenuItem.Enabled = true;
            }
            
        }
        /// <summary>
        /// Configures the AdScan mode UI and Ingester
        /// </summary>
        /// <param name="enable"></param>
        private void AdScanModeSetup(bool enable)
        {
            if (enable)
            {
                if (Program.Options.QsfFirstMode)
                {
                    errorProviderMain.SetError(checkBoxQsfPassFirst, "Warning: The QSF Pass is not performed during AdScan Processing.");
                }
                else
                {
                    errorProviderMain.SetError(checkBoxQsfPassFirst, string.Empty);
                }

                //Make sure to save the current Ingester configuration since we are going to tweak it in Ad Scan Mode
                AdScanPrevIngester = Ingester.ShallowCopy();

                //I am pretty sure this is the right place for this, sneaky I know.  prevents us from asking to save during Ingest.
                AdScanPrevConfigChanged = Program.Options.ConfigChanged;

                //Prepare the UI for AdScan mode
                comboProfiles.Enabled = false;
                textBoxProfileExtension.Text = NewExtension;

                //Prepare the ingester object for AdScan Mode
                Ingester.IngestType = IngestFile.IngestTypes.Stack;
                Ingester.StackClone = true;
                Ingester.CloneOnlyStats = false;
                Ingester.AddAsStackTop = false;
                ingesterOptionsPanel.Enabled = false;

                // This must come after the Ingester changes above, because each of them sets
                // ConfigChanged through ingester_PropertyChanged.
                Program.Options.ConfigChanged = false;
            }
            else
            {
                //Clear any errors we might have left around
                errorProviderMain.SetError(checkBoxQsfPassFirst, string.Empty);

                //revert the Ingester settings to historical values
                Ingester.IngestType = AdScanPrevIngester.IngestType;
                Ingester.StackClone = AdScanPrevIngester.StackClone;
                Ingester.CloneOnlyStats = AdScanPrevIngester.CloneOnlyStats;
                Ingester.AddAsStackTop = AdScanPrevIngester.AddAsStackTop;
                // Setting this to null makes the getter fall back to the live Ingester until the
                // next snapshot is taken.
                AdScanPrevIngester = null;

                comboProfiles.Enabled = true;
                textBoxProfileExtension.Text = NewExtension;
                ingesterOptionsPanel.Enabled = true;

                Program.Options.ConfigChanged = AdScanPrevConfigChanged;
            }
        }
        /// <summary>
        /// A simple wrapper for CheckProcessReady(bool)
        /// </summary>
        private bool CheckProcessReady()
        {
            return CheckProcessReady(false);
        }
        /// <summary>
        /// Checks whether the form is ready to process.
        /// </summary>
        /// <param name="hideErrors">if set to <c>true</c> [hide errors].</param>
        /// <returns>Returns true of ready, false otherwise.</returns>
        private bool CheckProcessReady(bool hideErrors)
        {
            // Non-short-circuit & is used, so all three conditions are evaluated even when the
            // source name is empty. File.Exists returns false for null or empty input rather than
            // throwing.
            if (!string.IsNullOrEmpty(SourceFilename) &
                File.Exists(SourceFilename) &
                !string.IsNullOrEmpty(NewExtension) //checks for valid extension
                )
            {
                // Profiles whose extension is "elementary" are refused even though the extension
                // itself is valid. This check repeats the one in the NewExtension setter, because
                // the setter does not clear the value.
                if ( NewExtension == "elementary") //all elementary profiles
                {
                    CliParseError = true;
                    CliParseErrorMessage = "Invalid --profile provided to process (elementary profiles cannot be used).  AutoRun is disabled.";

                    errorProviderMain.SetError(comboProfiles, "Please choose a valid profile to use (elementary profiles cannot be used).");
                    comboProfiles.Focus();
                    return false;
                }
                else
                {
                    // A side effect of the readiness check: OutputFile is fixed to the next free
                    // name here, so each successful check can pick a new name if earlier files now
                    // exist.
                    OutputFile = new FileInfo(AvailableNewFilename);
                    return true;
                }
            }
            else
            {
                if (!hideErrors)
                {
                    // Only the first failing condition is reported, in the order: no source,
                    // missing file, bad profile.
                    if (string.IsNullOrEmpty(SourceFilename))
                    {
                        CliParseError = true;
                        CliParseErrorMessage = "No --source file provided to process.  AutoRun is disabled.";

                        errorProviderMain.SetError(comboSource, "Please provide a new file to process.");
                        comboSource.Focus();
                    }
                    else if (!File.Exists(SourceFilename))
                    {
                        CliParseError = true;
                        CliParseErrorMessage = "The --source file does not exist on disk.  AutoRun is disabled.";

                        errorProviderMain.SetError(comboSource, "Source file must exist on disk.");
                        comboSource.Focus();
                    }
                    else
                    {
                        CliParseError = true;
                        CliParseErrorMessage = "Invalid --profile provided to process.  AutoRun is disabled.";

                        errorProviderMain.SetError(comboProfiles, "Please choose a valid profile to use.");
                        comboProfiles.Focus();
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Runs the processor.  This method will flip to the correct part depending on the mode the Ingester is set for.
        /// </summary>
        private void RunProcessor()
        {
            // Settings are offered for saving before every run. SaveUserSettings returns straight
            // away in autorun mode, so unattended runs never prompt.
            SaveUserSettings();

            if (CheckProcessReady())
            {
                // Status must be Processing before the worker starts, so the controls are locked
                // and the tray balloon can name the output.
                Status = Statuses.Processing;

                //Second pass Auto Profile detection override (if Auto Profile is enabled)
                if (VRD.AutoProfileEnabled & SelectedProfile.AutoProfile)
                {
                    VRD.AutoProfileH264Type = Program.Options.AutoProfileH264Type;

                    VRD.Profile autoProfile = VRD.FindAutoProfile(SourceFilename);
                    if (autoProfile != null)
                    {
                        NewExtension = autoProfile.Extension;
                        OutputFile = new FileInfo(AvailableNewFilename);
                    }
                    else
                    {
                        // No auto profile for the source is treated as fatal. The exception leaves
                        // Status at Processing, because it was set just above.
                        throw new InvalidOperationException("Unable to load Auto Profile for this source file: " + SourceFilename);
                    }
                }

                //log the config data
                SimpleLogger.Instance.Info("Processing file with VideoReDo:");
                SimpleLogger.Instance.Info("  Source File: " + SourceFilename);
                SimpleLogger.Instance.Info("  Destination File: " + OutputFile.FullName);
                SimpleLogger.Instance.Info("  VRD Profile: " + SelectedProfile.Name);
                SimpleLogger.Instance.Info("  QSF Pass Enabled: " + Program.Options.QsfFirstMode.ToString());
                SimpleLogger.Instance.Info("  AdScan Mode Enabled: " + AdScanMode.ToString());

                BackgroundWorker interfaceWorker = new BackgroundWorker();
                interfaceWorker.WorkerSupportsCancellation = true;
                interfaceWorker.WorkerReportsProgress = true;

                interfaceWorker.DoWork += new DoWorkEventHandler(processorWorker_DoWork);
                interfaceWorker.ProgressChanged += new ProgressChangedEventHandler(processorWorker_ProgressChanged);
                interfaceWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processorWorker_RunWorkerCompleted);

                // Keep a reference to the worker so CancelProcessor can reach it. On the second
                // QSF pass this is replaced with the new worker.
                VrdWorker = interfaceWorker;

                interfaceWorker.RunWorkerAsync();

                //At this point we wait... until we get a callback from the background worker
            }
        }

        /// <summary>
        /// These counters are static, so they outlive a single run. FinishVRDQsfMode resets
        /// VrdProgressCounter to 0 before the second pass, so the drop back to low percentages is
        /// not taken as a loop. VrdProgressLoops is never reset.
        /// </summary>
        private static int VrdProgressCounter;
        private static int VrdProgressLoops;
        /// <summary>
        /// Reports the VRD processing progress to the UI in a background thread.
        /// </summary>
        /// <param name="worker">The background worker object.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void ReportVRDProgress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // The loop polls until neither output nor scan is running. The start calls in DoWork
            // return before the work ends, so this loop is what keeps the worker alive for the
            // whole job.
            while (VRD.Instance.IsOutputInProgress() || VRD.Instance.IsScanInProgress())
            {
                if (worker.CancellationPending)
                {
                    SimpleLogger.Instance.Info("Cancel request received.  Waiting for VideoReDo to abort...");

                    VRD.Instance.AbortOutput();
                    int counter = 0;

                    while (VRD.Instance.IsOutputInProgress())
                    {
                        System.Threading.Thread.Sleep(1000);
                        counter++;

                        // Wait at most 30 one-second polls for the abort to take effect. After
                        // that, give up and continue with the cancel.
                        if (counter >= 30) //30 seconds
                            break;
                    }

                    // One more second of grace after the abort before checking whether the partial
                    // output can be removed.
                    System.Threading.Thread.Sleep(1000);

                    //delete the output file since the pass was cancelled.
                    FileInfo fileToDelete = e.Result as FileInfo;
                    if (!VRD.Instance.IsOutputInProgress() && fileToDelete != null)
                    {
                        fileToDelete.Delete();
                    }

                    // Setting e.Cancel makes RunWorkerCompleted report Cancelled, which makes
                    // processorWorker_RunWorkerCompleted pass a null file and cancelled=true to
                    // FinishVRDProcessor.
                    e.Cancel = true;
                    SimpleLogger.Instance.Info("Processing Cancelled.");
                    return; //exit the method cleanly.
                }
                else
                {
                    // Poll every 2 seconds. Progress is reported as a whole percentage, for
                    // example 47.6 becomes 48 through Convert.ToInt32 rounding; a value over 100
                    // (which VideoReDo can report) as 100, the progress bar's maximum.
                    System.Threading.Thread.Sleep(2000); //2 seconds

                    if (VRD.Instance.IsOutputInProgress())
                    {
                        //Report back Processing output progress
                        double progress = VRD.Instance.OutputPercentComplete;
                        worker.ReportProgress(Math.Min(Convert.ToInt32(progress), 100));
                    }
                    else if (AdScanMode && VRD.Instance.IsScanInProgress())
                    {
                        int totalDurationMillisec = (Convert.ToInt32(VRD.Instance.GetProgramDuration()) * 10);
                        int cursorTimeMillisec = VRD.Instance.GetCursorTimeMsec();
                        int scanProgress = (cursorTimeMillisec / totalDurationMillisec);

                        if (scanProgress < 100)
                        {
                            worker.ReportProgress(scanProgress);
                        }
                        else
                        {
                            worker.ReportProgress(100);
                        }
                    }
                }
            }
        }

        private bool CheckVRDLooping(int currentProgress)
        {
            // A progress value lower than the last one seen counts as the output progress wrapping
            // around. Equal values are not a loop.
            if (currentProgress < VrdProgressCounter)
            {
                SimpleLogger.Instance.Warn("VideoReDo Output Progress seems to be looping.  This may indicate a problem with the source file.");
                SimpleLogger.Instance.Warn("  Current Loop Counter: " + (VrdProgressLoops + 1).ToString() + " (Max 2)");

                // Only the second backward jump in progress aborts. The first jump only bumps
                // VrdProgressLoops from 0 to 1 and re-bases the counter, so with progress 40, 80,
                // 10, 60, 5 the drop to 10 is tolerated and the drop to 5 returns true.
                if (VrdProgressLoops > 0) //Already looped twice
                {
                    return true;
                }

                VrdProgressLoops++;
                VrdProgressCounter = currentProgress;

                return false;
            }

            // Remember every reported value, so the next report is compared against the most
            // recent one rather than the peak.
            VrdProgressCounter = currentProgress;
            return false;
        }

        /// <summary>
        /// Processes the VideoReDo Background thread result (which contains the ad-cleared file on disk).
        /// </summary>
        /// <param name="finishedFile">The finished file.</param>
        /// <param name="cancelled">if set to <c>true</c> processing by VideoReDo was cancelled.</param>
        /// <returns>Setting showOutputDialog to true will show the remaining GUI processing element (IngestMode or Final Output merging)</returns>
        private bool FinishVRDProcessor(FileInfo finishedFile, bool cancelled)
        {
            // QsfPassComplete can only go from false to true, so after the first pass this
            // dispatch always moves on to the AdScan or normal finish for the rest of this form's
            // life. An AdScan run makes no QSF pass (DoWork tests AdScan first), so its result
            // goes to the AdScan finish.
            if (Program.Options.QsfFirstMode && !QsfPassComplete && !AdScanMode)
            { 
                return FinishVRDQsfMode(finishedFile, cancelled);
            }
            else if (AdScanMode)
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
            // The pause gives the external program time to release the output before it is closed
            // and quit and the file is checked on disk.
            System.Threading.Thread.Sleep(2000);
            VRD.Instance.Close();
            VRD.QuitVRD();

            //refresh the output file object
            OutputFile.Refresh();

            //If we are cancelled we must have not detected it above.  Fail out.
            if (!OutputFile.Exists | cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + OutputFile.FullName);

                Status = Statuses.Failed;

                //Cleanup tempfolder from QSFPass if completed (won't run unless QSFMode)
                if (Program.Options.QsfFirstMode & QsfPassComplete)
                {
                    Program.Options.DeleteTempFolder();
                }

                return false;
            }
            else
            {
                if (Program.Options.RunIngester)
                {
                    //Continue to Run the Ingester
                    RunIngester(finishedFile);

                    return true;
                }
                else
                {
                    SimpleLogger.Instance.Info("Ingesting disabled.  Processing Complete.");

                    Status = Statuses.Completed;
                    
                    return true;
                }
            }
        }
        /// <summary>
        /// On success this does not finish the job. It re-enters RunProcessor for the second pass,
        /// which starts a new worker while the current one's completion handler is still running.
        /// </summary>
        private bool FinishVRDQsfMode(FileInfo finishedFile, bool cancelled)
        {
            System.Threading.Thread.Sleep(2000);
            VRD.Instance.Close();
            if (finishedFile != null) { finishedFile.Refresh(); }

            //If we are cancelled we must have not detected it above.  Fail out.
            if (finishedFile == null || !finishedFile.Exists || cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo QSF Processing Failed.  QSF File does not exist or was cancelled: " + OutputFile.FullName);

                Status = Statuses.Failed;

                return false;
            }
            else
            {
                //We are going to leave the tempfolder intact in this case, so the QSF file can properly load

                //open the qsf output file into VRD (has to happen synchronously)
                VRD.OpenFileIfNotOpen(finishedFile, false);

                //Flag this property for later
                QsfPassComplete = true;

                SimpleLogger.Instance.Info("QSF Pass Completed.  Restarting Processor for second pass.");

                //Reset the loop check
                VrdProgressCounter = 0;

                //Spawn off The Processor 
                RunProcessor();
                
                return true;
            }
        }
        /// <summary>
        /// AdScan has a two-step finish. The scan result passed in is saved as a project file at
        /// OutputFile's path, and that project file, not the scan result, is what gets ingested.
        /// </summary>
        private bool FinishVRDAdScanMode(FileInfo finishedFile, bool cancelled)
        {
            if (finishedFile == null | cancelled)
            {
                SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + OutputFile.FullName);

                Status = Statuses.Failed;
                
                return false;
            }
            else
            {
                // OutputFile already ends in .VPrj, because NewExtension always returns "VPrj"
                // while AdScan mode is on.
                FileInfo vPrjFile = VRD.SaveProjectFile(finishedFile, OutputFile.FullName);
                vPrjFile.Refresh();

                if (vPrjFile.Exists)
                {
                    VRD.Instance.Close();

                    if (Program.Options.RunIngester)
                    {
                        //Continue to Run the Ingester
                        RunIngester(vPrjFile);

                        return true;
                    }
                    else
                    {
                        SimpleLogger.Instance.Info("Ingesting disabled.  Processing Complete.");
                        Status = Statuses.Completed;
                        
                        return true;
                    }
                }
                else
                {
                    SimpleLogger.Instance.Error("VideoReDo Processing Failed.  New File does not exist or was cancelled: " + OutputFile.FullName);

                    Status = Statuses.Failed;

                    return false;
                }
            }
        }
        /// <summary>
        /// Cancels the processor.
        /// </summary>
        private void CancelProcessor()
        {
            //Turn off automatic behaviors
            Program.Options.AutoRunOptions.AutoRun = false;
            // Auto-exit is cleared, so a cancelled run leaves the window open.
            Program.Options.AutoRunOptions.AutoExit = false;

            // The cancel only requests it. ReportVRDProgress sees CancellationPending on its next
            // poll, up to 2 seconds later.
            if (VrdWorker != null && VrdWorker.IsBusy)
            {
                VrdWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Runs the ingester object.  If the background thread succeeds, allow the UI to proceed to final auto-exit handling.
        /// </summary>
        /// <param name="newFile">The processed and ready for ingesting file.</param>
        private void RunIngester(FileInfo newFile)
        {
            SimpleLogger.Instance.Info("Ingesting file into MC.");

            Status = Statuses.Ingesting;

            // AdScan passes the project file here, so OutputFile is switched to it before the
            // Ingester reads the name.
            if (OutputFile != newFile) { OutputFile = newFile; }

            Ingester.SourceString = SourceFilename;

            Ingester.NewString = OutputFile.FullName;

            // A .vprj source has a different file type from its output, so type matching is turned
            // off for the ingest.
            if (Path.GetExtension(Ingester.SourceString).ToLower() == ".vprj")
            {
                Ingester.OverrideTypeMatching = true;
            }

            //Output DEBUG lines here
            SimpleLogger.Instance.Info("Ingester Ready to Process:");
            SimpleLogger.Instance.Info("  Ingester Mode: " + Ingester.Mode.ToString());
            SimpleLogger.Instance.Info("  Ingester Type: " + Ingester.IngestType.ToString());
            SimpleLogger.Instance.Info("  Source: " + Ingester.SourceString);
            
            //Format NEW line to account for No Interaction mode (PassThroughMode)
            if (!string.IsNullOrEmpty(Ingester.NewString))
            {
                SimpleLogger.Instance.Info("  New: " + Ingester.NewString);
            }

            SimpleLogger.Instance.Info("Launching Ingester...");

            //Register for async events
            InitializeIngesterEvents();

            //Begin the async ingest process
            Ingester.IngestAsync();
        }
        /// <summary>
        /// Initializes the events for the asynchronous ingester.
        /// </summary>
        private void InitializeIngesterEvents()
        {
            // A new handler is added on every RunIngester call, so repeated runs on the same
            // Ingester would each add another handler.
            Ingester.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Ingester_RunWorkerCompleted);
        }
        /// <summary>
        /// Handles the RunWorkerCompleted event of the ingester component.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        void Ingester_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Ingester.Status == Ingester.Statuses.Completed)
            {
                Status = Statuses.Completed;
            }
            else
            {
                Status = Statuses.Failed;
            }

            SimpleLogger.Instance.Info("Ingest Completed: " + Status.ToString());
        }
        #endregion
        #region Background Worker Methods
        /// <summary>
        /// Handles the DoWork event of the interfaceWorker control.  This is where the actual processing of the GUI is handled.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void processorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // The order of these branches matters. AdScan is tested before QSF, so a QSF pass
            // never runs in AdScan mode, which matches the warning given at parse time and in the
            // checkbox.
            if (AdScanMode)
            {
                e.Result = VRD.RunAdScan(SourceFilename, Program.Options.AdScanAutoCut, false);
            }
            
            //Always run this FIRST if QSFMode is enabled
            else if (Program.Options.QsfFirstMode & !QsfPassComplete)
            {
                e.Result = VRD.SaveQSFFile(SourceFilename, QsfFilename);
            }
            
            //Then do the normal pass if we were not run in the above conditional
            else if (!Program.Options.QsfFirstMode)
            {
                e.Result = VRD.SaveWithVRD(SourceFilename, OutputFile.FullName, SelectedProfile);
            }

            //Then, if we are in QSFMode again, do the normal pass.  But this is the second run.
            else if (Program.Options.QsfFirstMode & QsfPassComplete)
            {
                e.Result = VRD.SaveWithVRD(QsfFilename, OutputFile.FullName, SelectedProfile);
            }
            //Else some logic not anticipated is wrong
            else
            {
                throw new InvalidOperationException("Cannot run Normal VideoReDo processing when in QSF Mode until the QSF pass has completed!");
            }

            //If we get here we can report on the output progress until it is complete
            ReportVRDProgress(worker, e);
        }

        /// <summary>
        /// Handles the ProgressChanged event of the interfaceWorker_DoWork control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void processorWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This runs on the UI thread through ReportProgress, so the loop counters are only
            // touched from one thread.
            if (CheckVRDLooping(e.ProgressPercentage))
            {
                SimpleLogger.Instance.Error("Problem detected with VideoReDo Processing (exceeded maximum progress loops).  Cancelling...");
                (sender as BackgroundWorker).CancelAsync(); //Will result in a FAIL state

                //Set the fail state now anyway since VRD wont' be able to do it
                Status = Statuses.Failed;
            }
            else
            {
                //Update the Processing output percentage
                progressBarProcess.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the interfaceWorker_DoWork control.  This is where we pick up after processing has been FinishVRDProcessor()
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void processorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A crash in the worker is rethrown on the UI thread here, so no finish routine runs
            // and Status stays at Processing.
            if (e.Error != null)
            {
                throw new InvalidOperationException("VideoReDo Background Thread crashed with this error: " + e.Error.Message, e.Error);
            }

            {
                FileInfo result = null;

                // A cancelled worker leaves result null, so each finish routine sees a missing
                // file as well as the cancelled flag.
                if (!e.Cancelled) //false except when do exception is thrown
                {
                    if (e.Result != null)
                    {
                        // The as operator is used because e.Result may be null or a different
                        // type. A direct cast would throw instead of giving null.
                        result = e.Result as FileInfo; //would fail with just a cast!
                    }
                }

                //Handle completion and errors in the next step
                if (FinishVRDProcessor(result, e.Cancelled))
                {
                    SimpleLogger.Instance.Info("VideoReDo Processing Completed.");
                }
                else
                {
                    SimpleLogger.Instance.Error("VideoReDo Processing was not successful.");
                }

                //Shut down the async interface worker.
                BackgroundWorker worker = sender as BackgroundWorker;
                if (worker != null)
                {
                    worker.Dispose();
                }
            }
        }
        #endregion
        #region Events and Handlers
        /// <summary>
        /// Handles the PropertyChanged event of the ingester object.  Used mainly for updating the UI.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ingester_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IngestType":
                    {
                        Program.Options.ConfigChanged = true;
                        break;
                    }
                case "StackClone":
                    {
                        Program.Options.ConfigChanged = true;
                        break;
                    }
                case "CloneOnlyStats":
                    {
                        Program.Options.ConfigChanged = true;
                        break;
                    }
                case "AddAsStackTop":
                    {
                        Program.Options.ConfigChanged = true;
                        break;
                    }
                case "DeleteSource":
                    {
                        Program.Options.ConfigChanged = true;
                        break;
                    }
                default:
                    {
                        return; //nothing known at this point
                    }
            }
        }

        /// <summary>
        /// Handles property changes to this object (used to update UI data pointers)
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void formMain_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Status":
                    {
                        HandleStatusChange();

                        break;
                    }
                case "SelectedProfile":
                    {
                        HandleSelectedProfileChange();

                        break;
                    }
                case "AdScanMode":
                    {
                        AdScanModeSetup(AdScanMode);
                        break;
                    }
                default:
                    {
                        return; //nothing to do yet
                    }
            }
        }

        /// <summary>
        /// Opens the help window in the default web browser
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            Process.Start(HelpURL);
        }

        /// <summary>
        /// Handles the Click event of the buttonExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonProcess control, kicking off the processing engine
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonProcess_Click(object sender, EventArgs e)
        {
            RunProcessor();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxAdScanMode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxAdScanMode_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox caller = (CheckBox)sender;

            // This guard stops a loop between the checkbox and the AdScanMode property, whose
            // change handler can update the checkbox again.
            if (caller.Checked != AdScanMode)
            {
                AdScanMode = caller.Checked;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxQsfPassFirst control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxQsfPassFirst_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox caller = (CheckBox)sender;

            // ConfigChanged is only raised on a real change. The warning marker is refreshed in
            // every case.
            if (caller.Checked != Program.Options.QsfFirstMode)
            {
                Program.Options.QsfFirstMode = caller.Checked;
                Program.Options.ConfigChanged = true;
            }

            if (AdScanMode && Program.Options.QsfFirstMode)
            {
                errorProviderMain.SetError(checkBoxQsfPassFirst, "Warning: The QSF Pass is not performed during AdScan Processing.");
            }
            else
            {
                errorProviderMain.SetError(checkBoxQsfPassFirst, string.Empty);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonVrdSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonVrdSettings_Click(object sender, EventArgs e)
        {
            formVrdSettings settings = new formVrdSettings();

            settings.Show();
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelProcessor();

            //Grey it out after we do the cancel call, so one can't keep hitting it
            buttonCancel.Enabled = false;
            cancelQueueToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Handles the Click event of the buttonSourceBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSourceBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            //Setup the open file dialog box
            if (Program.Options.LastSourceDirectory != null && Program.Options.LastSourceDirectory.Exists)
            {
                openFileDialog.InitialDirectory = Program.Options.LastSourceDirectory.FullName;
            }
            else
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.Title = "Select Source File";

            if (openFileDialog.ShowDialog() == DialogResult.OK && File.Exists(openFileDialog.FileName))
            {
                Program.Options.LastSourceDirectory = new DirectoryInfo(Path.GetDirectoryName(openFileDialog.FileName));
                if (!string.IsNullOrEmpty(Program.Options.LastSourceDirectory.FullName))
                {
                    Properties.Settings.Default.LastSourcePath = Program.Options.LastSourceDirectory.FullName;
                    Properties.Settings.Default.Save();
                }

                comboSource.Text = openFileDialog.FileName;
                // Validation is called directly so a browsed file takes effect at once, without
                // waiting for the combo to lose focus.
                comboSource_Validating(null, null);
                comboSource.Focus();
            }
        }

        /// <summary>
        /// Handles the Validating event of the comboSource control.  Used to update and change lots of data.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void comboSource_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Text is trimmed before the existence check, so surrounding spaces do not make a
            // valid path fail.
            comboSource.Text = comboSource.Text.Trim();

            if (!File.Exists(comboSource.Text))
            {
                SourceFilename = null;
                buttonProcess.Enabled = false;
                errorProviderMain.SetError(comboSource, "The Source File must exist on disk.");

                CliParseError = true;
                CliParseErrorMessage = "The source file must exist on disk.";
            }
            else
            {
                if (!comboSource.Items.Contains(comboSource.Text))
                {
                    comboSource.Items.Add(comboSource.Text);
                }

                //We need this to get set, first!
                SourceFilename = comboSource.Text;

                //Give preference to entering a manual filename in the combobox rather than hitting browse
                if (CheckProcessReady())
                {
                    buttonProcess.Enabled = true;
                }

                errorProviderMain.SetError(comboSource, string.Empty);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboProfiles control.  
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null check stops the combo's first selection, caused by binding the DataSource,
            // from counting as a user change. At that point SelectedProfile has not been set yet.
            if (SelectedProfile != null && SelectedProfile != comboProfiles.SelectedItem)
            {
                SelectedProfile = (VRD.Profile)comboProfiles.SelectedItem;
                Program.Options.ConfigChanged = true;
            }
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the checkBoxAutoExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxAutoExit_CheckedChanged(object sender, EventArgs e)
        {
            Program.Options.AutoRunOptions.AutoExit = checkBoxAutoExit.Checked;
            Program.Options.ConfigChanged = true;
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the checkBoxRunIngester control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxRunIngester_CheckedChanged(object sender, EventArgs e)
        {
            Program.Options.RunIngester = checkBoxRunIngester.Checked;
            Program.Options.ConfigChanged = true;
        }

        /// <summary>
        /// Handles the DoubleClick event of the notifyIconMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void notifyIconMain_DoubleClick(object sender, EventArgs e)
        {
            RestoreFromTray();
        }

        /// <summary>
        /// Handles the Click event of the openToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RestoreFromTray();
        }
        /// <summary>
        /// Handles the Click event of the exitToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the Click event of the processQueueToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void processQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunProcessor();
        }

        /// <summary>
        /// Handles the Click event of the cancelQueueToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cancelQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelProcessor();
        }

        /// <summary>
        /// Event handler.  Called by FormMain for: Resize events.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void formMain_Resize(object sender, EventArgs e)
        {
            MinimizeToTray();
        }
        #endregion
        #region Notify Icon Code
        private void MinimizeToTray()
        {
            MinimizeToTray(false);
        }
        private void MinimizeToTray(bool force)
        {
            // Minimising hides the form and shows the tray icon. Restoring happens through the
            // tray icon or its menu.
            if (force || FormWindowState.Minimized == WindowState)
            {
                notifyIconMain.Visible = true;
                notifyIconMain.BalloonTipIcon = ToolTipIcon.Info;

                // The intro balloon is shown only once, and the flag is saved straight away so it
                // never shows again.
                if (Properties.Settings.Default.ShowIntroTooltips)
                {
                    string tipText = Program.AppName + " has been minimized to the System Tray." + Environment.NewLine + Environment.NewLine + "To access the application in the future, you can double-click on the tray icon, or use the right-click context menu.";
                    ShowTrayBalloon(tipText);

                    Properties.Settings.Default.ShowIntroTooltips = false;
                    Properties.Settings.Default.Save();
                }

                Hide();
            }
            else
            {
                notifyIconMain.Visible = false;
            }
        }
        private void RestoreFromTray()
        {
            Visible = true;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
                Activate();
            }
        }
        /// <summary>
        /// Shows a tray balloon notification with a default timeout
        /// </summary>
        /// <param name="message"></param>
        internal void ShowTrayBalloon(string message)
        {
            int defaultSecondsTimeout = 3;
            ShowTrayBalloon(message, defaultSecondsTimeout, ToolTipIcon.Info);
        }
        /// <summary>
        /// Shows a tray balloon notification with a user-defined timeout
        /// </summary>
        /// <param name="message"></param>
        internal void ShowTrayBalloon(string message, int secondsTimeout)
        {
            ShowTrayBalloon(message, secondsTimeout, ToolTipIcon.Info);
        }
        /// <summary>
        /// Shows a tray balloon notification with a default timeout and a user-defined icon
        /// </summary>
        /// <param name="message"></param>
        internal void ShowTrayBalloon(string message, ToolTipIcon icon)
        {
            int defaultSecondsTimeout = 3;
            ShowTrayBalloon(message, defaultSecondsTimeout, icon);
        }
        /// <summary>
        /// Shows a tray balloon notification with a user-defined timeout and a user-defined icon
        /// </summary>
        /// <param name="message"></param>
        internal void ShowTrayBalloon(string message, int secondsTimeout, ToolTipIcon icon)
        {
            // Balloons are skipped while the tray icon is hidden.
            if (notifyIconMain.Visible)
            {
                int millisecondsTimeout = (int)TimeSpanUtil.ConvertSecondsToMilliseconds(secondsTimeout);
                notifyIconMain.ShowBalloonTip(millisecondsTimeout, Program.AppNameText, message, icon);
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        void SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            // PropertyChanged fires only when the value actually changes. The property name comes
            // from the calling member.
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Enums, etc.
        //Local status enum
        internal enum Statuses
        {
            /// <summary>
            /// Failed is negative so it is set apart from the forward stages, which run from 0 to 4
            /// in processing order.
            /// </summary>
            Failed = -1,
            Initializing = 0,
            Ready = 1,
            Processing = 2,
            Ingesting = 3,
            Completed = 4
        }
        #endregion
    }
}
