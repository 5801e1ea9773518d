using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MCnet.COM;

using prirenix.Common.Utilities;
using prirenix.Common.Logging;

namespace MCnet.Legacy {
    /// <summary>
    /// This item marks a new file to be added to the Media Center Library or replace an existing library item in a certain way.  These items are used by the IngesterManager to take a set of source files and ingest process to create a set of completed files.
    /// <para>Use this class when you need to ingest a file into the Media Center library or replace an existing library file to track the file's source and final destination.</para>
    /// </summary>
    public class IngestFile {
        #region Private Fields
        private IngestFile.IngestModes _ingestMode;
        private bool _suppressErrors;
        private IngestFile.IngestTypes _ingestType;
        private bool _cloneOnlyStats;
        private bool _stackCloneSource;
        private bool _stackAddAsTop;
        private bool _deleteSourceFile;
        private bool _overrideTypeMatching;
        private MediaCenter.IMJFileAutomation _oldFile;
        private string _oldFilename;
        private int _oldFileKey;
        private MediaCenter.IMJFileAutomation _newFile;
        private string _newFilename;
        private int _newFileKey;
        private string _newExtension;
        private MediaCenter.IMJFileAutomation _resultFile;
        private IngestFile.Statuses _status;
        #endregion
        #region Public Properties
        /// <summary>
        /// Sets the IngestMode of this Ingest File Item.  This will also set defaults for the
        /// IngestModes.ChangeExtension: Sets the NewFilename if possible by using the OldFile and applying the NewExtension.
        /// IngestModes.UsingMCFields: Fills the item by pulling settings from the MC fields in the OldFile.
        /// IngestModes.StackSwap: Forces Ingest Type to be Replace.
        /// </summary>
        public IngestFile.IngestModes IngestMode {
            get { return _ingestMode; }
            set {
                _ingestMode = value;
                // Setting the mode has side effects. ChangeExtension derives NewFilename,
                // UsingMCFields reads settings from OldFile, and StackSwap forces Replace. Which
                // of these succeeds depends on OldFile and NewExtension already being set.
                switch(_ingestMode) {
                    case IngestFile.IngestModes.ChangeExtension:
                        // This returns null unless NewExtension and OldFile are both set. When the
                        // derived file is missing from disk it can throw, unless SuppressErrors is
                        // true.
                        string newFilename = this.GetExtensionModeNewFilename();
                        if(!string.IsNullOrEmpty(newFilename)) {
                            this.NewFilename = newFilename;
                        }
                        break;
                    case IngestFile.IngestModes.UsingMCFields:
                        // FillMCFields turns SuppressErrors on and may overwrite _ingestMode with
                        // the mode stored in OldFile. When OldFile is not set yet, it returns
                        // false and leaves the mode as UsingMCFields.
                        FillMCFields();
                        break;
                    case IngestFile.IngestModes.StackSwap:
                        this.IngestType = IngestFile.IngestTypes.Replace;
                        break;
                    default:
                        // Do nothing...
                        break;
                }
            }
        }
        /// <summary>
        /// Sets the Ingestion Type of this Ingest File Item.  Also checks for swapping errors, sets the implied IngestType to Replace
        /// if the IngestMode is StackSwap.
        /// </summary>
        public IngestFile.IngestTypes IngestType {
            get { return _ingestType; }
            set {
                // StackSwap always means Replace. Any other requested type is logged and ignored
                // while the mode is StackSwap.
                if(this.IngestMode == IngestModes.StackSwap) {
                    if(value != IngestFile.IngestTypes.Replace) {
                        SimpleLogger.Instance.Warn("Ingest File Warning: Stack Swap Mode is considered a replacement.  Ingest Type has been set to Replace automatically.");
                    }
                    _ingestType = IngestFile.IngestTypes.Replace;
                }
                else {
                    _ingestType = value;
                }
            }
        }
        /// <summary>
        /// Determines how the manager will handle errors.  False (default) is to throw the error; while True will suppress Argument Exceptions and leave the value null.
        /// </summary>
        public bool SuppressErrors {
            get { return _suppressErrors; }
            set { _suppressErrors = value; }
        }
        /// <summary>
        /// Determines if only the statistics will be copied to the new file, when using a clone mode operation.
        /// </summary>
        public bool CloneOnlyStats {
            get { return _cloneOnlyStats; }
            set { _cloneOnlyStats = value; }
        }
        /// <summary>
        /// Determines if the cloning process will add the source file as the top item in the new file; if this is false, a new file drop is created for the new file to ingest, to which the source file is then added as the top.  Used only with the Stacking mode.
        /// </summary>
        public bool StackCloneSource {
            get { return _stackCloneSource; }
            set { _stackCloneSource = value; }
        }
        /// <summary>
        /// Used only with the Stacking mode, determines if the source file is added as the top item or the bottom item.
        /// </summary>
        public bool StackAddAsTop {
            get { return _stackAddAsTop; }
            set { _stackAddAsTop = value; }
        }
        /// <summary>
        /// Determines if the source file will be deleted if this is a replacement ingest type.
        /// </summary>
        public bool DeleteSourceFile {
            get { return _deleteSourceFile; }
            set { _deleteSourceFile = value; }
        }
        /// <summary>
        /// Determines if the file type matching should be ignored with clone and replacement operations.
        /// </summary>
        public bool OverrideTypeMatching {
            get { return _overrideTypeMatching; }
            set { _overrideTypeMatching = value; }
        }
        /// <summary>
        /// The Old IMJFileAutomation is defined when a library file already exists that will be cloned, stacked, or replaced.
        /// </summary>
        public MediaCenter.IMJFileAutomation OldFile {
            get { return _oldFile; }
            set {
                _oldFile = value;
                // This reads Filename without a null check, so assigning null throws here. An
                // entry with an empty Filename only logs a warning and leaves the old key
                // unchanged.
                _oldFilename = _oldFile.Filename;
                if(string.IsNullOrEmpty(_oldFile.Filename)) {
                    SimpleLogger.Instance.Warn("Ingest File: The OldFile does not exist in Media Center.");
                }
                else {
                    _oldFileKey = _oldFile.GetKey();
                    _oldFilename = _oldFile.Filename;
                }
            }
        }
        /// <summary>
        /// Sets the old filename of the OldFile IMJFileAutomation.
        /// </summary>
        public string OldFilename {
            get { return _oldFilename; }
            set {
                // An invalid name is ignored silently, and neither the filename nor OldFile
                // changes.
                if(StringUtilities.IsValidFileName(value, false)) {
                    _oldFilename = value;
                    this.OldFile = MCCore.Instance.GetFile(value);
                }
            }
        }
        /// <summary>
        /// Sets the old file key of the OldFile IMJFileAutomation.
        /// </summary>
        public int OldFileKey {
            get { return _oldFileKey; }
            set {
                // _oldFile is replaced even when the key is not found. In that case _oldFileKey
                // and _oldFilename keep their previous values and no longer match _oldFile.
                _oldFile = MCCore.Instance.GetFileByKey(value);
                if(string.IsNullOrEmpty(_oldFile.Filename)) {
                    SimpleLogger.Instance.Warn("Ingest File Item Warning: The Old File Key does not exist in Media Center: " + value.ToString());
                }
                else {
                    _oldFileKey = _oldFile.GetKey();
                    _oldFilename = _oldFile.Filename;
                }
            }
        }
        /// <summary>
        /// The NewFile IMJFileAutomation is defined when a file already exists the file on disk.  Used primarily with the Change Extension mode.
        /// </summary>
        public MediaCenter.IMJFileAutomation NewFile {
            get { return _newFile; }
            set {
                // Unlike OldFile, an entry with an empty Filename is rejected here, and all three
                // new-file fields stay unchanged.
                if(string.IsNullOrEmpty(value.Filename)) {
                    SimpleLogger.Instance.Warn("Ingest File Item Warning: The NewFile does not exist in Media Center: " + value);
                }
                else {
                    _newFile = value;
                    _newFileKey = value.GetKey();
                    _newFilename = value.Filename;
                }
            }
        }
        /// <summary>
        /// The New Filename defines the new file that should be ingested.  If the new file already exists in Media Center, use NewFile instead.
        /// </summary>
        public string NewFilename {
            get { return _newFilename; }
            set {
                // The path must exist on disk. If Media Center also knows the file, NewFile and
                // NewFileKey are filled in, and the filename is replaced by the library's spelling
                // of it.
                if(File.Exists(value)) {
                    _newFilename = value;
                    MediaCenter.IMJFileAutomation newFile = MCCore.Instance.GetFile(value);
                    if(!string.IsNullOrEmpty(newFile.Filename)) {
                        _newFile = newFile;
                        _newFileKey = newFile.GetKey();
                        _newFilename = newFile.Filename;
                    }
                }
                else {
                    SimpleLogger.Instance.Warn("Ingest File Item Warning: The NewFilename does not exist on disk: " + value);
                }
            }
        }
        /// <summary>
        /// Defines the NewFilename using a file key, the NewFile file for the filename existing in Media Center at the key.
        /// </summary>
        public int NewFileKey {
            get { return _newFileKey; }
            set {
                MediaCenter.IMJFileAutomation newFile = MCCore.Instance.GetFileByKey(value);
                if(string.IsNullOrEmpty(newFile.Filename)) {
                    SimpleLogger.Instance.Warn("Ingest File Item Warning: The NewFileKey does not exist in Media Center: " + value);
                }
                else {
                    _newFile = newFile;
                    _newFileKey = newFile.GetKey();
                    _newFilename = newFile.Filename;
                }
            }
        }
        /// <summary>
        /// The New File Extension Name to be used during Change Extension mode.  If the new extension is provided, this item will set the NewFilename if it can using the nwe extension and the OldFile
        /// </summary>
        public string NewExtension {
            get { return _newExtension; }
            set {
                if(!string.IsNullOrEmpty(value)) {
                    // CheckExtension may return null when SuppressErrors is true, so an invalid
                    // extension clears NewExtension instead of keeping the earlier value. For
                    // example, "mkv" becomes ".mkv".
                    _newExtension = this.CheckExtension(value);
                }
                else {
                    _newExtension = value;
                }
                // This only has an effect in ChangeExtension mode with OldFile set, so the order
                // in which OldFile, NewExtension and IngestMode are assigned decides when
                // NewFilename gets derived.
                string newFilename = this.GetExtensionModeNewFilename();
                if(!string.IsNullOrEmpty(newFilename)) {
                    this.NewFilename = newFilename;
                }
            }
        }
        /// <summary>
        /// If set, this is the new file that was created for this ingestion using the Manager's process.
        /// </summary>
        public MediaCenter.IMJFileAutomation ResultFile {
            get { return _resultFile; }
            // Internal allows it to be accessed only in this assembly.
            internal set {
                _resultFile = value;
                // A result counts as Completed only when its filename equals NewFilename, ignoring
                // case. A null result or any other file marks the item Failed and logs an error.
                if(_resultFile != null && _resultFile.Filename.Equals(this.NewFilename, StringComparison.OrdinalIgnoreCase)) {
                    _status = IngestFile.Statuses.Completed;
                }
                else {
                    _status = IngestFile.Statuses.Failed;
                    SimpleLogger.Instance.Error("Ingest File FAILED: " + this.NewFilename);
                }
            }
        }
        /// <summary>
        /// After being processed, this is the new status of this item.  Statuses are Failed, Completed and Cancelled.
        /// </summary>
        public IngestFile.Statuses Status {
            get { return _status; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// This item marks a new file to be added to the Media Center Library or replace an existing file in a certain way.  These items are used by the IngesterManager to take a set of source files and ingest process to create a set of completed files.
        /// <para>Constructor with preselected IngestMode, SuppressErrors and IngestType.  The IngestMode must be set on construction, which also sets the default for the ingest type.</para>
        /// </summary>
        /// <param name="ingestMode">The Ingesteron File Manager mode in which this file item is being used.</param>
        public IngestFile(IngestFile.IngestModes ingestMode) {
            // The type is set before the mode, because the IngestType setter looks at the mode.
            // The mode setter then runs last, with the type already in place.
            if(ingestMode == IngestFile.IngestModes.StackSwap) {
                this.IngestType = IngestFile.IngestTypes.Replace;
            }
            else {
                this.IngestType = IngestFile.IngestTypes.Clone;
            }
            this.IngestMode = ingestMode;
        }
        /// <summary>
        /// This item marks a new file to be added to the Media Center Library or replace an existing file in a certain way.  These items are used by the IngesterManager to take a set of source files and ingest process to create a set of completed files.
        /// <para>Constructor with preselected IngestMode,SuppressErrors and IngestType.  The IngestMode must be set on construction, which also sets the default for the ingest type.</para>
        /// </summary>
        /// <param name="ingestMode">The Ingesteron File Manager mode in which this file item is being used.</param>
        /// <param name="suppressErrors">Determines whether or not to throw exceptions on errors.</param>
        public IngestFile(IngestFile.IngestModes ingestMode, bool suppressErrors) {
            this.SuppressErrors = suppressErrors;
            if(ingestMode == IngestFile.IngestModes.StackSwap) {
                this.IngestType = IngestFile.IngestTypes.Replace;
            }
            else {
                this.IngestType = IngestFile.IngestTypes.Clone;
            }
            this.IngestMode = ingestMode;
        }
        /// <summary>
        /// This item marks a new file to be added to the Media Center Library or replace an existing file in a certain way.  These items are used by the IngesterManager to take a set of source files and ingest process to create a set of completed files.
        /// <para>Constructor with preselected IngestMode, IngestType, and SuppressErrors.  The IngestMode must be set on construction, which also sets the default for the ingest type.</para>
        /// </summary>
        /// <param name="ingestMode">The Ingesteron File Manager mode in which this file item is being used.</param>
        /// <param name="ingestType">The ingestion process for the source file into the Media Center Library.</param>
        public IngestFile(IngestFile.IngestModes ingestMode, IngestFile.IngestTypes ingestType) {
            // The type is assigned while the mode is still its default, Standard, so it is
            // accepted as given. Assigning StackSwap afterwards then forces Replace.
            this.IngestType = ingestType; this.IngestMode = ingestMode;
        }
        /// <summary>
        /// This item marks a new file to be added to the Media Center Library or replace an existing file in a certain way.  These items are used by the IngesterManager to take a set of source files and ingest process to create a set of completed files.
        /// <para>Constructor with preselected IngestMode, IngestType, and SuppressErrors.  The IngestMode must be set on construction, which also sets the default for the ingest type.</para>
        /// </summary>
        /// <param name="ingestMode">The Ingesteron File Manager mode in which this file item is being used.</param>
        /// <param name="ingestType">The ingestion process for the source file into the Media Center Library.</param>
        /// <param name="suppressErrors">Determines whether or not to throw exceptions on errors.</param>
        public IngestFile(IngestFile.IngestModes ingestMode, IngestFile.IngestTypes ingestType, bool suppressErrors) {
            this.SuppressErrors = suppressErrors; this.IngestType = ingestType; this.IngestMode = ingestMode;
        }
        #endregion
        #region Methods
        private string CheckExtension(string newExtension) {
            // A null or empty extension, a space, or an invalid extension is an error. It throws
            // unless SuppressErrors is true, in which case it returns null.
            if(string.IsNullOrEmpty(newExtension) || newExtension.Contains(" ") || !StringUtilities.IsValidFileExtension(newExtension, false)) {
                SimpleLogger.Instance.Error("Ingest File Item Error: Invalid Extension provided (" + newExtension + ").");
                if(!this.SuppressErrors) {
                    throw new ArgumentException("Ingest File Item Error: Invalid Extension provided (" + newExtension + ").", "newExtension");
                }
                else {
                    return null;
                }
            }

            // A missing leading dot is added, so "mkv" and ".mkv" give the same result.
            if(StringUtilities.Left(newExtension, 1) != ".") {
                newExtension = "." + newExtension;
            }

            return newExtension;
        }
        private string GetExtensionModeNewFilename() {
            if(this.NewExtension != null) {
                if(this.IngestMode == IngestFile.IngestModes.ChangeExtension && this.OldFile != null && !string.IsNullOrEmpty(this.OldFile.Filename)) {
                    // The derived name is OldFile's path with the extension swapped, for example
                    // "C:\a\song.flac" plus ".mp3" gives "C:\a\song.mp3". That file must already
                    // exist on disk.
                    string newFilename = Path.ChangeExtension(this.OldFile.Filename, this.NewExtension);
                    if(File.Exists(newFilename)) {
                        return newFilename;
                    }
                    else {
                        SimpleLogger.Instance.Error("Ingest File Item Error: The NewFilename does not exist on disk: " + newFilename);
                        if(!this.SuppressErrors) {
                            throw new ArgumentException("Ingest File Item Error: The NewFilename does not exist on disk: " + newFilename);
                        }
                        else {
                            return null;
                        }
                    }
                }
                else {
                    return null;
                }
            }
            else {
                return null;
            }
        }
        private bool FillMCFields() {
            // Reading from fields always suppresses errors, so bad field values below are logged
            // and return null instead of throwing.
            this.SuppressErrors = true;
            if(this.OldFile == null || string.IsNullOrEmpty(this.OldFile.Filename)) {
                return false;
            }

            try {
                // The type is parsed first while the mode is still UsingMCFields, so the setter
                // accepts it as given. The mode is then written straight to the backing field so
                // the mode setter's side effects do not run again. Enum.Parse also accepts numeric
                // strings.
                this.IngestType = (IngestFile.IngestTypes)Enum.Parse(typeof(IngestFile.IngestTypes), this.OldFile.Get("MCnet-IngestType", false));
                this._ingestMode = (IngestFile.IngestModes)Enum.Parse(typeof(IngestFile.IngestModes), this.OldFile.Get("MCnet-IngestMode", false));
            }
            catch(Exception e) {
                if(e is ArgumentNullException) {
                    SimpleLogger.Instance.Error("Argument Null");
                    return false;
                }
                else if(e is ArgumentException) {
                    SimpleLogger.Instance.Error("Argument Exception");
                    return false;
                }
                else if(e is OverflowException) {
                    SimpleLogger.Instance.Error("Overflow Exception");
                    return false;
                }
                else {
                    throw;
                }
            }

            // A stored mode of UsingMCFields would make this item refer to itself, so the item is
            // rejected. By this point _ingestMode has already been overwritten.
            if(this._ingestMode == IngestFile.IngestModes.UsingMCFields) {
                SimpleLogger.Instance.Warn("Media Center's IngestMode Field may not be set to UsingMCFields: " + this.OldFile.Filename);
                SimpleLogger.Instance.Warn("  File will be skipped.");
                return false;
            }
            // The filename is applied before the extension. If the extension can be used to derive
            // a name, that derived name overwrites this one.
            if(!string.IsNullOrEmpty(this.OldFile.Get("MCnet-NewFilename", false))) {
                this.NewFilename = this.OldFile.Get("MCnet-NewFilename", false);
            }
            if(!string.IsNullOrEmpty(this.OldFile.Get("MCnet-NewExtension", false))) {
                this.NewExtension = this.OldFile.Get("MCnet-NewExtension", false);
            }
            this.CloneOnlyStats = MCCore.GetBooleanField(this.OldFile, "MCnet-CloneOnlyStats");
            this.DeleteSourceFile = MCCore.GetBooleanField(this.OldFile, "MCnet-DeleteSourceFile");
            this.StackAddAsTop = MCCore.GetBooleanField(this.OldFile, "MCnet-StackAddAsTop");
            this.StackCloneSource = MCCore.GetBooleanField(this.OldFile, "MCnet-StackCloneSource");
            return true;
        }

        /// <summary>
        /// The critical method to process Ingest Files using the configurations given to the item.
        /// </summary>
        public IngestFile.Statuses Process() {
            // For UsingMCFields the settings are re-read from OldFile when processing, which picks
            // up field changes made after construction. If FillMCFields already succeeded in the
            // setter, the mode has changed and this step is skipped.
            if(this.IngestMode == IngestFile.IngestModes.UsingMCFields) {
                if(!this.FillMCFields()) {
                    return IngestFile.Statuses.Failed;
                }
            }
            switch(this.IngestType) {
                case IngestFile.IngestTypes.Clone:
                    return this.ProcessClone();
                case IngestFile.IngestTypes.Stack:
                    return this.ProcessStack();
                case IngestFile.IngestTypes.Replace:
                    return this.ProcessReplacement();
                default:
                    throw new NotImplementedException("Ingest Type Not Implemented: " + this.IngestType.ToString());
            }
        }
        private IngestFile.Statuses ProcessClone() {
            // A missing OldFile sets ResultFile to null, which marks the item Failed, and returns
            // that status instead of throwing.
            if(this.OldFile == null || string.IsNullOrEmpty(this.OldFile.Filename)) {
                SimpleLogger.Instance.Error("Clone File Failed: The Existing File is not valid.");
                this.ResultFile = null;
                return this.Status;
            }
            if(this.IngestType != IngestFile.IngestTypes.Clone) {
                throw new InvalidOperationException("Cannot ProcessClone() on item when IngestType is not Clone.  Current IngestType: " + this.IngestType.ToString());
            }
            try {
                if(this.IngestMode == IngestFile.IngestModes.StackSwap) {
                    SimpleLogger.Instance.Error("Clone File Failed: Clone is not a valid Ingest Type for StackSwap Mode.");
                    this.ResultFile = null;
                    return this.Status;
                }
                else {
                    // CopyFileMetadata is expected to return the new library entry. The ResultFile
                    // setter then checks that it matches NewFilename.
                    this.ResultFile = MCCore.CopyFileMetadata(this.OldFile, this.NewFilename, this.CloneOnlyStats);
                    return this.Status;
                }
            }
            catch(Exception e) {
                if(this.SuppressErrors) {
                    SimpleLogger.Instance.Error("Clone File Failed: " + e.Message);
                    this.ResultFile = null;
                    return this.Status;
                }
                else {
                    throw;
                }
            }
        }
        private IngestFile.Statuses ProcessStack() {
            if(this.OldFile == null || string.IsNullOrEmpty(this.OldFile.Filename)) {
                SimpleLogger.Instance.Error("Stack New File Failed: The Existing File is not valid.");
                this.ResultFile = null;
                return this.Status;
            }
            if(this.IngestType != IngestFile.IngestTypes.Stack) {
                throw new InvalidOperationException("Cannot ProcessStack() on item when IngestType is not Stack.  Current IngestType: " + this.IngestType.ToString());
            }
            try {
                if(this.IngestMode == IngestFile.IngestModes.StackSwap) {
                    SimpleLogger.Instance.Error("Stack New File Failed: Stack is not a valid Ingest Type for StackSwap Mode.");
                    this.ResultFile = null;
                    return this.Status;
                }
                else {
                    // When StackCloneSource is set, metadata is copied before stacking. That
                    // copy's return value is not checked, and status depends only on the stack
                    // result.
                    if(this.StackCloneSource) {
                        MCCore.CopyFileMetadata(this.OldFile, this.NewFilename, this.CloneOnlyStats);
                    }
                    this.ResultFile = MCCore.AddFileToStack(this.OldFile, this.NewFilename, this.StackAddAsTop);
                    return this.Status;
                }
            }
            catch(Exception e) {
                if(this.SuppressErrors) {
                    SimpleLogger.Instance.Error("Stack New File Failed: " + e.Message);
                    this.ResultFile = null;
                    return this.Status;
                }
                else {
                    throw;
                }
            }
        }
        private IngestFile.Statuses ProcessReplacement() {
            if(this.OldFile == null || string.IsNullOrEmpty(this.OldFile.Filename)) {
                SimpleLogger.Instance.Error("Replace File Failed: The OldFile is not valid.");
                this.ResultFile = null;
                return this.Status;
            }
            if(this.IngestType != IngestFile.IngestTypes.Replace) {
                throw new InvalidOperationException("Cannot ProcessReplacement() on item when IngestType is not Replace.  Current IngestType: " + this.IngestType.ToString());
            }
            try {
                switch(this.IngestMode) {
                    case IngestFile.IngestModes.Standard:
                        // Only Standard and ChangeExtension pass OverrideTypeMatching. StackSwap
                        // does not pass it.
                        this.ResultFile = MCCore.ReplaceFile(this.OldFile, this.NewFilename, this.DeleteSourceFile, this.OverrideTypeMatching);
                        return this.Status;
                    case IngestFile.IngestModes.ChangeExtension:
                        if(this.NewExtension != null) {
                            this.ResultFile = MCCore.ReplaceFileExtension(this.OldFile, this.NewExtension, this.DeleteSourceFile, this.OverrideTypeMatching);
                            return this.Status;
                        }
                        else {
                            SimpleLogger.Instance.Error("Replace File Failed: The New Extension was not given.");
                            this.ResultFile = null;
                            return this.Status;
                        }
                    case IngestFile.IngestModes.StackSwap:
                        SimpleLogger.Instance.Info("Replacing File with Stack Top:");
                        // The stack top must exist and must be a different entry from OldFile.
                        // Otherwise there is nothing to swap and the item fails.
                        MediaCenter.IMJFileAutomation stackTop = MCCore.GetStackTop(this.OldFile);
                        if(stackTop == null) {
                            SimpleLogger.Instance.Error("  Replace File Error: Selected file has no stack top: " + this.OldFile.Filename);
                            this.ResultFile = null;
                            return this.Status;
                        }
                        if(stackTop.GetKey() == this.OldFile.GetKey()) {
                            SimpleLogger.Instance.Error("  Replace File Error: Selected file is already stack top: " + this.OldFile.Filename);
                            this.ResultFile = null;
                            return this.Status;
                        }
                        else {
                            // NewFilename is set to the stack top first, so the ResultFile setter
                            // compares against the file that actually replaced the old one.
                            this.NewFilename = stackTop.Filename;
                            this.ResultFile = MCCore.ReplaceFile(this.OldFile, stackTop.Filename, this.DeleteSourceFile);
                            return this.Status;
                        }
                    default:
                        throw new NotImplementedException("Unknown IngestMode for Item: " + this.IngestMode + " : " + this.NewFilename);
                }
            }
            catch(Exception e) {
                // Only with SuppressErrors does an exception become a Failed status. Otherwise it
                // is rethrown, and Status keeps its earlier value.
                if(this.SuppressErrors) {
                    SimpleLogger.Instance.Error("Replace New File Failed: " + e.Message);
                    this.ResultFile = null;
                    return this.Status;
                }
                else {
                    throw;
                }
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// Enumeration to define the different types of Ingestion that the Manager can perform.  Used with IngestFile.
        /// </summary>
        public enum IngestModes {
            /// <summary>
            /// The Standard Ingest Mode.  Uses standard options for ingestion.
            /// <para>Uses: NewFilename, DeleteSourceFile, OverrideTypeMatching.</para>
            /// </summary>
            Standard = 0,
            /// <summary>
            /// Changes the extension of the Old File only and replaces it with the new file.
            /// <para>Uses: NewExtension, DeleteSourceFile, OverrideTypeMatching.</para>
            /// </summary>
            ChangeExtension = 1,
            /// <summary>
            /// Replaces the old file with the top item of it's stack.
            /// <para>Uses: DeleteSourceFile.</para>
            /// </summary>
            StackSwap = 2,
            /// <summary>
            /// Uses MC Fields to determine the ingestion parameters.  Used with the other modes.
            /// </summary>
            UsingMCFields =3 
        }
        /// <summary>
        /// Enumeration to define the different Types of Ingestion that the Manager can perform.
        /// </summary>
        public enum IngestTypes {
            /// <summary>
            /// This is a file to clone from the OldFile key to the NewFilename.
            /// </summary>
            Clone = 0,
            /// <summary>
            /// This is a file to ingest as a new stacked file for the OldFile key.
            /// </summary>
            Stack = 1,
            /// <summary>
            /// This is a file to ingest that will replace the OldFile key.
            /// </summary>
            Replace = 2
        }
        /// <summary>
        /// Unprocessed is the default until ResultFile is assigned. Nothing in the suite sets
        /// Cancelled.
        /// </summary>
        public enum Statuses {
            Unprocessed = 0,
            Completed = 1,
            Cancelled = 2,
            Failed = 3 };
        #endregion
    }
}
