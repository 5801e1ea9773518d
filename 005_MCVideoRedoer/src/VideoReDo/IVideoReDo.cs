namespace VideoReDo
{

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    ///   Interface IVideoReDo
    /// </summary>
    [ComImport()]
    [Guid("46C3A876-C5A0-4B7C-83BD-7AFED33DB1F3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVideoReDo
    {

        /// <summary>
        /// The output percentage, read only while IsOutputInProgress is true; callers round it to
        /// an int.
        /// </summary>
        double OutputPercentComplete
        {
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }

        /// <summary>
        ///   DispId: 13
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool IsOutputInProgress();

        /// <summary>
        ///   DispId: 19
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Close();

        /// <summary>
        ///   DispId: 28
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double GetProgramDuration();

        /// <summary>
        /// Reports whether an ad scan is still running; the processor keeps polling while either
        /// this or output is active.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool IsScanInProgress();

        /// <summary>
        /// The cursor position in milliseconds, used to estimate scan progress because no scan
        /// percentage is available.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCursorTimeMsec();

        /// <summary>
        /// Requests an abort only; callers must poll IsOutputInProgress to see when output has
        /// stopped.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AbortOutput();

        /// <summary>
        /// Opens a recording (or a project file) for editing; false when it cannot be opened.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool OpenFile(string filename);

        /// <summary>
        /// The full name of the open file; empty when none is open.
        /// </summary>
        string OpenFilename
        {
            [DispId(12)]
            get;
        }

        /// <summary>
        /// Starts saving the open file to outputFilename with the named save profile; returns once
        /// output is in progress, false when it cannot start.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool SaveWithProfile(string outputFilename, string profileName);

        /// <summary>
        /// Starts a quick stream fix save of the open file to outputFilename, in its own format.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool SaveQsfFile(string outputFilename);

        /// <summary>
        /// Starts an ad scan of the open file; autoCut cuts the ads found instead of marking them.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool StartAdScan(bool autoCut);

        /// <summary>
        /// Writes a project file for the open file and its edits.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool WriteProjectFile(string projectFilename);

        /// <summary>
        /// The number of save profiles; GetProfileName and GetProfileExtension take 0 to count-1.
        /// </summary>
        int ProfileCount
        {
            [DispId(7)]
            get;
        }

        /// <summary>
        ///   DispId: 8
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        string GetProfileName(int index);

        /// <summary>
        /// The extension (without the dot) a save profile writes.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        string GetProfileExtension(int index);

        /// <summary>
        /// The version, such as "4.21.7".
        /// </summary>
        string Version
        {
            [DispId(10)]
            get;
        }

        /// <summary>
        /// Ends the application; the object cannot be used afterwards.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Quit();

    }
}
