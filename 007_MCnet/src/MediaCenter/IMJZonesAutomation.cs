/*
 * Returns a zone by index as an IMJZoneAutomation, which in turn gives access to that zone's
 * playback and current playlist.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("2C03E49C-E18C-4F44-8D70-8B656AD43215")]
public interface IMJZonesAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJZoneAutomation GetZone(int nIndex);
}
