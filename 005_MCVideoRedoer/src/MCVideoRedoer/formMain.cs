/*
 * Runs one file through VRD from the main window and can then pass the result to an Ingester. The
 * VRD step exports the source, scans it for ads, or first makes a QSF copy, and it runs on a
 * BackgroundWorker. Init applies the stored settings and then the command-line switches, which
 * override them. Once the form is shown, VRD loads in the background, and FinalizeSetup picks a
 * profile and may start the run by itself under AutoRun. Most UI reactions follow one path:
 * SetProperty raises PropertyChanged only on a real change, and formMain_PropertyChanged sends
 * Status, SelectedProfile and AdScanMode to their handlers. A run goes RunProcessor,
 * processorWorker_DoWork with ReportVRDProgress polling, processorWorker_RunWorkerCompleted, one
 * FinishVRD* method and optionally RunIngester, with one QSF pass looping back into RunProcessor,
 * while Program.Options.ConfigChanged and the AutoRun options decide prompts, saving and
 * auto-exit.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using global::MCnet;
using global::MCnet.COM;
using global::MCnet.Legacy;
using static global::MCnet.Legacy.IngestFile;
using global::prirenix.Common.Controls;
using global::prirenix.Common.Logging;
using global::prirenix.Common.Options;
using global::prirenix.Common.Utilities;

using global::VideoReDo;

#endregion

namespace MCVideoRedoer
{
    // ##############################################
    public partial class formMain : Form, INotifyPropertyChanged
    {
        // ###############################
        #region Enums

        internal enum Statuses
        {
            /// <summary>
            /// The status label, the log and the switches in this class use these values by name,
            /// through ToString and comparisons; Initializing is also the value a new _status field
            /// already holds, since it is zero.
            /// </summary>
            Failed = -1,
            Initializing = 0,
            Ready = 1,
            Processing = 2,
            Ingesting = 3,
            Completed = 4
        }

        #endregion Enums


        // ###############################
        #region Variables

        private Statuses _status;
        /// <summary>
        /// Set by any failed command-line check, bad profile or bad source. FinalizeSetup reads it
        /// to cancel AutoRun and show CliParseErrorMessage, which holds the text of the latest
        /// failure.
        /// </summary>
        private bool _cliParseError;
        private string _cliParseErrorMessage;
        private VRDnet.VRD.Profile _selectedProfile;
        /// <summary>
        /// Built lazily by QsfFilename and then kept for the life of the form, so the QSF save and
        /// the second pass use the same temporary file.
        /// </summary>
        private string _qsfFilename;
        /// <summary>
        /// Written directly by SourceFilename and the AdScanMode getter, so that a .VPrj source can
        /// force the mode off.
        /// </summary>
        private bool _adScanMode;
        /// <summary>
        /// Snapshot of the Ingester settings taken when AdScan mode is turned on, and restored and
        /// cleared when it is turned off; null while no snapshot is held.
        /// </summary>
        private Ingester _adScanPrevIngester;

        /// <summary>
        /// Raised by SetProperty with the property's name. The form subscribes to its own event in
        /// Init.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Variables


        // ###############################
        #region Properties

        // ###########################
        #region Processing
        internal Statuses Status
        {
            get { return _status; }
            // Every change goes through SetProperty, so formMain_PropertyChanged runs
            // HandleStatusChange, which updates the controls and may close the form.
            private set { SetProperty( ref _status, value ); }
        }

        /// <summary>
        /// No code in this class sets it back to false, so once any check fails, FinalizeSetup will
        /// not start AutoRun.
        /// </summary>
        internal bool CliParseError 
        {
            get { return _cliParseError; }
            private set { SetProperty( ref _cliParseError, value ); }
        }

        internal string CliParseErrorMessage 
        {
            get { return _cliParseErrorMessage; }
            private set { SetProperty( ref _cliParseErrorMessage, value ); }
        }

        /// <summary>
        /// The worker of the current pass. CancelProcessor uses it, and RunProcessor replaces it on
        /// every pass, including the second QSF pass.
        /// </summary>
        private BackgroundWorker VrdWorker { get; set; }

        internal string SourceFilename
        {
            get { return _sourceFilename; }
            private set
            {
                // Only an existing path is stored. Null, an empty string or a missing file clears
                // the source to null, which CheckProcessReady then reports.
                if ( File.Exists( value ) )
                {
                    //can't use AdScanPass mode with a ProjectFile as input
                    if ( string.Equals( Path.GetExtension( value ), ".VPrj", StringComparison.OrdinalIgnoreCase ) && _adScanMode )
                    {
                        // The name is passed explicitly because SetProperty would otherwise take
                        // the caller's name, SourceFilename, and formMain_PropertyChanged would
                        // not run AdScanModeSetup(false).
                        SetProperty( ref _adScanMode, false, "AdScanMode" );
                    }
                    // Raised as SourceFilename, which formMain_PropertyChanged ignores; the combo
                    // box text is not updated from here.
                    SetProperty( ref _sourceFilename, value );
                }
                else { SetProperty( ref _sourceFilename, null ); }
            }
        }
        private string _sourceFilename;

        internal string AvailableNewFilename
        {
            get
            {
                // With no source there is no output name. CheckProcessReady tests the source
                // before it reads this property.
                if ( string.IsNullOrEmpty( SourceFilename ) )
                {
                    return null;
                }

                // Example: source "C:\rec\show.ts" with extension "mp4" gives the candidate
                // "C:\rec\show.mp4", which NextAvailableFilename turns into a name that does not
                // collide.
                string extension = NewExtension;
                // Profile extensions may arrive with or without the dot: "mp4" becomes ".mp4", and
                // ".mp4" is left as it is.
                if ( StringUtilities.Left( extension, 1 ) != "." )
                {
                    extension = "." + extension;
                }
                string candidate = Path.ChangeExtension( SourceFilename, extension );

                // Evaluated anew on each read. CheckProcessReady and the auto-profile branch of
                // RunProcessor store the result in OutputFile.
                return StringUtilities.NextAvailableFilename( candidate );
            }
        }


        internal VRDnet.VRD.Profile SelectedProfile 
        {
            get { return _selectedProfile; }
            private set
            {
                // A usable profile must have an extension. NewExtension is updated before
                // SetProperty raises SelectedProfile, so handlers of that event already see the
                // new output extension.
                if ( value != null && value.Extension != null )
                {
                    this.NewExtension = value.Extension;
                    this.SetProperty( ref _selectedProfile, value );
                    // Any profile accepted here clears CliSetProfile, including one found from the
                    // --profile switch.
                    Program.Options.CliSetProfile = false;
                }
                else
                {
                    // A null profile or one without an extension lands here, for example when
                    // FindProfile gives null for the --profile name. The fallback also flags a CLI
                    // error, so AutoRun does not start.
                    string message = "Invalid Profile provided. Switching to Profile 1 instead.";
                    SimpleLogger.Instance.Error( message );
                    this.CliParseError = true;
                    this.CliParseErrorMessage = message;
                    // Index 1 is the fixed fallback; without it no profile can be chosen, so the
                    // failure is raised as an exception.
                    var defaultProfile = VRDnet.VRD.FindProfile( index: 1 );
                    if ( defaultProfile == null )
                    {
                        throw new InvalidOperationException( "Fatal Error: VideoReDo has no valid profile at index 1." );
                    }
                    this.NewExtension = defaultProfile.Extension;
                    this.SetProperty( ref _selectedProfile, defaultProfile );
                }
            }
            
        }

        /// <summary>
        /// Set once the QSF file has been made; DoWork and FinishVRDProcessor then take their
        /// second-pass branches. Nothing in this class clears it again.
        /// </summary>
        internal bool QsfPassComplete { get; private set; }

        internal string QsfFilename 
        {
            get
            {
                // Example: a TempFolderName of C:\tmp and one of C:\tmp\ both give C:\tmp\
                // followed by a random Path.GetRandomFileName name and ".ts"; the backslash is
                // added only when it is missing.
                if ( string.IsNullOrEmpty( _qsfFilename ) )
                {
                    if ( Program.Options.TempFolderName.EndsWith( "\\" ) )
                    {
                        _qsfFilename = Program.Options.TempFolderName + Path.GetRandomFileName() + ".ts";
                    }
                    else
                    {
                        _qsfFilename = Program.Options.TempFolderName + "\\" + Path.GetRandomFileName() + ".ts";
                    }
                }
                return _qsfFilename;
            }
        }

        internal bool AdScanMode 
        {
            get
            {
                // Reading this can raise PropertyChanged: a ".VPrj" source, in any case, forces the
                // mode off, which runs AdScanModeSetup(false).
                if ( !string.IsNullOrEmpty( this.SourceFilename ) )
                {
                    if ( string.Equals( Path.GetExtension( this.SourceFilename ), ".VPrj", StringComparison.OrdinalIgnoreCase ) )
                    {
                        if ( _adScanMode )
                        {
                            SetProperty( ref _adScanMode, false );
                        }
                    }
                }
                return _adScanMode; 
            }
            // The setter does no .VPrj check itself. The getter applies that check on the next
            // read, for instance when formMain_PropertyChanged reads the value back for
            // AdScanModeSetup.
            set { SetProperty( ref _adScanMode, value ); } 
        }

        private Ingester AdScanPrevIngester
        {
            // Falls back to the live Ingester when no snapshot is held, so turning AdScan mode off
            // without a snapshot copies the Ingester's settings onto themselves and changes
            // nothing.
            get
            {
                if ( _adScanPrevIngester != null )
                {
                    return _adScanPrevIngester;
                }
                else
                {
                    return this.Ingester;
                }
            }
            set { _adScanPrevIngester = value; }
        }

        /// <summary>
        /// Holds Program.Options.ConfigChanged as it was when AdScan mode was turned on, so that
        /// turning the mode off can put the flag back.
        /// </summary>
        private bool AdScanPrevConfigChanged
        {
            get; set;
        }

        internal string NewExtension
        {
            get
            {
                // While AdScan mode is on, the output is always a project file, whatever profile
                // is selected. _newExtension keeps the profile's value for when the mode is turned
                // off.
                if ( AdScanMode )
                {
                    return "VPrj";
                }
                return _newExtension;
            }
            private set
            {
                // Null, empty, anything containing a space, or any value IsValidFileExtension
                // rejects is stored as null, which makes CheckProcessReady fail. Other values are
                // lower-cased, so "MP4" is stored as "mp4".
                if ( string.IsNullOrEmpty( value ) || value.Contains( " " ) || !StringUtilities.IsValidFileExtension( value, false ) )
                {
                    SetProperty( ref _newExtension, null );
                }
                else
                {
                    SetProperty( ref _newExtension, value.ToLower() );
                }

                // The test runs on the stored, lower-cased value, so "Elementary" is caught too.
                // CheckProcessReady repeats the same rule.
                if ( _newExtension == "elementary" )
                {
                    this.CliParseError = true;
                    this.CliParseErrorMessage = "Invalid --profile provided to process (elementary profiles cannot be used).  AutoRun is disabled.";
                    // The error stays on comboProfiles until a later assignment clears it in the
                    // else branch.
                    this.errorProviderMain.SetError( this.comboProfiles, "Please choose a valid profile to use (elementary profiles cannot be used)." );
                    this.comboProfiles.Focus();
                }
                else
                {
                    this.errorProviderMain.SetError( this.comboProfiles, string.Empty );
                }
            }
        }
        private string _newExtension;

        internal Ingester Ingester
        {
            get { return _ingester; }
            // Assigned only in Init. Later code changes settings on this one object rather than
            // swapping it, so the ingester_PropertyChanged subscription made in SetupIngester
            // stays in place.
            private set { SetProperty( ref _ingester, value ); }
        }
        private Ingester _ingester;

        internal FileInfo OutputFile
        {
            get
            {
                return _outputFile;
            }
            private set
            {
                // A null assignment is ignored and the previous file is kept, so when RunIngester
                // is handed a null file the current output stays.
                if ( value != null )
                {
                    SetProperty( ref _outputFile, value );
                }
            }
        }
        private FileInfo _outputFile;

        #endregion Processing


        // ###########################
        #region General
        internal string HelpURL
        {
            // Opened with Process.Start by buttonHelp_Click.
            get { return @"http://yabb.jriver.com/interact/index.php?topic=76147.msg552751#msg552751"; }
        }

        #endregion General

        #endregion Properties


        // ###############################
        #region Constructors

        public formMain()
        {
            // InitializeComponent must run first, because Init reads and sets the controls it
            // creates.
            InitializeComponent();
            this.Init();
        }

        #endregion Constructors


        // ###############################
        #region Init
        #region Initial Data Loading

        /// <summary>
        /// Load-up the initial application window visual elements and other parts needed to start the processor.
        /// </summary>
        private void Init()
        {
            this.Text = Program.AppNameText;

            //assume we fail first
            Program.ExitType = Program.ExitTypes.Failed;

            // Subscribed before any property is set, so the status, profile and AdScan handlers
            // see every later change, including AdScanMode set by the --adscan switch during
            // ParseCommandLine.
            this.PropertyChanged += formMain_PropertyChanged;

            // SetupIngester wires ingester_PropertyChanged before the stored settings are applied,
            // so loading them can mark ConfigChanged; the end of Init clears the flag again.
            this.Ingester = this.SetupIngester();
           
            // Auto profiles are switched on for VRD here; RunProcessor resolves one for each
            // source file.
            VRDnet.VRD.AutoProfileEnabled = true;
            // Stored defaults load before ParseCommandLine, so command-line switches override
            // them.
            this.LoadUserSettings();
            // A new form already holds Initializing, the zero value, so this assignment raises no
            // PropertyChanged and HandleStatusChange does not run for it.
            this.Status = Statuses.Initializing;
            this.SetupToolTips();
            // Can end the process through --help. It sets SourceFilename, AdScanMode and the
            // Ingester flags before the panels below are bound to them.
            this.ParseCommandLine();
            // LoadIngesterSettings() is called by LoadUserSettings()

            if ( this.CliParseError )
            {
                SimpleLogger.Instance.Error( this.CliParseErrorMessage );
            }

            this.ingesterOptionsPanel.PanelTitleText = "Ingester Options";
            // The panel is bound to the same Ingester object the command line has just adjusted,
            // so it shows those values.
            this.ingesterOptionsPanel.Ingester = this.Ingester;
            
            // Setting the check boxes fires their changed handlers where the value differs, and
            // those handlers mark ConfigChanged.
            this.ShowGlobalOptions();

            // Clears whatever loading, parsing and ShowGlobalOptions marked, so only changes the
            // user makes later lead to the prompt in SaveUserSettings.
            Program.Options.ConfigChanged = false;

            if ( Program.Options.AutoRunOptions.RunMinimized && Program.Options.AutoRunOptions.AutoRun )
            {
                // Minimizing raises Resize, and MinimizeToTray then hides the window into the
                // tray.
                this.WindowState = FormWindowState.Minimized;
            }
        }

        
        private void SetupLogBox()
        {
            // Switches the log box to a monospaced font and points the SimpleLogger at it, so
            // later log lines appear in the form.
            this.textBoxTemp.Font = new Font( FontFamily.GenericMonospace, 10f );
            SimpleLogger.Instance.ActivateSimpleFormControlLogger( this.textBoxTemp );
        }

        private Ingester SetupIngester()
        {
            Ingester result = new Ingester();

            // Every property change on the new Ingester reaches ingester_PropertyChanged, which
            // marks ConfigChanged for the settings properties and continues ingesting on status
            // changes.
            result.PropertyChanged += ingester_PropertyChanged;

            return result;
        }


        /// <summary>
        /// Loads the Application, Ingester and VRD settings from the user profile.
        /// </summary>
        private void LoadUserSettings()
        {
            // Program.Options loads first, and then the Ingester is configured from
            // Properties.Settings.
            Program.Options.LoadSettings();
            this.LoadIngesterSettings();

            //all done, save everything to disk for next time
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Load the Ingester-specific settings from the user profile.
        /// </summary>
        private void LoadIngesterSettings()
        {
            // Enforce specific Ingester Mode
            this.Ingester.Mode = IngestModes.Standard;

            // A stored int that names an IngestTypes member is applied. One that names none is
            // overwritten with the Ingester's current type, so the Save that follows writes a
            // valid value.
            if ( Enum.IsDefined( typeof( IngestTypes ), Properties.Settings.Default.IngestType ) )
            {
                this.Ingester.IngestType = ( IngestTypes )Properties.Settings.Default.IngestType;
            }
            else
            {
                //short-circuit as a way to let the Ingester detect its own type
                Properties.Settings.Default.IngestType = System.Convert.ToInt32( this.Ingester.IngestType );
            }

            // Each stored flag is copied as it is. For any value that differs, the Ingester's
            // PropertyChanged marks ConfigChanged, which Init clears later.
            this.Ingester.StackClone = Properties.Settings.Default.StackClone;
            this.Ingester.CloneOnlyStats = Properties.Settings.Default.CloneOnlyStats;
            this.Ingester.AddAsStackTop = Properties.Settings.Default.AddAsStackTop;

            this.Ingester.DeleteSource = Properties.Settings.Default.DeleteSource;

            // Ignore the SourceType setting and use Single by default.
            //   (This enforces simplicity.  If the user knows what this setting is, he can pass it in from the command-line.)
            this.Ingester.SourceType = Ingester.SourceTypes.Single;
        }

        /// <summary>
        /// Save the User settings back to the User Profile for next time.
        /// </summary>
        private void SaveUserSettings()
        {
            // Nothing is saved unless something has marked ConfigChanged since Init cleared it:
            // the option handlers, the Ingester settings or a profile pick.
            if ( Program.Options.ConfigChanged )
            {
                //if we're in AutoRun mode, we don't want to prompt the user, nor save the defaults
                if ( Program.Options.AutoRunOptions.AutoRun )
                {
                    // Returns with ConfigChanged still set, so no prompt appears while AutoRun is
                    // on.
                    return;
                }

                // Cleared before the prompt, so a No answer also keeps the question from coming
                // back on the next call, such as the one at close after RunProcessor has already
                // asked.
                Program.Options.ConfigChanged = false;

                DialogResult choice = MessageBox.Show( "Configuration Changed:" + Environment.NewLine
                                                            + "Do you want to save the current configuration as the new defaults?"
                                                     , "Save Defaults?"
                                                     , MessageBoxButtons.YesNo
                                                     , MessageBoxIcon.Question );
                if ( choice == DialogResult.No )
                {
                    return;
                }

                SimpleLogger.Instance.Info( "Saving current settings as new defaults." );
                SimpleLogger.Instance.Info( "To alter defaults again, simply open MCVideoRedoer again and set new settings." );

                // Options, Ingester flags and the profile index are all written before the single
                // Save below.
                Program.Options.SaveSettings();
                this.SaveIngesterSettings();
                
                // No profile is selected before VideoReDo has loaded; the stored index then stays.
                if ( this.SelectedProfile != null )
                {
                    Properties.Settings.Default.LastProfileIndex = this.SelectedProfile.Index;
                }

                //all done, save everything to disk for next time
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Save the Ingester-specific settings to the User Profile.
        /// </summary>
        private void SaveIngesterSettings()
        {
            // The enum is stored as its int value, which LoadIngesterSettings checks with
            // Enum.IsDefined when reading it back.
            Properties.Settings.Default.IngestType = ( int )this.Ingester.IngestType;
            Properties.Settings.Default.StackClone = this.Ingester.StackClone;
            Properties.Settings.Default.CloneOnlyStats = this.Ingester.CloneOnlyStats;
            Properties.Settings.Default.AddAsStackTop = this.Ingester.AddAsStackTop;
            Properties.Settings.Default.DeleteSource = this.Ingester.DeleteSource;
        }

        #endregion Initial Data Loading


        // ###################################
        #region CLI Parsing

        /// <summary>
        /// Parse the command-line if any switches are provided. Display output to the SimpleLogger if ready, or to the internal
        /// debug textbox otherwise.
        /// </summary>
        private void ParseCommandLine()
        {
            // Flag switches (no '=') pass a non-null value when present, and the "name-" form
            // passes null, so each flag here can only turn an option on. A switch with '=' needs a
            // value, or Mono.Options throws OptionException, which is caught below. The lambdas
            // run during Parse, in command-line order.
            bool showHelp = false;
            Mono.Options.OptionSet o = 
                new Mono.Options.OptionSet
                {
                    { "s|source=", "the source filename (must be a full filename) to process.",
                        v => 
                        {
                            if ( !string.IsNullOrEmpty( v ) )
                            {
                                this.SourceFilename = v; 
                            }
                        }   
                    },

                    { "p|profile=", "the name of the VideoReDo Profile to use for processing.",
                        v => 
                        {
                            if ( !string.IsNullOrEmpty( v ) )
                            {
                                Program.Options.CliSetProfile = true;
                                Program.Options.CliProfileName = v; 
                            }
                        }
                    },

                    { "qsffirst", "run a QSF pass first before running the regular processing routine.",
                        v => 
                        { 
                            if ( v != null )
                            {
                                Program.Options.QsfFirstMode = true;
                            }
                        }
                    },

                    { "adscan", "run in AdScan Pass Mode instead of the normal Video Export mode.",
                        v =>
                        {
                            if ( v != null )
                            {
                                this.AdScanMode = true;
                            }
                        }
                    },

                    { "t|type=", "the Ingest Type (Clone, Stack, or Replace) to use.",
                        v => 
                        {
                            this.Ingester.IngestType = this.ParseIngestType( typeString: v );
                        }
                    },

                    { "stackclone", "Clone source metadata (for Stack IngestType).",
                        v =>
                        {
                            if ( v != null )
                            {
                                this.Ingester.StackClone = true;
                            }
                        }
                    },

                    { "cloneonlystats", "Clone only stats when cloning metadata.",
                        v =>
                        {
                            if ( v != null )
                            {
                                this.Ingester.CloneOnlyStats = true;
                            }
                        }
                    },

                    { "stacktop", "Add new file as stack top (for Stack IngestType).",
                        v =>
                        {
                            if ( v != null )
                            {
                                this.Ingester.AddAsStackTop = true;
                            }
                        }
                    },

                    { "deletesource", "Delete the original source file from disk when finished.",
                        v =>
                        {
                            if ( v != null )
                            {
                                this.Ingester.DeleteSource = true;
                            }
                        }
                    },

                    { "e|autoexit", "automatically exit after running.  This option is ignored if an error occurs and the relevant preference is set.",
                        v => 
                        { 
                            if ( v != null )
                            {
                                Program.Options.AutoRunOptions.AutoExit = true;
                            }
                        } 
                    },

                    { "a|autorun", "automatically run the processor.",
                        v => 
                        { 
                            if ( v != null )
                            {
                                Program.Options.AutoRunOptions.AutoRun = true;
                            }
                        }
                    },

                    { "runmin", "start up minimized.  This has no effect if autorun is not also set.",
                        v => 
                        { 
                            if ( v != null )
                            {
                                Program.Options.AutoRunOptions.RunMinimized = true;
                            } 
                        } 
                    },

                    { "h|help", "show the help dialog.",
                      v => 
                      {
                          showHelp = v != null;
                      } 
                    },
                };

            // Parse the provided options
            List<string> extraArgs;
            // GetCommandLineArgs includes the program path as its first entry, which the next step
            // removes.
            List<string> args = System.Environment.GetCommandLineArgs().ToList();

            // Strip the executable name from the args (.Net always includes it)
            if ( args != null && args.Count > 0 )
            {
                args.RemoveAt( 0 );

                //just run if nothing is provided
                if ( args.Count == 0 )
                {
                    // With no switches the method returns here, before the help, leftover-argument
                    // and QSF/AdScan checks.
                    return; 
                }
            }

            try
            {
                // Parse runs each matching lambda and returns the arguments it did not recognise.
                extraArgs = o.Parse( args );
            }
            catch ( Mono.Options.OptionException ex )
            {
                StringBuilder errors = new StringBuilder( "Command Line Error" + Environment.NewLine );
                errors.AppendLine( "  Parsing Error:" );
                errors.AppendLine( "  " + ex.Message );
                errors.AppendLine( "  AutoRun will be disabled." );

                // Like unrecognised arguments, this only sets CliParseError. FinalizeSetup then
                // turns AutoRun off and shows this message.
                this.CliParseError = true;
                this.CliParseErrorMessage = errors.ToString();
                // Set to null so the leftover-argument block below is skipped and the parse error
                // message is the one that stays.
                extraArgs = null;
            }

            if ( showHelp )
            {
                // ShowHelp ends the process, so nothing after this runs when --help is given.
                this.ShowHelp( o );
            }

            // extraArgs will be non-empty if there were extra options provided.
            if ( extraArgs != null && extraArgs.Count > 0 )
            {
                // Any leftover token, such as a bare filename given without --source, is listed.
                // This overwrites an earlier CliParseErrorMessage, for example one from
                // ParseIngestType.
                StringBuilder errors = new StringBuilder( "Command Line Error" + Environment.NewLine );
                errors.AppendLine( "  Unrecognized Command Line Options Provided:" );
                foreach ( string s in extraArgs )
                {
                    errors.AppendLine( "  " + s );
                }
                errors.AppendLine( "  AutoRun will be disabled." );

                this.CliParseError = true;
                this.CliParseErrorMessage = errors.ToString();
            }

            // Both modes may be set together. AdScan is checked first in DoWork and
            // FinishVRDProcessor, so the QSF pass is skipped and only this warning is logged.
            if ( Program.Options.QsfFirstMode && this.AdScanMode )
            {
                SimpleLogger.Instance.Warn( "The QSF Pass is not performed during AdScan Processing." );
            }
        }

        /// <summary>
        /// Builds the usage text from the option descriptions, shows it in a modal dialog and then
        /// ends the process with exit code 1.
        /// </summary>
        private void ShowHelp( Mono.Options.OptionSet p )
        {
            SimpleLogger.Instance.Info( "Showing command line Help Message and exiting." );
            StringBuilder helpMessage = new StringBuilder();
            helpMessage.AppendLine( Program.AppNameText + " Command Line Help" );
            helpMessage.AppendLine();
            helpMessage.AppendLine( "Usage:" );
            helpMessage.AppendLine( "Process a recording with VideoReDo using the chosen Profile, then ingest the output into Media Center." );
            helpMessage.AppendLine();
            helpMessage.AppendLine( "Options:" );

            StringWriter sw = new StringWriter();
            // WriteOptionDescriptions writes each option's prototype and description in the order
            // they were added to the set.
            p.WriteOptionDescriptions( sw );
            helpMessage.Append( sw );

            prirenix.Utilities.Controls.formCommandHelp helpForm = new prirenix.Utilities.Controls.formCommandHelp();
            helpForm.HelpContents = helpMessage;
            helpForm.ShowDialog();

            Environment.Exit( 1 );
        }

        private IngestTypes ParseIngestType( string typeString )
        {
            try
            {
                // Enum.Parse is case-sensitive here, so "stack" fails while "Stack" parses. Any
                // failure keeps the current type and sets CliParseError.
                return ( IngestTypes )Enum.Parse( typeof( IngestTypes ), typeString );
            }
            catch
            {
                SimpleLogger.Instance.Error( "Command Line Error: Invalid IngestType provided: " + typeString );
                SimpleLogger.Instance.Error( "  AutoRun will be disabled." );
                this.CliParseError = true;
                this.CliParseErrorMessage = "Command Line Error: Invalid IngestType provided: " + typeString + Environment.NewLine + "  AutoRun will be disabled.";
                
                // Returning the current type makes an invalid --type change nothing but the error
                // flag and message.
                return this.Ingester.IngestType;
            }
        }

        #endregion CLI Parsing


        // ##################################
        #region Interface

        /// <summary>
        /// Show all the user preferences that affect how MCVideoRedoer will work.  Used at startup after loading and initial setup.
        /// </summary>
        private void ShowGlobalOptions()
        {
            // Setting Checked fires the CheckedChanged handler when the value differs; that
            // handler writes back the same option and marks ConfigChanged.
            this.checkBoxRunIngester.Checked = Program.Options.RunIngester;
            this.checkBoxAutoExit.Checked = Program.Options.AutoRunOptions.AutoExit;
            // Its handler compares with QsfFirstMode first, so this assignment does not mark
            // ConfigChanged.
            this.checkBoxQsfPassFirst.Checked = Program.Options.QsfFirstMode;
            // Its handler compares with AdScanMode first, so the AdScan setup is not triggered
            // again from here.
            this.checkBoxAdScanMode.Checked = this.AdScanMode;

            // Binds the logger panel to the shared logger options object.
            this.panelLoggerOptionsControl.Options = Program.Options.LoggerOptions;
        }

        /// <summary>
        /// Create and load the Tooltips to all the appropriate controls.
        /// </summary>
        private void SetupToolTips()
        {
            // A new ToolTip replaces the one the designer made. ShowAlways lets tips appear while
            // the form is inactive, and AutomaticDelay sets the related delays from the single 800
            // ms value.
            this.toolTipMain = new ToolTip();
            this.toolTipMain.ShowAlways = true;
            this.toolTipMain.AutomaticDelay = 800;
            
            this.toolTipMain.SetToolTip( this.comboSource, "The file to be processed." );
            this.toolTipMain.SetToolTip( this.comboProfiles, "Choose which VideoReDo Profile you want to use to save the output file." );
            this.toolTipMain.SetToolTip( this.textBoxProfileExtension, "Displays the file type of the currently selected Profile.");
            this.toolTipMain.SetToolTip( this.checkBoxQsfPassFirst, "If enabled, MCVideoRedoer will first do a QSF Pass on the Source File (saving it to a temporary location)."
                                                                    + Environment.NewLine + "And then will do the regular processing using this QSF temp file as the new source." + Environment.NewLine + Environment.NewLine
                                                                    + "Please note that this adds time to the processing and requires additional temporary storage space, but it can" + Environment.NewLine
                                                                    + "solve problems with bad or damaged source files. (The recommendation is to leave this disabled unless required.)" );
            this.toolTipMain.SetToolTip( this.checkBoxAdScanMode, "This enables a special AdScan processing mode of MCVideoRedoer." + Environment.NewLine + Environment.NewLine
                                                                    + "Instead of exporting a video file, it will save a VideoReDo Project file (VPrj) to disk, and then"
                                                                    + Environment.NewLine + "import this file into Media Center (using Stack Mode with Cloning enabled)."
                                                                    + Environment.NewLine + "You can then confirm the located ads at your leisure and then simply reprocess the file through MCVideoRedoer (using the"
                                                                    + Environment.NewLine + "VPrj file as the source this time), and MCVideoRedoer will then export the final file out and remove any marked commercials." );
            this.toolTipMain.SetToolTip( this.buttonVrdSettings, "Advanced MCVideoRedoer Processing settings." );
            this.toolTipMain.SetToolTip( this.checkBoxRunIngester, "Enable MCFileIngester to automatically run after VideoReDo Processing." );
            this.toolTipMain.SetToolTip( this.checkBoxAutoExit, "Automatically exit MCVideoRedoer after completion." );
            this.toolTipMain.SetToolTip( this.buttonProcess, "Run the VideoRedoer!" );
        }

        /// <summary>
        /// Show the source and output settings through the GUI.
        /// </summary>
        private void ShowSources()
        {
            // Called once from formMain_Shown. The source box and browse button are enabled here,
            // while the profile controls wait for FinalizeSetup.
            this.comboSource.Text = this.SourceFilename;
            this.labelSourceBox.Text = "Source File:";
            this.buttonSourceBrowse.Enabled = true;
            this.comboSource.Enabled = true;

            // VRD starts loading only after the window is shown, so the form is already on screen
            // while it loads.
            LoadVRD();
        }

        private void LoadVRD()
        {
            SimpleLogger.Instance.Info( "Loading VideoReDo in a Background Thread..." );
            VRDnet.VRD.AsyncLoader vrdLoader = new VRDnet.VRD.AsyncLoader();
            // Completion runs vrdLoader_AsyncLoadCompleted, which calls FinalizeSetup; until then
            // Status stays Initializing and Process stays disabled as the designer set it.
            vrdLoader.AsyncLoadCompleted += vrdLoader_AsyncLoadCompleted;
            vrdLoader.LoadAsync();
        }

        private void vrdLoader_AsyncLoadCompleted( object sender, EventArgs e )
        {

            SimpleLogger.Instance.Info( "VideoReDo Loaded." );
            SimpleLogger.Instance.Info( "VRD Version: " + VRDnet.VRD.VersionString );

            // FinalizeSetup throws when no VRD instance came up, so a failed load surfaces here as
            // an exception.
            this.FinalizeSetup();

        }

        
        private void FinalizeSetup()
        {
            if ( VRDnet.VRD.IsVRDInstanceAvailable() )
            {
                // Binding the list raises SelectedIndexChanged, which
                // comboProfiles_SelectedIndexChanged ignores while SelectedProfile is still null.
                this.comboProfiles.DataSource = VRDnet.VRD.Profiles;
                this.comboProfiles.DisplayMember = "Name";
                this.comboProfiles.Enabled = true;
                
                this.checkBoxAdScanMode.Enabled = true;
                this.checkBoxQsfPassFirst.Enabled = true;
                this.buttonVrdSettings.Enabled = true;

                // Profile priority: the --profile name, then a stored LastProfileIndex of zero or
                // more, then index 1. If FindProfile gives null, the SelectedProfile setter falls
                // back to index 1 and flags a CLI error.
                if ( !string.IsNullOrEmpty( Program.Options.CliProfileName ) )
                {
                    this.SelectedProfile = VRDnet.VRD.FindProfile( Program.Options.CliProfileName );
                }
                else if ( Program.Options.LastProfileIndex >= 0 )
                {
                    this.SelectedProfile = VRDnet.VRD.FindProfile( Program.Options.LastProfileIndex );
                }
                else
                {
                    this.SelectedProfile = VRDnet.VRD.FindProfile( 1 );
                }

                if ( AdScanMode )
                {
                    // Repeats the AdScan setup now that the profile controls are enabled, because
                    // the setup turns comboProfiles off again and shows the project extension; the
                    // call made during ParseCommandLine came before these controls were turned on.
                    this.AdScanModeSetup( this.AdScanMode );
                }
                
                // Ready unlocks the controls through HandleStatusChange before any AutoRun starts,
                // and restores a minimized window only when AutoRun is off.
                this.Status = Statuses.Ready;             

                // Three outcomes: without a CLI error, AutoRun starts at once; with an error,
                // AutoRun is turned off, the window is restored and the message shown; without
                // AutoRun, the user starts the run.
                if ( !this.CliParseError && Program.Options.AutoRunOptions.AutoRun )
                {
                    if ( Program.Options.AutoRunOptions.RunMinimized )
                    {
                        this.WindowState = FormWindowState.Minimized;
                    }

                    // RunProcessor can still stop at CheckProcessReady, for example when no
                    // --source was given; the run then does not start and the controls stay
                    // usable.
                    this.RunProcessor();
                }
                else if ( this.CliParseError && Program.Options.AutoRunOptions.AutoRun )
                {
                    this.WindowState = FormWindowState.Normal;
                    Program.Options.AutoRunOptions.AutoRun = false;
                    MessageBox.Show( this.CliParseErrorMessage, "Command Line Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
            else { throw new InvalidOperationException( "Cannot run FinalizeSetup() before the VRD.Instance is available." ); }
        }

        private void CheckBeforeExit( object sender, FormClosingEventArgs e )
        {
            // A close during a run asks first. The message promises an auto-close after 30
            // seconds, matching the 30000 passed last, and No is the default button.
            if ( this.Status == Statuses.Ingesting || this.Status == Statuses.Processing )
            {
                string message = "The Processor is currently running!" +
                                    Environment.NewLine + Environment.NewLine +
                                    "Are you sure you want to shut-down (auto-closing in 30 seconds)?";

                DialogResult choice = MessageBoxEx.Show( message, Program.AppNameText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, 30000 );
                if ( choice == DialogResult.No )
                {
                    // Cancelling the close keeps the run going; the steps below and the save in
                    // formMain_FormClosing are skipped because e.Cancel is now true.
                    e.Cancel = true;
                }
                else
                {
                    SimpleLogger.Instance.Warn( Program.AppName + " was closed while the Processor was running.  Why are you so mean?" );
                    // CancelProcessor only requests cancellation, and the close continues straight
                    // away without waiting for the worker to end.
                    this.CancelProcessor();
                    Program.ExitType = Program.ExitTypes.Cancelled;
                }
            }

            if ( !e.Cancel )
            {
                // VRD is shut down on every close that goes ahead.
                VRDnet.VRD.QuitVRD();

                // Maps the final Status to the exit type: Completed gives Normal, Failed gives
                // Failed, Ready means nothing ran, and Initializing, Processing or Ingesting count
                // as cancelled. formMain_FormClosed turns ExitType into the process exit code.
                switch ( this.Status )
                {
                    case Statuses.Completed:
                        Program.ExitType = Program.ExitTypes.Normal;
                        SimpleLogger.Instance.Info( "Exit Status (" + ( int ) Program.ExitType + "): " + "Normal" );
                        break;
                    case Statuses.Failed:
                        Program.ExitType = Program.ExitTypes.Failed;
                        SimpleLogger.Instance.Error( "Exit Status (" + ( int ) Program.ExitType + "): " + "Processing failed." );
                        break;
                    case Statuses.Ready:
                        Program.ExitType = Program.ExitTypes.Cancelled;
                        SimpleLogger.Instance.Warn( "Exit Status (" + ( int ) Program.ExitType + "): " + "No processor run." );
                        break;
                    default:
                        Program.ExitType = Program.ExitTypes.Cancelled;
                        SimpleLogger.Instance.Warn( "Exit Status (" + ( int ) Program.ExitType + "): " + "Processing cancelled." );
                        break;
                }

                SimpleLogger.Instance.GoodByeMessage( Program.AppNameText );
            }
        }

        private bool CheckAutoExit()
        {
            // Called from HandleStatusChange on Failed and Completed. It returns false whenever
            // AutoExit is off; with AutoExit on, Completed exits, and Failed exits only after OK.
            if ( !Program.Options.AutoRunOptions.AutoExit )
            {
                return false;
            }

            if ( this.Status == Statuses.Completed )
            {
                return true;
            }
            else if ( this.Status == Statuses.Failed )
            {
                DialogResult choice = MessageBoxEx.Show( "WARNING:" + Environment.NewLine + Program.AppName + " is set to AutoExit but the processor failed.  Do you still want to exit (will auto-exit in 30 seconds)?"
                                                       , Program.AppName
                                                       , MessageBoxButtons.OKCancel
                                                       , MessageBoxIcon.Warning
                                                       , MessageBoxDefaultButton.Button1
                                                       , 30000 );

                if ( choice == DialogResult.OK )
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        #endregion Interface
        #endregion Init


        // ###############################
        #region Event Handlers
        #region Form Event Handlers

        private void formMain_Shown( object sender, EventArgs e )
        {
            // Shown fires once, after the first display, and VRD starts loading from here.
            this.ShowSources();

            this.buttonSourceBrowse.Focus();
        }

        private void formMain_FormClosed( object sender, FormClosedEventArgs e )
        {
            Program.Options.DeleteDefaultTempRoot();
            // ExitType has been settled by CheckBeforeExit and the run, and becomes the process
            // exit code here.
            Environment.ExitCode = ( int ) Program.ExitType;
            // A tray icon still shown at exit would be taken down by a finalizer after the display has
            // closed, which ends the process with code 255 on Mono.
            this.notifyIconMain.Visible = false;
        }
        
        private void formMain_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Defaults are saved only if the close goes ahead; a cancelled close keeps
            // ConfigChanged for later.
            this.CheckBeforeExit( sender, e );

            if ( !e.Cancel )
            {
                this.SaveUserSettings();
            }
        }

        private void HandleStatusChange()
        {
            // Runs on every Status change. The label shows the enum name, and each case then sets
            // which controls are usable and how the progress bar looks.
            this.labelStatus.Text = this.Status.ToString();
            SimpleLogger.Instance.Info( "Status: " + this.Status.ToString() );

            switch ( this.Status )
            {
                case Statuses.Initializing:
                    // Initializing and Ready both unlock the controls; Ready also switches the bar
                    // from marquee to blocks.
                    this.LockFormControls( false );

                    //show initializing visual elements
                    this.progressBarProcess.Style = ProgressBarStyle.Marquee;
                    this.progressBarProcess.MarqueeAnimationSpeed = 30;
                    break;
                case Statuses.Ready:
                    this.LockFormControls( false );

                    //show ready visual elements
                    this.progressBarProcess.Style = ProgressBarStyle.Blocks;
                    this.progressBarProcess.MarqueeAnimationSpeed = 0;

                    // A minimized window is brought back only when AutoRun is off.
                    if ( this.WindowState == FormWindowState.Minimized && !Program.Options.AutoRunOptions.AutoRun)
                    {
                        this.WindowState = FormWindowState.Normal;
                    }
                    break;
                case Statuses.Processing:
                    // Locking makes buttonProcess visible first; the lines below then hide it and
                    // show buttonCancel in its place, so this order matters.
                    this.LockFormControls( true );

                    //show starting process elements (change status icon, etc)
                    this.buttonCancel.Visible = true;
                    this.buttonCancel.Enabled = true;
                    this.cancelQueueToolStripMenuItem.Enabled = true;
                    this.buttonProcess.Visible = false;

                    this.labelStatus.ForeColor = Color.Blue;
                    this.progressBarProcess.Style = ProgressBarStyle.Blocks;
                    this.progressBarProcess.MarqueeAnimationSpeed = 0;
                    this.buttonProcess.Text = "Processing...";

                    if ( this.WindowState == FormWindowState.Minimized )
                    {
                        // The balloon shows OutputFile in AdScan mode and the profile name
                        // otherwise.
                        String msg = "Processing file: " + this.SourceFilename + Environment.NewLine;
                        if ( this.AdScanMode )
                        {
                            msg += "AdScanning To: " + this.OutputFile;
                        }
                        else
                        {
                            msg += "with profile: " + this.SelectedProfile.Name;
                        }
                        this.notifyIconMain.ShowBalloonTip( 5000, Program.AppName, msg, ToolTipIcon.Info );
                    }
                    break;
                case Statuses.Ingesting:
                    this.LockFormControls( true );

                    // Cancel is turned off while ingesting, because CancelProcessor can only stop
                    // the VRD worker.
                    this.buttonCancel.Enabled = false;
                    this.buttonProcess.Visible = false;
                    
                    this.labelStatus.ForeColor = Color.Blue;
                    this.progressBarProcess.Style = ProgressBarStyle.Marquee;
                    this.progressBarProcess.MarqueeAnimationSpeed = 30;
                    this.buttonProcess.Text = "Ingesting...";

                    if ( this.WindowState == FormWindowState.Minimized )
                    {
                        this.notifyIconMain.ShowBalloonTip( 5000, Program.AppName, "Ingesting file: " + this.OutputFile.FullName + Environment.NewLine, ToolTipIcon.Info );
                    }
                    break;
                case Statuses.Failed:
                    // Controls stay locked after a failure, as they do after completion, so this
                    // form offers no second run.
                    this.LockFormControls( true );

                    this.labelStatus.ForeColor = Color.Red;
                    this.progressBarProcess.Style = ProgressBarStyle.Blocks;
                    this.progressBarProcess.MarqueeAnimationSpeed = 0;
                    // The bar is set back to 0 after a failure.
                    this.progressBarProcess.Value = 0;
                    this.buttonProcess.Text = "Process";

                    if ( this.WindowState == FormWindowState.Minimized )
                    {
                        // An unattended run that will exit only gets a balloon; otherwise the
                        // window is restored so the failure is seen.
                        if ( Program.Options.AutoRunOptions.AutoRun && Program.Options.AutoRunOptions.AutoExit )
                        {
                            this.notifyIconMain.ShowBalloonTip( 10000, Program.AppName, "Processing FAILED: " + this.SourceFilename, ToolTipIcon.Error );
                        }
                        else
                        {
                            this.WindowState = FormWindowState.Normal;
                        }
                    }

                    // Close goes through FormClosing, where the Failed status becomes the Failed
                    // exit type.
                    if ( CheckAutoExit() )
                    {
                        this.Close();
                    }
                    break;
                case Statuses.Completed:
                    this.LockFormControls( true );

                    this.labelStatus.ForeColor = Color.Green;
                    this.progressBarProcess.Style = ProgressBarStyle.Blocks;
                    this.progressBarProcess.MarqueeAnimationSpeed = 0;
                    // 100 fills the bar, since its range is left at the default 0 to 100.
                    this.progressBarProcess.Value = 100;
                    
                    if ( this.WindowState == FormWindowState.Minimized )
                    {
                        this.notifyIconMain.ShowBalloonTip( 5000, Program.AppName, "Processing Succeeded: " + this.SourceFilename, ToolTipIcon.Info );
                    }

                    // Close leads to CheckBeforeExit, which turns Completed into the Normal exit
                    // type.
                    if ( CheckAutoExit() )
                    {
                        this.Close();
                    }
                    break;
            }

        }

        /// <summary>
        /// Handles the change of this.SelectedProfile away from the given value.
        /// </summary>
        private void HandleSelectedProfileChange()
        {
            if ( this.SelectedProfile != null )
            {
                SimpleLogger.Instance.Info( "Loaded Profile Name:  " + this.SelectedProfile.Name );
                SimpleLogger.Instance.Info( "  Profile Extension:  " + this.SelectedProfile.Extension );
                // Setting SelectedItem raises SelectedIndexChanged. That handler sees the same
                // profile and does nothing, so the two never loop.
                if ( this.SelectedProfile != comboProfiles.SelectedItem )
                {
                    this.comboProfiles.SelectedItem = this.SelectedProfile;
                }
                this.textBoxProfileExtension.Text = this.SelectedProfile.Extension;
            }
        }

        #region Lock Controls

        private void LockFormControls()
        {
            // Shorthand for locking only; unlocking needs the overload with false.
            LockFormControls( true );
        }
        
        /// <summary>
        /// lock or unlock some form controls based on whether the system is ready, processing, or ingesting
        /// </summary>
        /// <param name="lockControls">pass True to lock controls (to prevent user changes).  Pass False to restore control.</param>
        private void LockFormControls( bool lockControls )
        {
            // Both branches leave buttonCancel disabled; HandleStatusChange enables it afterwards
            // for Processing. The tray menu's Process and Cancel items follow the same state.
            if ( lockControls )
            {
                this.groupBoxSources.Enabled = false;
                this.groupBoxGlobalOptions.Enabled = false;
                this.buttonProcess.Enabled = false;
                this.buttonProcess.Visible = true;
                this.buttonCancel.Enabled = false;
                this.cancelQueueToolStripMenuItem.Enabled = false;
                this.processQueueToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.groupBoxSources.Enabled = true;
                this.groupBoxGlobalOptions.Enabled = true;
                this.buttonCancel.Enabled = false;
                this.buttonProcess.Enabled = true;
                this.buttonProcess.Visible = true;
                this.cancelQueueToolStripMenuItem.Enabled = false;
                this.processQueueToolStripMenuItem.Enabled = true;
            }
        }

        #endregion Lock Controls

        #region AdScanMode

        private void AdScanModeSetup( bool enable )
        {
            // Called through formMain_PropertyChanged on each AdScanMode change, and again from
            // FinalizeSetup. Turning the mode on saves the Ingester settings and forces Stack with
            // cloning; turning it off restores them.
            if ( enable )
            {
                // The same warning checkBoxQsfPassFirst_CheckedChanged shows, because the QSF pass
                // is skipped in this mode.
                if ( Program.Options.QsfFirstMode )
                {
                    this.errorProviderMain.SetError( this.checkBoxQsfPassFirst, "Warning: The QSF Pass is not performed during AdScan Processing." );
                }
                else
                {
                    this.errorProviderMain.SetError( this.checkBoxQsfPassFirst, String.Empty );
                }

                //store the previous ingester setup for later use when Adscan mode is unchecked; a repeated
                //enable (FinalizeSetup after --adscan) keeps the first snapshot
                if ( this._adScanPrevIngester == null )
                {
                    this.AdScanPrevIngester = this.Ingester.ShallowCopy();
                }
                // Remembered before the forced Ingester settings below mark the flag through
                // ingester_PropertyChanged.
                this.AdScanPrevConfigChanged = Program.Options.ConfigChanged;

                this.comboProfiles.Enabled = false;
                // NewExtension reads "VPrj" while AdScan mode is on, so the box shows the project
                // extension.
                this.textBoxProfileExtension.Text = this.NewExtension;
                
                //Ingester Settings
                this.Ingester.IngestType = IngestTypes.Stack;
                // Each of these assignments can raise ingester_PropertyChanged and set
                // ConfigChanged, which is why the flag is reset afterwards, so the forced values
                // alone do not lead to the save prompt.
                this.Ingester.StackClone = true;
                this.Ingester.CloneOnlyStats = false;
                this.Ingester.AddAsStackTop = false;

                // The panel is disabled so the forced settings cannot be edited while the mode is
                // on.
                this.ingesterOptionsPanel.Enabled = false;

                Program.Options.ConfigChanged = false;
            }
            else
            {
                this.errorProviderMain.SetError( this.checkBoxQsfPassFirst, String.Empty );

                //Ingester Settings
                this.Ingester.IngestType = this.AdScanPrevIngester.IngestType;
                // Restored from the snapshot, or from the live Ingester itself when no snapshot is
                // held.
                this.Ingester.StackClone = this.AdScanPrevIngester.StackClone;
                this.Ingester.CloneOnlyStats = this.AdScanPrevIngester.CloneOnlyStats;
                this.Ingester.AddAsStackTop = this.AdScanPrevIngester.AddAsStackTop;

                // Clearing the snapshot lets the next enable take a fresh one.
                this.AdScanPrevIngester = null;

                this.comboProfiles.Enabled = true;
                // NewExtension returns the profile's extension again now that the mode is off.
                this.textBoxProfileExtension.Text = this.NewExtension;
                this.ingesterOptionsPanel.Enabled = true;

                // Puts back the flag saved when the mode was turned on, so toggling AdScan on and
                // off alone does not lead to the save prompt.
                Program.Options.ConfigChanged = this.AdScanPrevConfigChanged;
            }
        }

        #endregion AdScanMode

        #region Processing
        
        /// <summary>
        /// Determines if everything is in place to process the given file
        /// </summary>
        /// <returns> True if settings are ready.</returns>
        private bool CheckProcessReady()
        {
            return this.CheckProcessReady( false );
        }

        /// <summary>
        /// Determines if everything is in place to process the given file
        /// </summary>
        /// <returns> True if settings are ready.</returns>
        private bool CheckProcessReady( bool hideErrors )
        {
            // The single & evaluates all three tests. File.Exists returns false for a null or
            // empty path, so a missing source fails the test rather than throwing.
            if ( !String.IsNullOrEmpty( this.SourceFilename ) & File.Exists( this.SourceFilename ) & !String.IsNullOrEmpty( this.NewExtension ) )
            {
                // Same rule as the NewExtension setter: an "elementary" extension blocks the run
                // and marks the profile box.
                if ( this.NewExtension == "elementary" )
                {
                    this.CliParseError = true;
                    this.CliParseErrorMessage = "Invalid --profile provided to process (elementary profiles cannot be used).  AutoRun is disabled.";
                    this.errorProviderMain.SetError( this.comboProfiles, "Please choose a valid profile to use (elementary profiles cannot be used)." );
                    this.comboProfiles.Focus();
                    return false;
                }
                else
                {
                    //set new file to the full un-colliding filename available
                    this.OutputFile = new FileInfo( this.AvailableNewFilename );
                    return true;
                }
            }
            else
            {

                // Only the first failing reason is reported: no source, then a missing file, then
                // no usable extension. Each reason also sets CliParseError and its message.
                if ( !hideErrors )
                {
                    if ( String.IsNullOrEmpty( this.SourceFilename ) )
                    {
                        this.CliParseError = true;
                        this.CliParseErrorMessage = "No --source file provided to process.  AutoRun is disabled.";
                        this.errorProviderMain.SetError( this.comboSource, "Please provide a new file to process." );
                        this.comboSource.Focus();
                    }
                    else if ( !File.Exists( this.SourceFilename ) )
                    {
                        this.CliParseError = true;
                        this.CliParseErrorMessage = "The --source file does not exist on disk.  AutoRun is disabled.";
                        this.errorProviderMain.SetError( this.comboSource, "Source file must exist on disk." );
                        this.comboSource.Focus();
                    }
                    else
                    {
                        this.CliParseError = true;
                        this.CliParseErrorMessage = "Invalid --profile provided to process.  AutoRun is disabled.";
                        this.errorProviderMain.SetError( this.comboProfiles, "Please choose a valid profile to use." );
                        this.comboProfiles.Focus();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Run the processor with current settings.
        /// </summary>
        private void RunProcessor()
        {
            // Runs first, so the save prompt can appear before processing starts; under AutoRun it
            // returns without asking.
            this.SaveUserSettings();

            if ( this.CheckProcessReady() )
            {
                // Locks the controls and shows Cancel. On the second QSF pass Status is already
                // Processing, so no event is raised.
                this.Status = Statuses.Processing;
                VRDnet.VRD.Profile profile;
                
                // special-case for Auto profiles, since the extension is "automatic"
                if ( VRDnet.VRD.AutoProfileEnabled & this.SelectedProfile.AutoProfile )
                {

                    // For an auto profile the real profile depends on the source, so it is looked
                    // up now and NewExtension and OutputFile are worked out again from it. In
                    // AdScan mode NewExtension still reads "VPrj", so the output keeps the project
                    // extension.
                    VRDnet.VRD.AutoProfileH264Type = Program.Options.AutoProfileH264Type;
                    profile = VRDnet.VRD.FindAutoProfile( this.SourceFilename );

                    if ( profile != null )
                    {
                        this.NewExtension = profile.Extension;
                        this.OutputFile = new FileInfo( this.AvailableNewFilename );
                    }
                    else { throw new InvalidOperationException( "Unable to load Auto Profile for this source file: " + this.SourceFilename ); }
                }
                
                SimpleLogger.Instance.Info( "Processing file with VideoReDo:" );
                SimpleLogger.Instance.Info( "  Source File: " + this.SourceFilename );
                SimpleLogger.Instance.Info( "  Destination File: " + this.OutputFile.FullName );
                SimpleLogger.Instance.Info( "  VRD Profile: " + this.SelectedProfile.Name );
                SimpleLogger.Instance.Info( "  QSF Pass Enabled: " + Program.Options.QsfFirstMode );
                SimpleLogger.Instance.Info( "  AdScan Mode Enabled: " + this.AdScanMode);
                
                // A new worker for each pass; processorWorker_RunWorkerCompleted disposes it when
                // done.
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;

                worker.DoWork += processorWorker_DoWork;
                worker.ProgressChanged += processorWorker_ProgressChanged;
                worker.RunWorkerCompleted += processorWorker_RunWorkerCompleted;

                this.VrdWorker = worker;

                // RunWorkerAsync returns at once, and DoWork runs on a thread-pool thread.
                this.VrdWorker.RunWorkerAsync();
            }
        }

        private void ReportVRDProgress( BackgroundWorker worker, DoWorkEventArgs e )
        {
            // Polls VRD on the worker thread until neither output nor scan is in progress,
            // reporting a percentage every two seconds and handling cancellation. If neither is
            // running at the first check, it returns at once.
            while ( VRDnet.VRD.Instance.IsOutputInProgress() || VRDnet.VRD.Instance.IsScanInProgress() )
            {
                // CancelAsync only sets CancellationPending, and this check is where a cancel
                // takes effect, at most about one two-second sleep after the request.
                if ( worker.CancellationPending )
                {
                    SimpleLogger.Instance.Info( "Cancel request received.  Waiting for VideoReDo to abort..." );
                    VRDnet.VRD.Instance.AbortOutput();
                    // Waits up to 30 one-second polls for the abort to finish, then stops waiting
                    // either way.
                    int counter = 0;

                    //wait for the AbortOutput function to do it's job
                    while ( VRDnet.VRD.Instance.IsOutputInProgress() )
                    {
                        Thread.Sleep( 1000 );
                        counter++;
                        if ( counter >= 30 )
                        {
                            break;
                        }
                    }

                    //pause for 1 second to let VRD finish cleaning-up
                    Thread.Sleep( 1000 );

                    //delete the (incomplete) new file
                    FileInfo fileToDelete = e.Result as FileInfo;
                    // e.Result holds what DoWork stored from the VRD call. The partial file is
                    // deleted only if output has stopped and that result is a FileInfo.
                    if ( !VRDnet.VRD.Instance.IsOutputInProgress() && fileToDelete != null )
                    {
                        fileToDelete.Delete();
                    }

                    // Marks the run cancelled, so RunWorkerCompletedEventArgs.Cancelled is true
                    // and FinishVRDProcessor receives cancelled = true.
                    e.Cancel = true;
                    SimpleLogger.Instance.Info( "Processing Cancelled." );
                    break;
                }

                //ping every 2 seconds to update progress
                Thread.Sleep( 2000 );
                if ( VRDnet.VRD.Instance.IsOutputInProgress() )
                {
                    // OutputPercentComplete can return values over 100, so we may have to manually calculate this progress as well,
                    //  but this is more accurate and threfore preferred.
                    double currentProgress = VRDnet.VRD.Instance.OutputPercentComplete;
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even:
                    // 42.5 gives 42 and 43.5 gives 44. A value over 100 is reported as 100, the
                    // progress bar's maximum.
                    worker.ReportProgress( Math.Min( Convert.ToInt32( currentProgress ), 100 ) );
                }
                else if ( this.AdScanMode && VRDnet.VRD.Instance.IsScanInProgress() )
                {
                    // Since OutputPercentComplete only works on an Exporter, and we're not doing any exporting
                    //   during an AdScan Pass, we need to make our own progress percentage for that situation.
                    // The following code does that by dividing the current cursor time by the total program
                    //   duration, scaled so that the result is a percentage.

                    int programDuration = Convert.ToInt32( VRDnet.VRD.Instance.GetProgramDuration() ) * 10;
                    // Example: a GetProgramDuration of 1800 gives 18000, and a cursor at 900000 ms
                    // gives 900000 / 18000 = 50. Integer division truncates, so 899999 gives 49.
                    int result = VRDnet.VRD.Instance.GetCursorTimeMsec() / programDuration;

                    // Values of 100 or more are reported as 100.
                    if ( result < 100 )
                    {
                        worker.ReportProgress( result );
                    }
                    else
                    {
                        worker.ReportProgress( 100 );
                    }
                }
            }
        }

        /// <summary>
        /// Static, so shared by every formMain and kept between passes in the same process.
        /// VrdProgressCounter is the last percentage seen, and VrdProgressLoops counts the drops
        /// already tolerated.
        /// </summary>
        private static int VrdProgressCounter = 0;
        private static int VrdProgressLoops = 0;

        private bool CheckVRDLooping( int currentProgress )
        {
            // A lower percentage than the last one counts as a loop. The first drop is tolerated
            // and becomes the new baseline; a second drop returns true. Example: 10, 40, 35 (loops
            // 1), 60, 20 returns true.
            if ( currentProgress < VrdProgressCounter )
            {
                SimpleLogger.Instance.Warn( "VideoReDo Output Progress seems to be looping.  This may indicate a problem with the source file." );
                SimpleLogger.Instance.Warn( "  Current Loop Counter: " + ( VrdProgressLoops + 1 ) + " (Max 2)" );
                if ( VrdProgressLoops > 0 )
                {
                    return true;
                }
                else
                {
                    VrdProgressLoops++;
                    VrdProgressCounter = currentProgress;
                    return false;
                }
            }
            else
            {
                VrdProgressCounter = currentProgress;
                return false;
            }
        }

        private bool FinishVRDProcessor( FileInfo finishedFile, bool cancelled )
        {
            // Chooses the finishing step in the same order as processorWorker_DoWork: AdScan
            // first, then a pending QSF pass, then the normal export.
            if ( this.AdScanMode )
            {
                return this.FinishVRDAdScanMode( finishedFile, cancelled );
            }
            else if ( Program.Options.QsfFirstMode && !this.QsfPassComplete )
            {
                return this.FinishVRDQsfMode( finishedFile, cancelled );
            }
            else
            {
                return this.FinishVRDNormalMode( finishedFile, cancelled );
            }
        }

        private bool FinishVRDNormalMode( FileInfo finishedFile, bool cancelled )
        {
            // give VRD a little time to close its connection
            Thread.Sleep( 2000 );
            // The instance is closed and VRD quit before the output is checked, since this is the
            // last VRD step of the run.
            VRDnet.VRD.Instance.Close();
            VRDnet.VRD.QuitVRD();

            // FileInfo caches Exists, so Refresh is needed to see the file VRD has just written.
            this.OutputFile.Refresh();
            // The single | evaluates both tests, and a cancelled run fails even if a partial
            // output file remains.
            if ( !this.OutputFile.Exists | cancelled )
            {
                SimpleLogger.Instance.Error( "VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName );
                this.Status = Statuses.Failed;

                // DeleteTempFolder is called only after a finished QSF pass, that is, only when a
                // temporary QSF file was made.
                if ( Program.Options.QsfFirstMode & this.QsfPassComplete )
                {
                    Program.Options.DeleteTempFolder();
                }

                return false;
            }
            else
            {
                if ( Program.Options.RunIngester )
                {
                    // finishedFile is passed on, and RunIngester replaces OutputFile with it when
                    // the two differ.
                    this.RunIngester( finishedFile );
                    return true;
                }
                else
                {
                    SimpleLogger.Instance.Info( "Ingesting disabled.  Processing Complete." );
                    this.Status = Statuses.Completed;
                    return true;
                }
            }
        }

        private bool FinishVRDQsfMode( FileInfo finishedFile, bool cancelled )
        {
            // give VRD a little time to close its connection
            Thread.Sleep( 2000 );
            // Unlike the normal finish, VRD is not quit here, because the second pass uses it
            // again.
            VRDnet.VRD.Instance.Close();

            // finishedFile is null when the pass was cancelled or DoWork's result was not a
            // FileInfo; otherwise Refresh updates its cached Exists.
            if ( finishedFile != null )
            {
                finishedFile.Refresh();
            }
            if ( finishedFile == null || !finishedFile.Exists || cancelled )
            {
                SimpleLogger.Instance.Error( "VideoReDo QSF Processing Failed.  QSF File does not exist or was cancelled: " + this.OutputFile.FullName );
                this.Status = Statuses.Failed;

                return false;
            }
            else
            {
                // Load the QSF file into VRD so that it's available
                VRDnet.VRD.OpenFileIfNotOpen( finishedFile, false );

                // Run the main processor again
                this.QsfPassComplete = true;
                SimpleLogger.Instance.Info( "QSF Pass Completed.  Restarting Processor for second pass." );
                // The second pass starts again from a low percentage, and resetting the baseline
                // keeps CheckVRDLooping from reading that as a drop. VrdProgressLoops keeps its
                // count.
                VrdProgressCounter = 0;
                // QsfPassComplete is already true, so the new worker's DoWork exports from
                // QsfFilename to OutputFile. This call runs inside RunWorkerCompleted, whose own
                // worker is disposed after this returns.
                this.RunProcessor();

                return true;
            }
        }

        private bool FinishVRDAdScanMode( FileInfo finishedFile, bool cancelled )
        {
            // No result or a cancel fails at once, before any project file is written.
            if ( finishedFile == null || cancelled )
            {
                SimpleLogger.Instance.Error( "VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName );
                this.Status = Statuses.Failed;
                return false;
            }

            //returns the new filename (based on the destination) to use for ingesting
            FileInfo result = VRDnet.VRD.SaveProjectFile( finishedFile, this.OutputFile.FullName );

            // Refresh so that Exists reflects the file SaveProjectFile has just written.
            result.Refresh();
            if ( result.Exists )
            {
                // Closed only after the project file is confirmed; VRD is not quit in this mode.
                VRDnet.VRD.Instance.Close();

                if ( Program.Options.RunIngester )
                {
                    this.RunIngester( result );
                    return true;
                }
                else
                {
                    SimpleLogger.Instance.Info( "Ingesting disabled.  Processing Complete." );
                    this.Status = Statuses.Completed;
                    return true;
                }
            }
            else
            {
                SimpleLogger.Instance.Error( "VideoReDo Processing Failed.  New File does not exist or was cancelled: " + this.OutputFile.FullName );
                this.Status = Statuses.Failed;
                return false;
            }
        }

        private void CancelProcessor()
        {
            //disable autorun so the app doesn't close (we want the user to see cancelled status).
            Program.Options.AutoRunOptions.AutoRun = false;
            Program.Options.AutoRunOptions.AutoExit = false;

            // CancelAsync only raises CancellationPending, which ReportVRDProgress polls; a
            // missing or idle worker is left alone.
            if ( this.VrdWorker != null && this.VrdWorker.IsBusy )
            {
                this.VrdWorker.CancelAsync();
            }
        }


        //##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##
        #region Ingesting
        private void RunIngester( FileInfo newFile )
        {
            SimpleLogger.Instance.Info( "Ingesting file into MC." );
            // Status is set before the Ingester starts, so ingester_PropertyChanged, which checks
            // for Ingesting, keeps the ingest going when the Ingester's own status changes.
            this.Status = Statuses.Ingesting;

            // OutputFile ignores null, so a null newFile keeps the current output name.
            if ( this.OutputFile != newFile )
            {
                this.OutputFile = newFile;
            }

            // The Ingester gets the original source and the file VRD produced; in QSF mode the
            // temporary QSF file is not passed on.
            this.Ingester.SourceString = this.SourceFilename;
            this.Ingester.NewString = this.OutputFile.FullName;

            // Only a .vprj source sets OverrideTypeMatching; ToLower makes the test
            // case-insensitive, and nothing here clears the flag afterwards.
            if ( Path.GetExtension( this.Ingester.SourceString ).ToLower() == ".vprj" )
            {
                this.Ingester.OverrideTypeMatching = true;
            }

            SimpleLogger.Instance.Info( "Ingester Ready to Process:" );
            SimpleLogger.Instance.Info( "  Ingester Mode: " + this.Ingester.Mode.ToString() );
            SimpleLogger.Instance.Info( "  Ingester Type: " + this.Ingester.IngestType.ToString() );
            SimpleLogger.Instance.Info( "  Source: " + this.Ingester.SourceString );
            if ( !String.IsNullOrEmpty( this.Ingester.NewString ) )
            {
                SimpleLogger.Instance.Info( "  New: " + this.Ingester.NewString );
            }
            SimpleLogger.Instance.Info( "Launching Ingester..." );

            // The completion handler is added on each call to RunIngester.
            this.InitializeIngesterEvents();
            // Setting the strings validates them and starts the Ingester's background load; a
            // failed validation leaves it in Setup. IngestAsync runs only once it is Ready, so a
            // load still under way is finished by ingester_PropertyChanged.
            if ( this.Ingester.Status == Ingester.Statuses.Setup )
            {
                // Setup after the strings are set means validation failed, so the run is marked
                // Failed; IngestAsync is still called below.
                this.Status = Statuses.Failed;
            }
            this.Ingester.IngestAsync();

        }
        private void InitializeIngesterEvents()
        {
            this.Ingester.RunWorkerCompleted += Ingester_RunWorkerCompleted;
        }

        private void Ingester_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            // Only an Ingester that reached Completed counts as success. Any other end state
            // becomes Failed, which then goes to CheckAutoExit through HandleStatusChange.
            if ( Ingester.Status == Ingester.Statuses.Completed )
            {
                this.Status = Statuses.Completed;
            }
            else
            {
                this.Status = Statuses.Failed;
            }
            SimpleLogger.Instance.Info( "Ingest Completed: " + this.Status.ToString() );
        }

        #endregion Ingesting


        //##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##\\//##
        #region Event Handlers Async

        private void processorWorker_DoWork( object sender, DoWorkEventArgs e )
        {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Runs on the worker thread and starts one VRD job per pass: the AdScan, the QSF save
            // to the temporary file, a direct export, or the export from the QSF file in the
            // second pass. The call's result becomes e.Result before polling starts.
            if ( this.AdScanMode )
            {
                // AdScanAutoCut comes from the stored options.
                e.Result = VRDnet.VRD.RunAdScan( this.SourceFilename, Program.Options.AdScanAutoCut, false );
            }
            else if ( Program.Options.QsfFirstMode && !this.QsfPassComplete )
            {
                e.Result = VRDnet.VRD.SaveQSFFile( this.SourceFilename, this.QsfFilename );
            }
            else if ( !Program.Options.QsfFirstMode )
            {
                e.Result = VRDnet.VRD.SaveWithVRD( this.SourceFilename, this.OutputFile.FullName, this.SelectedProfile );
            }
            else if ( Program.Options.QsfFirstMode && this.QsfPassComplete )
            {
                e.Result = VRDnet.VRD.SaveWithVRD( this.QsfFilename, this.OutputFile.FullName, this.SelectedProfile );
            }
            else
            {
                throw new InvalidOperationException( "Cannot run Normal VideoReDo processing when in QSF Mode until the QSF pass has completed!" );
            }

            // Blocks until VRD stops, so the worker ends only when the output or scan is done or
            // cancelled.
            this.ReportVRDProgress( worker, e );
        }

        private void processorWorker_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            // Two drops in the percentage cancel the worker and mark the run Failed at once. The
            // completion handler still runs later, and setting Failed there again raises no event.
            if ( CheckVRDLooping( e.ProgressPercentage ) )
            {
                SimpleLogger.Instance.Error( "Problem detected with VideoReDo Processing (exceeded maximum progress loops).  Cancelling..." );
                // possible problem, cancel the process
                BackgroundWorker worker = sender as BackgroundWorker;
                worker.CancelAsync();
                this.Status = Statuses.Failed;
                return;
            }

            // Both report paths in ReportVRDProgress cap the value at 100, which is within the
            // bar's default range.
            this.progressBarProcess.Value = e.ProgressPercentage;
        }

        private void processorWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            if ( e.Error != null )
            {
                // A crash in DoWork arrives here as e.Error and is thrown again, wrapped, with the
                // original as InnerException.
                throw new InvalidOperationException( "VideoReDo Background Thread crashed with this error: " + e.Error.Message, e.Error );
            }
            else
            {
                FileInfo result = null;
                // Reading Result on a cancelled run throws InvalidOperationException, so Cancelled
                // is tested first and && stops before Result is read.
                if ( !e.Cancelled && e.Result != null )
                {
                    result = e.Result as FileInfo;
                }

                // The finish step sets the final Status; this only logs the outcome.
                if ( this.FinishVRDProcessor( result, e.Cancelled ) )
                {
                    SimpleLogger.Instance.Info( "VideoReDo Processing Completed." );
                }
                else
                {
                    SimpleLogger.Instance.Error( "VideoReDo Processing was not successful." );
                }
            }

            // let the object dispose gracefully
            BackgroundWorker worker = sender as BackgroundWorker;
            // Disposed after the finish step, which for a QSF pass has already started the next
            // worker.
            if ( worker != null )
            {
                worker.Dispose();
            }
        }

        #endregion Event Handlers Async

        #endregion Processing

        private void buttonHelp_Click( object sender, EventArgs e )
        {
            // Opens HelpURL with the shell's default handler.
            Process.Start( this.HelpURL );
        }

        private void buttonExit_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        private void buttonProcess_Click( object sender, EventArgs e )
        {
            this.RunProcessor();
        }

        private void checkBoxAdScanMode_CheckedChanged( object sender, EventArgs e )
        {
            CheckBox caller = ( CheckBox )sender;

            // Compared first, so a programmatic change of the box, as in ShowGlobalOptions, does
            // not set AdScanMode again. The setter raises AdScanMode, and formMain_PropertyChanged
            // then runs AdScanModeSetup.
            if ( caller.Checked != this.AdScanMode )
            {
                this.AdScanMode = caller.Checked;
            }
        }

        private void checkBoxQsfPassFirst_CheckedChanged( object sender, EventArgs e )
        {
            CheckBox caller = ( CheckBox )sender;

            // QsfFirstMode is based off of the command line.  We need to allow the UI to trump it if the user changes it.
            if ( caller.Checked != Program.Options.QsfFirstMode )
            {
                Program.Options.QsfFirstMode = caller.Checked;
                Program.Options.ConfigChanged = true;
            }

            // Shows or clears the same warning as AdScanModeSetup whenever both modes are on.
            if ( this.AdScanMode && Program.Options.QsfFirstMode )
            {
                this.errorProviderMain.SetError( this.checkBoxQsfPassFirst, "Warning: The QSF Pass is not performed during AdScan Processing." );
            }
            else
            {
                this.errorProviderMain.SetError( this.checkBoxQsfPassFirst, String.Empty );
            }
        }

        private void buttonVrdSettings_Click( object sender, EventArgs e )
        {
            // Opened modeless with Show, so the main form stays usable while it is open.
            Form settings = new formVrdSettings();
            settings.Show();
        }
        
        private void buttonCancel_Click( object sender, EventArgs e )
        {
            // The controls are disabled at once, so a second click cannot repeat the request while
            // VRD aborts.
            this.CancelProcessor();
            this.buttonCancel.Enabled = false;
            this.cancelQueueToolStripMenuItem.Enabled = false;
        }

        private void buttonSourceBrowse_Click( object sender, EventArgs e )
        {
            // Only reachable while the source group is enabled. The chosen file's folder is
            // remembered both in Options and in Settings, and Settings are saved right away.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // if we have a valid path from before, let's give it back to the user as the starting point
            if ( Program.Options.LastSourceDirectory != null && Program.Options.LastSourceDirectory.Exists )
            {
                openFileDialog.InitialDirectory = Program.Options.LastSourceDirectory.FullName; 
            }
            else
            {
                // Without a remembered folder the dialog starts in the user's documents folder.
                openFileDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
            }

            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.Title = "Select Source File";
            if ( openFileDialog.ShowDialog() == DialogResult.OK && File.Exists( openFileDialog.FileName ) )
            {
                Program.Options.LastSourceDirectory = new DirectoryInfo( Path.GetDirectoryName( openFileDialog.FileName ) );
                if ( !String.IsNullOrEmpty( Program.Options.LastSourceDirectory.FullName ) )
                {
                    Properties.Settings.Default.LastSourcePath = Program.Options.LastSourceDirectory.FullName;
                    Properties.Settings.Default.Save();
                }
                this.comboSource.Text = openFileDialog.FileName;
                // Called directly with null arguments, which the handler never reads, so the path
                // is checked and stored without waiting for focus to leave the box.
                this.comboSource_Validating( null, null );
                this.comboSource.Focus();
            }
        }

        /// <summary>
        /// Event handler to set the Source File when the comboSource is leaving a Valid state.
        /// </summary>
        private void comboSource_Validating( object sender, CancelEventArgs e )
        {
            // e.Cancel is never set, so focus can leave even with a bad path. The text is trimmed
            // first, so surrounding spaces do not defeat File.Exists. Each existing path is added
            // to the drop-down history once. While a run has the controls locked, the source and
            // its output stay as they are (Mono validates every child when a close is cancelled).
            if ( !this.comboSource.Enabled )
            {
                return;
            }
            this.comboSource.Text = this.comboSource.Text.Trim();

            if ( !File.Exists( this.comboSource.Text ) )
            {
                // A missing path clears SourceFilename, disables Process and also sets
                // CliParseError.
                this.SourceFilename = null;
                this.buttonProcess.Enabled = false;
                this.errorProviderMain.SetError( this.comboSource, "The Source File must exist on disk." );
                this.CliParseError = true;
                this.CliParseErrorMessage = "The source file must exist on disk.";
                return;
            }
            else
            {             
                if ( !this.comboSource.Items.Contains( this.comboSource.Text ) )
                {
                    this.comboSource.Items.Add( this.comboSource.Text );
                }

                // A .VPrj path turns AdScan mode off through the SourceFilename setter.
                this.SourceFilename = this.comboSource.Text;

                // Process is enabled only when the whole check passes, which also sets OutputFile;
                // on failure CheckProcessReady marks the control at fault.
                if ( this.CheckProcessReady() )
                {
                    this.buttonProcess.Enabled = true;
                }
            }

            // Clears only the source error; a profile error set by CheckProcessReady stays.
            this.errorProviderMain.SetError( this.comboSource, String.Empty );
        }

        private void comboProfiles_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Ignored until a profile has been chosen, so binding the list in FinalizeSetup does
            // not count as a user change.
            if ( this.SelectedProfile != null )
            {
                if ( this.SelectedProfile != comboProfiles.SelectedItem )
                {
                    // A user pick marks ConfigChanged, so the save prompt can store its index as
                    // LastProfileIndex.
                    this.SelectedProfile = ( VRDnet.VRD.Profile )comboProfiles.SelectedItem;
                    Program.Options.ConfigChanged = true;
                }
            }
        }
        
        private void checkBoxAutoExit_CheckedChanged( object sender, EventArgs e )
        {
            // Each of these boxes writes straight into Program.Options and marks the configuration
            // as changed.
            Program.Options.AutoRunOptions.AutoExit = this.checkBoxAutoExit.Checked;
            Program.Options.ConfigChanged = true;
        }

        private void checkBoxRunIngester_CheckedChanged( object sender, EventArgs e )
        {
            Program.Options.RunIngester = this.checkBoxRunIngester.Checked;
            Program.Options.ConfigChanged = true;
        }

        private void ingester_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // The settings properties mark ConfigChanged. Each Ingester Status change during the
            // form's Ingesting phase calls IngestAsync; other names are ignored.
            switch ( e.PropertyName )
            {
                case "IngestType":
                case "StackClone":
                case "CloneOnlyStats":
                case "AddAsStackTop":
                case "DeleteSource":
                    Program.Options.ConfigChanged = true;
                    break;
                case "Status":
                    if ( this.Status == Statuses.Ingesting )
                    {
                        this.Ingester.IngestAsync();
                    }
                    break;
            }
        }
        #endregion Form Event Handlers


        // ###################################
        #region Tray Minimize Events 

        private void notifyIconMain_DoubleClick( object sender, EventArgs e )
        {
            // Double-click and Open both restore the window.
            this.RestoreFromTray();
        }

        private void openToolStripMenuItem_Click( object sender, EventArgs e )
        {
            this.RestoreFromTray();
        }

        private void exitToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Goes through FormClosing like the Exit button, so a running job still asks before
            // closing.
            this.Close();
        }

        private void processQueueToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Same entry point as the Process button; the menu item is disabled while the controls
            // are locked.
            this.RunProcessor();
        }

        private void cancelQueueToolStripMenuItem_Click( object sender, EventArgs e )
        {
            this.CancelProcessor();
        }
        
        private void formMain_Resize( object sender, EventArgs e )
        {
            // Every resize goes through MinimizeToTray: a minimized state hides the window, and
            // any other state hides the tray icon.
            this.MinimizeToTray();
        }

        private void MinimizeToTray()
        {
            this.MinimizeToTray( false );
        }

        private void MinimizeToTray( bool force )
        {
            // The single | lets force skip the minimized test. The icon is made visible before the
            // balloon, because ShowTrayBalloon shows nothing while it is hidden.
            if ( force | FormWindowState.Minimized == this.WindowState )
            {
                notifyIconMain.Visible = true;
                notifyIconMain.BalloonTipIcon = ToolTipIcon.Info;
                // The intro balloon appears once per user profile, because the flag is saved as
                // soon as it is cleared.
                if ( Properties.Settings.Default.ShowIntroTooltips )
                {
                    string message = Program.AppName + " has been minimized to the System Tray."
                                     + Environment.NewLine + Environment.NewLine
                                     + "To access the application in the future, you can double-click on the tray icon, or use the right-click context menu.";
                    ShowTrayBalloon( message );

                    // turn off the end-user tooltips after the first one is shown
                    Properties.Settings.Default.ShowIntroTooltips = false;
                    Properties.Settings.Default.Save();
                }
                // Hiding removes the window from the taskbar, leaving only the tray icon.
                this.Hide();
            }
            else
            {
                notifyIconMain.Visible = false;
            }
        }

        private void RestoreFromTray()
        {
            // MinimizeToTray hid the window, so Visible must be restored before leaving Minimized.
            // Showing it raises Resize while still Minimized (on Mono), so MinimizeToTray is kept out
            // until the window is back; the tray icon then goes.
            this.Resize -= formMain_Resize;
            this.Visible = true;
            if ( this.WindowState == FormWindowState.Minimized )
            {
                this.WindowState = FormWindowState.Normal;
                this.Activate();
            }
            this.Resize += formMain_Resize;
            // The icon is hidden only after the window is back.
            this.notifyIconMain.Visible = false;
        }

        internal void ShowTrayBalloon( string message )
        {
            // The shorter overloads default to 3 seconds and the Info icon.
            int defaultSecondsTimeout = 3;
            ShowTrayBalloon( message, defaultSecondsTimeout, ToolTipIcon.Info );
        }

        internal void ShowTrayBalloon( string message, int secondsTimeout )
        {
            ShowTrayBalloon( message, secondsTimeout, ToolTipIcon.Info );
        }

        internal void ShowTrayBalloon( string message, ToolTipIcon icon )
        {
            int defaultSecondsTimeout = 3;
            ShowTrayBalloon( message, defaultSecondsTimeout, icon );
        }

        internal void ShowTrayBalloon( string message, int secondsTimeout, ToolTipIcon icon )
        {
            // Nothing is shown while the tray icon is hidden; ShowBalloonTip takes its timeout in
            // milliseconds, so the seconds are converted first.
            if ( this.notifyIconMain.Visible )
            {
                int millisecondsTimeout = ( int )TimeSpanUtil.ConvertSecondsToMilliseconds( secondsTimeout );
                this.notifyIconMain.ShowBalloonTip( millisecondsTimeout, Program.AppNameText, message, icon );
            }
        }

        #endregion Tray Minimize Events


        private void formMain_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Routes the three properties that have side effects; every other name, such as
            // SourceFilename, NewExtension, Ingester or CliParseError, is ignored.
            if ( e.PropertyName == "Status" )
            {
                this.HandleStatusChange();
            }
            if ( e.PropertyName == "SelectedProfile" )
            {
                this.HandleSelectedProfileChange();
            }
            if ( e.PropertyName == "AdScanMode" )
            {
                // Reads AdScanMode back through its getter, so a .VPrj source can turn this call
                // into a disable.
                this.AdScanModeSetup( this.AdScanMode );
            }
        }

        #endregion Event Handlers
        #region Property Method

        private void SetProperty<T>( ref T field, T value, [CallerMemberName]string name = "" )
        {
            // Assigns and raises only on a real change, using the type's default equality, so
            // setting the same value twice fires once. The name defaults to the calling property,
            // for example "Status" from the Status setter.
            if ( !EqualityComparer<T>.Default.Equals( field, value ) )
            {
                field = value;
                // The event is raised on whichever thread set the property.
                if ( PropertyChanged != null )
                {
                    PropertyChanged( this, new PropertyChangedEventArgs( name ) );
                }
            }
        }

        #endregion
    }
}
