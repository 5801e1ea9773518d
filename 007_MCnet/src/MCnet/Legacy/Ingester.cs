using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using MCnet.COM;
using Logging = prirenix.Common.Logging;
using Utilities = prirenix.Common.Utilities;

namespace MCnet.Legacy
{
    /// <summary>
    /// Ingest a source import file to one or more new files in Media Center.
    /// </summary>
    public class Ingester : IIngester, IIngesterSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// A source item for an Ingester's Sources list.
        /// </summary>
        public class SourceItem
        {
            /// <summary>
            /// Returns the proper enumeration value.
            /// </summary>
            public IngestFile.Statuses Status
            {
                get
                {
                    // A source that has not been run yet has no IngestFile, so it reports
                    // Unprocessed.
                    if (this.IngestFile == null)
                        return MCnet.Legacy.IngestFile.Statuses.Unprocessed;
                    return this.IngestFile.Status;
                }
            }
            private string _sourceFilename;
            /// <summary>
            /// Required Property.
            /// </summary>
            public string SourceFilename
            {
                get { return _sourceFilename; }
                set { _sourceFilename = value; }
            }
            /// <summary>
            /// Read-only, just returns the extension of the SourceFilename File.
            /// </summary>
            public string SourceFileExtension
            {
                get
                {
                    if (!string.IsNullOrEmpty(this.SourceFilename))
                    {
                        FileInfo fi = new FileInfo(SourceFilename);
                        return Utilities.FilesystemUtilities.FileExtensionWithoutDot(fi.Extension);
                    }
                    return string.Empty;
                }
            }           

            /// <summary>
            /// The file object (or null if not found in the library)
            /// </summary>
            public MediaCenter.IMJFileAutomation SourceFile
            {
                get
                {
                    // This is looked up again in the library on every read; nothing is cached.
                    return MCCore.Instance.GetFile(this.SourceFilename);
                }
            }

            private string _newFilename;
            /// <summary>
            /// Required Property.
            /// </summary>
            public string NewFilename
            {
                get { return _newFilename; }
                set { _newFilename = value; }
            }
            /// <summary>
            /// Read-only, just returns the extension of the NewFilename File.
            /// </summary>
            public string NewFileExtension
            {
                get
                {
                    // No validation, this is just for info.
                    // Empty is okay.
                    if (!string.IsNullOrEmpty(this.NewFilename))
                    {
                        FileInfo fi = new FileInfo(NewFilename);
                        return Utilities.FilesystemUtilities.FileExtensionWithoutDot(fi.Extension);
                    }
                    return string.Empty;
                }
            }
            
            private IngestFile _ingestFile;
            public IngestFile IngestFile
            {
                get { return _ingestFile; }
                set { _ingestFile = value; }
            }
        }
        /// <summary>
        /// Event argument for successful validation at the end of the ValidateIngesterReady call.
        /// </summary>
        public class IngesterValidatedEventArgs : EventArgs
        {
            /// <summary>
            /// Set Result to true and don't add a message.
            /// </summary>
            public IngesterValidatedEventArgs(bool result, Exception error, string errorTriggerPropertyName)
            {
                // On success Error and ErrorTriggerPropertyName stay null even if values were
                // passed in.
                if (result)
                {
                    this.Result = true;
                    return;
                }
                this.Result = false;
                this.Error = error;
                this.ErrorTriggerPropertyName = errorTriggerPropertyName;
            }

            /// <summary>
            /// Sets if the load was a success or not, and the error message, if any.
            /// </summary>
            public bool Result { get; private set; }
            public Exception Error { get; private set; }
            public string ErrorTriggerPropertyName { get; private set; }
        }
        /// <summary>
        /// Ingester Source Types for info on the Sources to ingest from.
        /// </summary>
        public enum SourceTypes
        {
            Single = 0,
            Playlist
        }
        /// <summary>
        /// Just for communication, this is not used internally to do anything.
        /// </summary>
        public enum Statuses
        {
            Setup = 0,
            Loading,
            Ready,
            Processing,
            Completed,
            Cancelled,
            Failed
        }
        private static readonly object _locker = new object();
        /// <summary>
        /// Backup the library before processing.
        /// </summary>
        private bool _backupFirst = false;
        /// <summary>
        /// The mode to run the IngestFile(s) in.  Standard, StackSwap, ChangeExtension, UsingMCFields.
        /// </summary>
        private IngestFile.IngestModes _mode = IngestFile.IngestModes.Standard;
        /// <summary>
        /// How the file contents is handled.  Replace, Clone, Stack.
        /// </summary>
        private IngestFile.IngestTypes _ingestType;
        /// <summary>
        /// If we are cloning, only copy the metadata stats.
        /// </summary>
        private bool _cloneOnlyStats = false;
        /// <summary>
        /// The user exception fields.
        /// </summary>
        private readonly IngesterExceptionFields _userExceptionFields;
        /// <summary>
        /// Add the file as a new file to the top of the old file's stack (Clone/Replace only)
        /// NOTE: With Clone, the old file DOES NOT get the new stuff, the clone is set WITH the new stuff.
        /// </summary>
        private bool _stackClone = false;
        /// <summary>
        /// Promote the "new" file to the top of the old/new chain.
        /// </summary>
        private bool _addAsStackTop = false;
        /// <summary>
        /// Deletes the source file.
        /// </summary>
        private bool _deleteSource = false;
        private bool _overrideTypeMatching = false;

        private SourceTypes _sourceType = SourceTypes.Single;
        private string _sourceString = null;
        private string _newString = null;
        private string _newExtension = null;

