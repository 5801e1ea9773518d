/*
 * Enumerates playlists: GetNumberPlaylists returns the count and GetPlaylist returns the one at a
 * given index as an IMJPlaylistAutomation, fetched by DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("D1007EE5-8DBD-408B-A991-12F752B9713F")]
public interface IMJPlaylistsAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(1)]
    int GetNumberPlaylists();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJPlaylistAutomation GetPlaylist(int nPlaylist);
}
