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

    }
}