        /// <summary>
        /// Required property others set.
        /// </summary>
        private List<SourceItem> _sources = null;
        private Statuses _status = Statuses.Setup;
        /// <summary>
        /// Doesn't really effect ingesting operation but it's here for communication.
        /// </summary>
        public bool BackupFirst
        {
            get { return _backupFirst; }
            set
            {
                this.SetProperty(ref _backupFirst, value);
            }
        }
        /// <summary>
        /// Ingestion modes.  Standard, StackSwap, ChangeExtension, UsingMCFields.
        /// See Mode Notes on the IngestFile class for information.
        /// </summary>
        public IngestFile.IngestModes Mode
        {
            get { return _mode; }
            set
            {
                // Out-of-range values cast to the enum are ignored silently rather than rejected.
                if (Enum.IsDefined(typeof(IngestFile.IngestModes), value))
                {
                    if (_mode != value)
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting Mode: " + value.ToString());
                        this.SetProperty(ref _mode, value);
                        // StackSwap only validates with Replace, so Replace is forced here;
                        // switching away from StackSwap later does not restore the previous type.
                        if (_mode == IngestFile.IngestModes.StackSwap)
                        {
                            this.IngestType = IngestFile.IngestTypes.Replace;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Ingest Types for how the file contents are handled.  Replace, Clone, Stack.
        /// </summary>
        public IngestFile.IngestTypes IngestType
        {
            get { return _ingestType; }
            set
            {
                if (Enum.IsDefined(typeof(IngestFile.IngestTypes), value))
                {
                    if (_ingestType != value)
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting Ingest Type: " + value.ToString());
                        this.SetProperty(ref _ingestType, value);
                    }
                }
            }
        }
        /// <summary>
        /// Add the file as a new file to the top of the old file's stack (Clone/Replace only)
        /// NOTE: With Clone, the old file DOES NOT get the new stuff, the clone is set WITH the new stuff.
        /// </summary>
        public bool StackClone
        {
            get { return _stackClone; }
            set
            {
                this.SetProperty(ref _stackClone, value);
            }
        }
        /// <summary>
        /// If we are cloning, only copy the metadata stats.
        /// </summary>
        public bool CloneOnlyStats
        {
            get { return _cloneOnlyStats; }
            set
            {
                this.SetProperty(ref _cloneOnlyStats, value);
            }
        }
        /// <summary>
        /// The user exception fields: Numeric and other.
        /// </summary>
        public IngesterExceptionFields UserExceptionFields
        {
            get { return _userExceptionFields; }
        }
        /// <summary>
        /// Promote the "new" file to the top of the old/new chain.
        /// </summary>
        public bool AddAsStackTop
        {
            get { return _addAsStackTop; }
            set
            {
                this.SetProperty(ref _addAsStackTop, value);
            }
        }
        /// <summary>
        /// Deletes the source file.
        /// </summary>
        public bool DeleteSource
        {
            get { return _deleteSource; }
            set
            {
                this.SetProperty(ref _deleteSource, value);
            }
        }
        /// <summary>
        /// Full control of the new file extension validation by verifying that the file extension is processed by MC.
        /// It's perhaps something non-standard or brand new (and doesn't work in MC, but we don't care
        ///  with this override on).
        /// </summary>
        public bool OverrideTypeMatching
        {
            get { return _overrideTypeMatching; }
            set
            {
                this.SetProperty(ref _overrideTypeMatching, value);
            }
        }

        /// <summary>
        /// SourceType refers to the type of works used in the Ingesting input - Single file or Playlist
        /// Will filenames be the old and new filenames for a single ingest or will they be playlists and validated as such, current settings.
        /// </summary>
        public Ingester.SourceTypes SourceType
        {
            get { return _sourceType; }
            set
            {
                if (Enum.IsDefined(typeof(Ingester.SourceTypes), value))
                {
                    if (_sourceType != value)
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting Source Type: " + value.ToString());
                        this.SetProperty(ref _sourceType, value);
                    }
                }
            }
        }
        /// <summary>
        /// Primary source for ingesting.  Can be a filename or a playlist name.
        /// </summary>
        public string SourceString
        {
            get { return _sourceString; }
            set
            {
                // Comparison ignores case, so a change only in letter case does not update the
                // value or trigger revalidation.
                if (!string.Equals(_sourceString, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting Source String: " + value);
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("Source String Unset.");
                    }
                    this.SetProperty(ref _sourceString, value);
                }
            }
        }
        /// <summary>
        /// Destination for ingesting.
        /// </summary>
        public string NewString
        {
            get { return _newString; }
            set
            {
                // NewString is only accepted in Standard mode, so set Mode before NewString or the
                // value is dropped.
                if (Mode == IngestFile.IngestModes.Standard && !string.Equals(_newString, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting New String: " + value);
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("New String Unset.");
                    }
                    this.SetProperty(ref _newString, value);
                }
            }
        }
        /// <summary>
        /// New file extension for ingesting.
        /// </summary>
        public string NewExtension
        {
            get { return _newExtension; }
            set
            {
                // NewExtension is only accepted in ChangeExtension mode; set Mode first.
                if (Mode == IngestFile.IngestModes.ChangeExtension && !string.Equals(_newExtension, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Logging.SimpleLogger.Instance.Trace("Setting New Extension: " + value);
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("New Extension Unset.");
                    }
                    this.SetProperty(ref _newExtension, value);
                }
            }
        }
        /// <summary>
        /// Just for communication.
        /// </summary>
        public Statuses Status
        {
            get { return _status; }
            private set
            {
                if (Enum.IsDefined(typeof(Statuses), value))
                {
                    this.SetProperty(ref _status, value);
                }
            }
        }
        /// <summary>
        /// We probably want to use NewString or NewPlaylist to restore the source list after this enumerable has been iterated, so
        /// then we can do this again on a new file, or to just reset the ingester.
        /// </summary>
        public List<SourceItem> Sources
        {
            get
            {
                // Created lazily so Sources is never null, which makes the null test in
                // IngestAsync always false.
                if (_sources == null)
                {
                    _sources = new List<SourceItem>();
                }
                return _sources;
            }
        }

        /// <summary>
        /// Raised after the validation event to a successful ending.
        /// </summary>
        public event EventHandler<IngesterValidatedEventArgs> IngesterValidated;
        
        //
        // These two events are for the asynchronous worker.
        //

        public event ProgressChangedEventHandler ProgressChanged;
        /// <summary>
        /// For the background worker, when the run is totally done.
        /// </summary>
        public event RunWorkerCompletedEventHandler RunWorkerCompleted = null;

        //
        // Constructors.
        //

        public Ingester()
        {
            // The handler is attached before the first Status write, so even construction goes
            // through Ingester_PropertyChanged.
            this.PropertyChanged += new PropertyChangedEventHandler(Ingester_PropertyChanged);
            this.Status = Statuses.Setup;

            // The exception fields are copied into a static on MCCore, so the last Ingester
            // constructed sets them for every instance.
            this._userExceptionFields = IngesterExceptionFields.Factory();
            // Copy the user exception fields to the MCCore for quick access.
            MCCore.CopyMetadataUserExceptFields = this._userExceptionFields.UserExceptionFields.ToArray();
        }
        /// <summary>
        /// Should be called prior to processing ANY files to ensure that the object is ready to process.  People should also
        /// watch for the OnIngesterValidated event to return TRUE if they are not calling this method manually.
        /// IMPORTANT: You need to run this AFTER you have all your settings set up and then do it again if you change settings.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateIngesterReady(bool hideErrors = false)
        {
            // We are not in the Basic Setup State so Verify Everything First.
            if (Status > Statuses.Setup)
            {
                Logging.SimpleLogger.Instance.Info("Validating Ingester Settings:");
            }
            else
            {
                Logging.SimpleLogger.Instance.Trace("Validating Ingester Settings:");
            }

            // Anything past Ready (Processing, Completed, Cancelled, Failed) is refused, so a
            // finished or cancelled Ingester never runs again until Status returns to Setup.
            if (Status > Statuses.Ready)
            {
                // Throw on Invalid States
                // We could allow it, but if come in as Cancelled, we need to make sure it does not run, even if everything is set right.
                InvalidOperationException ioex = new InvalidOperationException("Ingester Status has already been run. Current Status: " + Status.ToString());
                ValidationFailed(ioex, "Status", hideErrors);
                return false;
            }
            if (Status > Statuses.Setup)
            {
                Logging.SimpleLogger.Instance.Info("  Status: " + this.Status.ToString());
            }
            else
            {
                Logging.SimpleLogger.Instance.Trace("  Status: " + this.Status.ToString());
            }

            if (ValidateMode(Mode, hideErrors))
            {
                if (Status > Statuses.Setup)
                {
                    Logging.SimpleLogger.Instance.Info("  Mode: " + Mode.ToString());
                }
                else
                {
                    Logging.SimpleLogger.Instance.Trace("  Mode: " + Mode.ToString());
                }
            }
            else
            {
                return false; // it already logged the error and handled it.
            }

            if (ValidateIngestType(IngestType, hideErrors))
            {
                if (Status > Statuses.Setup)
                {
                    Logging.SimpleLogger.Instance.Info("  Ingest Type: " + IngestType.ToString());
                }
                else
                {
                    Logging.SimpleLogger.Instance.Trace("  Ingest Type: " + IngestType.ToString());
                }
            }
            else
            {
                return false; // it already logged the error and handled it.
            }

            if (ValidateSources(hideErrors))
            {
                if (Status > Statuses.Setup)
                {
                    Logging.SimpleLogger.Instance.Info("  Sources: Validated.");
                }
                else
                {
                    Logging.SimpleLogger.Instance.Trace("  Sources: Validated.");
                }
            }
            else
            {
                return false; // it already logged the error and handled it.
            }

            OnIngesterValidated(new IngesterValidatedEventArgs(true, null, null));
            return true;
        }
        /// <summary>
        /// Validate the mode before setting it.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateMode(IngestFile.IngestModes value, bool hideErrors = false)
        {
            switch (value)
            {
                case IngestFile.IngestModes.ChangeExtension:
                    // New Extension cannot be empty, and must be valid.
                    if (ValidateNewExtension(this.NewExtension, hideErrors))
                    {
                        if (Status > Statuses.Setup)
                        {
                            Logging.SimpleLogger.Instance.Info("  New Extension: " + this.NewExtension);
                        }
                        else
                        {
                            Logging.SimpleLogger.Instance.Trace("  New Extension: " + this.NewExtension);
                        }
                        return true;
                    }
                    else
                        return false; // it already logged the error and handled it.
                case IngestFile.IngestModes.StackSwap:
                    // It must have a mode of Replace.  We don't assume to impart that here, only verify it
                    // is already the case.
                    if (Status > Statuses.Setup)
                    {
                        Logging.SimpleLogger.Instance.Info("  Mode: " + Mode.ToString());
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("  Mode: " + Mode.ToString());
                    }
                    // StackSwap is only verified against Replace here; the Mode setter is what
                    // actually sets Replace.
                    if (this.IngestType == IngestFile.IngestTypes.Replace)
                    {
                        return true;
                    }
                    else
                    {
                        InvalidOperationException ioex = new InvalidOperationException("Ingester StackSwap Mode is selected with an invalid Type (only Replace is valid): " + this.IngestType.ToString());
                        ValidationFailed(ioex, "Mode", hideErrors);
                        return false; // it already logged the error and handled it.
                    }
                // Standard mode needs nothing extra here; its NewString is checked in
                // ValidateSources.
                case IngestFile.IngestModes.Standard:
                    return true;
                case IngestFile.IngestModes.UsingMCFields:
                    if (Status > Statuses.Setup)
                    {
                        Logging.SimpleLogger.Instance.Info("  Mode: " + Mode.ToString());
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("  Mode: " + Mode.ToString());
                    }
                    
                    return true;
                default:
                    NotImplementedException nex = new NotImplementedException("ERROR: Ingester Mode is invalid: " + Mode.ToString());
                    ValidationFailed(nex, "Mode", hideErrors);
                    return false;
            }
        }
        /// <summary>
        /// Validate the ingest type before setting it.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateIngestType(IngestFile.IngestTypes value, bool hideErrors = false)
        {
            switch (value)
            {
                // Clone and Stack are rejected only in combination with StackSwap mode.
                case IngestFile.IngestTypes.Clone:
                    if (this.Mode == IngestFile.IngestModes.StackSwap)
                    {
                        InvalidOperationException ioex = new InvalidOperationException("StackSwap Mode cannot be used with the selected Ingest Type (only Replace is valid): " + this.IngestType.ToString());
                        ValidationFailed(ioex, "IngestType", hideErrors);
                        return false; // it already logged the error and handled it.
                    }
                    return true;
                case IngestFile.IngestTypes.Replace:

                    return true;
                case IngestFile.IngestTypes.Stack:
                    if (this.Mode == IngestFile.IngestModes.StackSwap)
                    {
                        InvalidOperationException ioex = new InvalidOperationException("StackSwap Mode cannot be used with the selected Ingest Type (only Replace is valid): " + this.IngestType.ToString());
                        ValidationFailed(ioex, "IngestType", hideErrors);
                        return false; // it already logged the error and handled it.
                    }
                    return true;
                default:
                    NotImplementedException nex = new NotImplementedException("ERROR: Ingester Type is invalid: " + value.ToString());
                    ValidationFailed(nex, "IngestType", hideErrors);
                    return false;
            }
        }
        /// <summary>
        /// Validate the sources before setting it.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateSources(bool hideErrors = false)
        {
            switch (this.SourceType)
            {
                case SourceTypes.Single:
                    if (Status > Statuses.Setup)
                    {
                        Logging.SimpleLogger.Instance.Info("  Source Type: " + SourceType.ToString());
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Trace("  Source Type: " + SourceType.ToString()); 
                    }
                    if (ValidateSourceFilename(SourceString, "SourceString", hideErrors))
                    {
                        if (Status > Statuses.Setup)
                        {
                            Logging.SimpleLogger.Instance.Info("  Valid Source File: " + SourceString);
                        }
                        else
                        {
                            Logging.SimpleLogger.Instance.Trace("  Valid Source File: " + SourceString);
                        }
                    }
                    else
                    {
                        return false; // it already logged the error and handled it.
                    }
                    if (this.Mode == IngestFile.IngestModes.Standard)
                    {
                        if (ValidateSourceFilename(NewString, "NewString", hideErrors))
                        {
                            if (Status > Statuses.Setup)
                            {
                                Logging.SimpleLogger.Instance.Info("  Valid New File: " + NewString);
                            }
                            else
                            {
                                Logging.SimpleLogger.Instance.Trace("  Valid New File: " + NewString);
                            }
                        }
                        else
                        {
                            return false; // it already logged the error and handled it.
                        }
                    }
                    if (this.Mode == IngestFile.IngestModes.ChangeExtension)
                    {
                        // hideErrors is not passed through here, so this check always throws on
                        // failure.
                        if (ValidateNewExtension(NewExtension))
                        {
                            if (Status > Statuses.Setup)
                            {
                                Logging.SimpleLogger.Instance.Info("  Valid New Extension: " + NewExtension);
                            }
                            else
                            {
                                Logging.SimpleLogger.Instance.Trace("  Valid New Extension: " + NewExtension);
                            }
                        }
                        else
                        {
                            return false; // it already logged the error and handled it.
                        }
                    }
                    break;
                case SourceTypes.Playlist:
                    // This logs at Info even in Setup, unlike the Single branch, which only traces
                    // until the Ingester leaves Setup.
                    Logging.SimpleLogger.Instance.Info("  Source Type: " + SourceType.ToString());
                    if (ValidateSourcePlaylist(SourceString, "SourceString", hideErrors))
                    {
                        if (Status > Statuses.Setup)
                        {
                            Logging.SimpleLogger.Instance.Info("  Valid Source Playlist: " + SourceString);
                        }
                        else
                        {
                            Logging.SimpleLogger.Instance.Trace("  Valid Source Playlist: " + SourceString);
                        }
                    }
                    else
                    {
                        return false; // it already logged the error and handled it.
                    }
                    // ValidateSourcePlaylist has just confirmed that the playlist exists, so
                    // GetPlaylist does not return null here.
                    int numberOfSourceFiles = MCCore.GetPlaylist(SourceString).GetFiles().GetNumberFiles();
                    if (numberOfSourceFiles < 1)
                    {
                        InvalidOperationException ioex = new InvalidOperationException("Source Playlist does not contain any files: " + SourceString);
                        ValidationFailed(ioex, "SourceString", hideErrors);
                        return false; // it already logged the error and handled it.
                    }
                    // NewString only is needed for Standard runmodes.
                    if (this.Mode == IngestFile.IngestModes.Standard)
                    {
                        if (ValidateSourcePlaylist(NewString, "NewString", hideErrors))
                        {
                            Logging.SimpleLogger.Instance.Info("  Valid New Playlist: " + NewString);
                        }
                        else
                        {
                            return false; // it already logged the error and handled it.
                        }
                        int numberNewFiles = MCCore.GetPlaylist(NewString).GetFiles().GetNumberFiles();
                        if (numberNewFiles < 1)
                        {
                            InvalidOperationException ioex = new InvalidOperationException("New Playlist does not contain any files: " + NewString);
                            ValidationFailed(ioex, "NewString", hideErrors);
                            return false; // it already logged the error and handled it.
                        }
                        // If the source is 304 and the new is 2, we will get an error at index 2 and barf hard.
                        if (numberOfSourceFiles != numberNewFiles)
                        {
                            InvalidOperationException ioex = new InvalidOperationException("Playlist count mismatch. (Source: " + numberOfSourceFiles.ToString() + ", New: " + numberNewFiles.ToString() + ")");
                            ValidationFailed(ioex, "SourceString", hideErrors);
                            return false; // it already logged the error and handled it.
                        }
                    }
                    break;
                default:
                    NotImplementedException nex = new NotImplementedException("Source Type is invalid: " + this.SourceType.ToString());
                    ValidationFailed(nex, "SourceType", hideErrors);
                    return false;
            }
            return true;
        }
        protected virtual bool ValidateNewExtension(string value, bool hideErrors = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                InvalidOperationException ioex = new InvalidOperationException("Ingester ChangeExtension Mode is selected, but NewExtension is empty.");
                ValidationFailed(ioex, "NewExtension", hideErrors);
                return false; // it already logged the error and handled it.
            }
            else
            {
                // Check to see if it's a valid file extension.
                if (value.Contains(" ") || !Utilities.StringUtilities.IsValidFileExtension(value, false))
                {
                    InvalidOperationException ioex = new InvalidOperationException("New Extension contains invalid characters: " + value);
                    ValidationFailed(ioex, "NewExtension", hideErrors);
                    return false; // it already logged the error and handled it.
                }
                return true;
            }
        }
        protected virtual bool ValidateSourceFilename(string value, string propertyName, bool hideErrors = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                InvalidOperationException ioex = new InvalidOperationException(propertyName + " Source filename is null or empty.");
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            // This rejects NewString in Single mode too, because the check uses the Ingester's
            // SourceType, not the property being tested.
            if (SourceType != SourceTypes.Single)
            {
                InvalidOperationException ioex = new InvalidOperationException("Playlist Source Type cannot accept a file-type source: " + value);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            string tempPath;
			try
			{
				tempPath = Path.GetDirectoryName(value);
			}
			catch (Exception ex)
			{
				if (ex is PathTooLongException)
				{
					InvalidOperationException ioex = new InvalidOperationException(propertyName + "Source filename is too long: " + value, ex);
					ValidationFailed(ioex, propertyName, hideErrors);
					return false; // it already logged the error and handled it.
				}
				else
				{
					InvalidOperationException ioex = new InvalidOperationException("Unable to validate " + propertyName + "source filename. Error: " + ex.Message, ex);
					ValidationFailed(ioex, propertyName, hideErrors);
					return false; // it already logged the error and handled it.
				}
			}
            // A bare file name with no directory gives an empty directory name and is rejected, so
            // a full path is needed.
            if (string.IsNullOrEmpty(tempPath))
            {
                InvalidOperationException ioex = new InvalidOperationException(propertyName + " Source filename is not a valid file path: " + value);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            // Validate only if it's not already managed by MC (could be if we are just changing the extension).
            if (!File.Exists(value) && !MCCore.IsFileImported(value))
            {
                InvalidOperationException ioex = new InvalidOperationException(propertyName + " Source file does not exist on disk and is not imported into Media Center: " + value);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            return true;
        }
        protected virtual bool ValidateSourcePlaylist(string value, string propertyName, bool hideErrors = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                InvalidOperationException ioex = new InvalidOperationException(propertyName + " Source playlist is null or empty:" + propertyName);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            if (SourceType != SourceTypes.Playlist)
            {
                InvalidOperationException ioex = new InvalidOperationException("Single File Source Type cannot accept a playlist-type source: " + value);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            // Only the playlist's existence is checked here; emptiness is tested by the caller.
            if (MCCore.GetPlaylist(value) == null)
            {
                InvalidOperationException ioex = new InvalidOperationException(propertyName + " Playlist does not exist in Media Center: " + value);
                ValidationFailed(ioex, propertyName, hideErrors);
                return false; // it already logged the error and handled it.
            }
            return true;
        }
        /// <summary>
        /// Handle failed validation (something that would prevent the actual IngestFile ingest from not failing if run).
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="errorTriggerPropertyName"></param>
        protected virtual void ValidationFailed(Exception ex, string errorTriggerPropertyName, bool hideErrors)
        {
            // Failures before the Ingester leaves Setup are only traced, since property setters
            // revalidate on every change.
            if (Status > Statuses.Setup)
            {
                Logging.SimpleLogger.Instance.Warn("Validation Failed: " + ex.Message);
            }
            else
            {
                Logging.SimpleLogger.Instance.Trace("Auto-Validation Attempt Failed: " + ex.Message);
            }
            // With hideErrors false the exception is thrown and no failure event is raised; with
            // it true, callers learn of the failure only through IngesterValidated.
            if (!hideErrors)
            {
                // throw ex is used on a freshly created exception, so no earlier stack trace is
                // lost.
                throw ex;
            }
            else
            {
                OnIngesterValidated(new IngesterValidatedEventArgs(false, ex, errorTriggerPropertyName));
            }
        }
        /// <summary>
        /// Lets us put the IngesterValidatedEvent in a single place for all instances of ValidateIngester(s).
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnIngesterValidated(IngesterValidatedEventArgs e)
        {
            EventHandler<IngesterValidatedEventArgs> ingesterValidated = IngesterValidated;
            if (ingesterValidated != null)
            {
                ingesterValidated(this, e);
            }
        }

        /// <summary>
        /// When we are done populating the Ingester, call LoadIngester() to loads the Sources list based on checks.
        /// This does not validate, and will EXPLODE on invalid input. It is recommended that the Load method be a user
        /// pressed Process button prior to a Go/Ingest button press if OK.
        /// </summary>
        /// <returns></returns>
        public bool LoadIngester(bool hideErrors = false)
        {
            // _locker is static, so loading and ingesting are serialized across every Ingester
            // instance, not just this one.
            lock (_locker)
            {
                // Loading is accepted as well as Setup because LoadIngesterAsync sets Loading
                // before its worker calls back into this method.
                if (Status == Statuses.Setup || Status == Statuses.Loading)
                {
                    // We need to validate, since we may not come here through Validation.
                    if (Status == Statuses.Setup)
                    {
                        Status = Statuses.Loading;
                    }
                    if (!ValidateIngesterReady(hideErrors))
                    {
                        Logging.SimpleLogger.Instance.Error("Error Loading Ingester: Validation failed.");
                        return false;
                    }
                    if (FillSourceList())
                    {
                        Logging.SimpleLogger.Instance.Trace("LoadIngester: Completed Successfully.");
                        return true;
                    }
                    else
                    {
                        Logging.SimpleLogger.Instance.Error("Error Loading Ingester: Filling the Source List Failed");
                        if (!hideErrors)
                        {
                            throw new InvalidOperationException("Filling the Source List Failed");
                        }
                        return false;
                    }
                }
                else
                {
                    Logging.SimpleLogger.Instance.Error("Error Loading Ingester: Current Status is Not Permitted: " + Status.ToString());
                    if (!hideErrors)
                    {
                        throw new InvalidOperationException("Error Loading Ingester: Current Status is Not Permitted: " + Status.ToString());
                    }
                    return false;
                }
            }
        }
        private BackgroundWorker LoadWorker;    // for when we validate/load asynchronously
        /// <summary>
        /// Raised when the asynchronous load of the Ingester has completed.
        /// </summary>
        protected event RunWorkerCompletedEventHandler LoadWorkerCompleted;
        /// <summary>
        /// This is for background validation/load.  To turn this on, call LoadIngesterAsync() after the Ingester is set up and ready to be used but before IngestFiles are executed, eg. at the end of the calling application's setup tasks.
        /// After that, monitor the Boolean result to see if it loaded correctly or not.  Applications that call this automatic feature should know what they are doing.
        /// If they do not call this from somewhere they should, another call will be made from the setter of anything that breaks validation (eg. changing the extension when there was no extension in Validate mode).  That action will reset the Ingester.  You may need to do this again, you have been warned.
        /// </summary>
        public void LoadIngesterAsync()
        {
            // Only a Setup Ingester starts a load; a call while Loading or Ready is ignored.
            if (Status == Statuses.Setup)
            {
                Status = Statuses.Loading;
                InitializeLoadWorker();
                LoadWorker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Initializes the BackgroundWorker object.
        /// </summary>
        private void InitializeLoadWorker()
        {
            this.LoadWorker = new BackgroundWorker();
            this.LoadWorker.DoWork += LoadWorker_DoWork;
            this.LoadWorker.RunWorkerCompleted += LoadWorker_RunWorkerCompleted;
        }
        /// <summary>
        /// This is for loading the Ingester asynchronously.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void LoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // LoadIngester takes the same lock again on this thread; a C# lock is re-entrant, so
            // this nesting does not deadlock.
            lock (_locker)
            {
                // LoadIngester is called here without hideErrors, so a validation failure throws
                // and reaches LoadWorker_RunWorkerCompleted as e.Error rather than as a false
                // result.
                e.Result = this.LoadIngester();
            }
        }
        /// <summary>
        /// This is for loading the Ingester asynchronously.  This routine is a convenicne and handles when the load operation completes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void LoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Status stays at Loading after a failed load; nothing returns it to Setup here.
            if (e.Error != null)
            {
                // This truly should never happen. But this way, we know about unhandled exceptions in our code.
                Logging.SimpleLogger.Instance.Info("Loading Ingester Failed: " + e.Error.Message + " (Source: " + e.Error.Source + ")");
            }
            else
            {
                Logging.SimpleLogger.Instance.Trace("Ingester Load Completed: " + ((bool)e.Result).ToString());
                if ((bool)e.Result)
                {
                    // Only a successful background load moves Status to Ready; a synchronous
                    // LoadIngester leaves Status at Loading.
                    this.Status = Statuses.Ready;
                }
            }
            // This does work if someone monitors this event :D
            if (LoadWorkerCompleted != null)
            {
                LoadWorkerCompleted(this, e);
            }
        }

        /// <summary>
        /// Using the settings in this Ingester, fill the Sources list with the correct items while validating the situation.
        /// </summary>
        /// <returns></returns>
        private bool FillSourceList()
        {
            Logging.SimpleLogger.Instance.Info("Processing Sources:");

            // Check our input variables.  Called from the public method, so we can skip abor error report.
            if (this.Status != Statuses.Loading && !this.ValidateSources())
            {
                return false;
            }
            // Get rid of existing sources - always go through this routine right before you ingest in this class to avoid problems.
            Sources.Clear();
            switch (this.SourceType)
            {
                case SourceTypes.Single:
                    Sources.Add(new SourceItem());
                    Sources[0].SourceFilename = this.SourceString;
                    Logging.SimpleLogger.Instance.Info("Source Added: " + Sources[0].SourceFilename);
                    if (this.Mode == IngestFile.IngestModes.Standard)
                    {
                        Sources[0].NewFilename = this.NewString;
                        Logging.SimpleLogger.Instance.Info("  New Filename: " + Sources[0].NewFilename);
                    }
                    return true;
                case SourceTypes.Playlist:
                    MediaCenter.IMJPlaylistAutomation sourcePlaylist = MCCore.GetPlaylist(this.SourceString);
                    int numberOfFiles = sourcePlaylist.GetFiles().GetNumberFiles();
                    // Outside Standard mode NewString may be empty and this lookup goes unused.
                    MediaCenter.IMJPlaylistAutomation newPlaylist = MCCore.GetPlaylist(this.NewString);
                    // Pairs are matched by playlist position: item j of the source playlist goes
                    // with item j of the new playlist.
                    for (int j = 0; j < numberOfFiles; j++)
                    {
                        SourceItem source = new SourceItem();
                        source.SourceFilename = sourcePlaylist.GetFiles().GetFile(j).Filename;
                        if (this.Mode == IngestFile.IngestModes.Standard)
                        {
                            source.NewFilename = newPlaylist.GetFiles().GetFile(j).Filename;
                        }
                        Sources.Add(source);
                        Logging.SimpleLogger.Instance.Info("Source Added: " + source.SourceFilename);
                        if (this.Mode == IngestFile.IngestModes.Standard)
                        {
                            Logging.SimpleLogger.Instance.Info("  New Filename: " + source.NewFilename);
                        }
                    }
                    return true;
                default:
                    throw new NotImplementedException("Source Type is invalid: " + SourceType.ToString());
            }                    
        }
        /// <summary>
        /// Ingest a source import file to one or more new files in Media Center.
        /// </summary>
        public Statuses Ingest()
        {
            lock (_locker)
            {
                // Make sure we are loaded or validated first.
                if (Status == Statuses.Setup)
                {
                    // A synchronous load leaves Status at Loading, so a successful one is made
                    // Ready here.
                    if (LoadIngester())
                    {
                        Status = Statuses.Ready;
                    }
                }
                if (Status == Statuses.Ready)
                {
                    // Verify settings.
                    if (!ValidateIngesterReady())
                    {
                        // Re-validating here catches settings changed since the load; the Sources
                        // list itself is not rebuilt.
                        return Statuses.Failed; // Things have changed since the last load as a ready object, but we should have known that.
                    }

                    Status = Statuses.Processing;

                    // Backup library if configured to do so.
                    if (this.BackupFirst)
                    {
                        MCCore.BackupLibrary();
                    }
                    // Process.
                    Statuses localStatus = Statuses.Completed;
                    foreach (SourceItem source in this.Sources)
                    {
                        // Each source gets its own IngestFile, kept on the SourceItem so its
                        // per-file Status can be read after the run.
                        IngestFile fi = new IngestFile(this.Mode, this.IngestType, true);
                        source.IngestFile = fi;
                        fi.OldFile = source.SourceFile;
                        // Don't null out the settings in the ingest file if the ingester is playlist based which will only process single files somehow.
                        if (source.NewFilename != null)
                        {
                            fi.NewFilename = source.NewFilename;
                        }
                        fi.NewExtension = this.NewExtension;
                        fi.CloneOnlyStats = this.CloneOnlyStats;
                        fi.DeleteSourceFile = this.DeleteSource;
                        fi.OverrideTypeMatching = this.OverrideTypeMatching;
                        fi.StackAddAsTop = this.AddAsStackTop;
                        fi.StackCloneSource = this.StackClone;
                        if (fi.Process() != IngestFile.Statuses.Completed)
                        {
                            localStatus = Statuses.Failed;
                        }
                    }

                    Status = localStatus;
                    return localStatus;
                }
                return this.Status;
            }
        }
        private BackgroundWorker BackgroundWorker;    // For Multi File Ingesting
        /// <summary>
        /// Start the running process asynchronously.  This only runs if the Ingester is Ready.
        /// </summary>
        /// <returns></returns>
        public void IngestAsync()
        {
            if (Status == Statuses.Ready)
            {
                // An empty Sources list ends the run at once as Cancelled without starting a
                // worker or raising RunWorkerCompleted.
                if (Sources == null || Sources.Count() == 0)
                {
                    Status = Statuses.Cancelled;
                    return;
                }
                // Status is set to Processing before the worker starts, so a second IngestAsync
                // call sees a non-Ready status and does nothing.
                Status = Statuses.Processing;
                InitializeBackgroundWorker();
                BackgroundWorker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Create a shallow copy of this object.
        /// </summary>
        /// <returns></returns>
        public Ingester ShallowCopy()
        {
            // MemberwiseClone shares the exception fields and the other event subscribers with
            // the original; the copy gets its own Sources list and revalidates itself.
            Ingester copy = this.MemberwiseClone() as Ingester;
            copy._sources = new List<SourceItem>(this.Sources);
            copy.PropertyChanged -= this.Ingester_PropertyChanged;
            copy.PropertyChanged += copy.Ingester_PropertyChanged;
            return copy;
        }

        /// <summary>
        /// If they change this after it's loaded or try to ingest, then it will induce another LoadIngester() for unexpected behavior
        /// not catch in a validation check (it will also force another validation).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Ingester_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                case "IngestType":
                case "SourceType":
                case "NewExtension":
                case "SourceString":
                case "NewString":
                    // Any change to these six settings re-runs validation with errors hidden; a
                    // pass starts a background load (a Ready Ingester drops back to Setup first, so
                    // its Sources are loaded again), a failure drops Status back to Setup so a
                    // later Ingest or LoadIngesterAsync starts from scratch.
                    if (ValidateIngesterReady(true))
                    {
                        if (Status == Statuses.Ready)
                        {
                            Status = Statuses.Setup;
                        }
                        LoadIngesterAsync();
                    }
                    else
                    {
                        // Setting Status raises PropertyChanged for "Status", which falls to the
                        // default case here, so this does not recurse.
                        Status = Statuses.Setup;
                    }
                    break;
                // Don't care.
                default:
                    break;
            }
        }
        /// <summary>
        /// Initializes the BackgroundWorker object.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            this.BackgroundWorker = new BackgroundWorker();
            this.BackgroundWorker.WorkerReportsProgress = true;
            this.BackgroundWorker.WorkerSupportsCancellation = true;
            this.BackgroundWorker.DoWork += BackgroundWorker_DoWork;
            this.BackgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            this.BackgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
        }
        /// <summary>
        /// Supply this to the background process to cancel.
        /// </summary>
        public void CancelIngestAsync()
        {
            if (this.BackgroundWorker != null && this.BackgroundWorker.WorkerSupportsCancellation)
            {
                // Cancel the asynchronous operation.
                this.BackgroundWorker.CancelAsync();
            }
        }
        /// <summary>
        /// What to do when the BackgroundWorker actually does it's work.  You can call IngestAsync(), but it uses this methods logic.
        /// Because it uses this logic, often it's better to call the asynchronous method from the calling method. Start with IngestAsync and take
        /// it from there.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (_locker)
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                // Backup library if configured to do so.
                if (this.BackupFirst)
                {
                    MCCore.BackupLibrary();
                }
                Statuses localStatus = Statuses.Completed;
                foreach (SourceItem source in this.Sources)
                {
                    // Cancellation is checked only between files; the file being processed always
                    // finishes first.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        break;
                    }
                    else
                    {
                        IngestFile fi = new IngestFile(this.Mode, this.IngestType, true);
                        source.IngestFile = fi;
                        fi.OldFile = source.SourceFile;
                        // Don't null out the settings in the ingest file if the ingester is playlist based which will only process single files somehow.
                        if (source.NewFilename != null)
                        {
                            fi.NewFilename = source.NewFilename;
                        }
                        fi.NewExtension = this.NewExtension;
                        fi.CloneOnlyStats = this.CloneOnlyStats;
                        fi.DeleteSourceFile = this.DeleteSource;
                        fi.OverrideTypeMatching = this.OverrideTypeMatching;
                        fi.StackAddAsTop = this.AddAsStackTop;
                        fi.StackCloneSource = this.StackClone;
                        if (fi.Process() != IngestFile.Statuses.Completed)
                        {
                            localStatus = Statuses.Failed;
                        }
                        // Report the index (1st file is 1).
                        BackgroundWorker.ReportProgress(Sources.IndexOf(source) + 1);
                    }
                }
                // On cancellation e.Result is still set, but the completed handler reads
                // e.Cancelled first and ignores it.
                e.Result = localStatus;
            }
        }
        /// <summary>
        /// Handle when the BackgroundWorker completes the worker to report to the screen or hand to the error handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handle the whole exception problem in a background thread by popping it into the UI.
            if (e.Error != null)
            {
                // A worker exception is rethrown here on the thread that raises
                // RunWorkerCompleted; RunWorkerCompleted subscribers are not called in that case.
                throw new InvalidOperationException("There was an unhandled exception in a background thread: " + e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                Status = Statuses.Cancelled;
            }
            else
            {
                // Result always holds a Statuses value set by BackgroundWorker_DoWork, either
                // Completed or Failed.
                Status = (Statuses)e.Result;
            }
            // Event for additional handling.
            if (RunWorkerCompleted != null)
            {
                RunWorkerCompleted(this, e);
            }
        }
        /// <summary>
        /// Handle the BackgroundWorker reporting progress to report to the screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged; 
        /// <summary>
        /// Allows raising of property changed events by a single method call, like SetProperty(ref _field, value);
        /// The property name is supplied by the caller member name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="name"></param>
        private void SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            // No event is raised when the value is unchanged, so assigning the same value never
            // triggers revalidation.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChangedEventHandler propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
        }
    }
}
