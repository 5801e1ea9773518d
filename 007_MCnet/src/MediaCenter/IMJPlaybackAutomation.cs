/*
 * Starts and stops playback through a dispatch interface reached from a zone via
 * IMJZoneAutomation.GetPlayback; neither call returns a result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("64057145-18D3-494A-AA34-303985B834D8")]
public interface IMJPlaybackAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(9)]
    void Stop();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(15)]
    void Play();
}
