/*
 * One zone as a dispatch interface. GetPlayback returns the object whose Play and Stop drive
 * playback, and GetCurPlaylist returns an IMJCurPlaylistAutomation for the zone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("210DE2C7-269B-440E-85A6-184B8626831F")]
public interface IMJZoneAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJPlaybackAutomation GetPlayback();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJCurPlaylistAutomation GetCurPlaylist();
}
