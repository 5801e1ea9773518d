/*
 * One playlist as a dispatch interface. Name and Path read and write through shared DispIds, and
 * GetFiles hands back its contents as IMJFilesAutomation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("019514D4-0444-488A-9446-C4EC179D8149")]
public interface IMJPlaylistAutomation
{
    string Name { [DispId(1)] get; [DispId(1)] set; }

    string Path { [DispId(2)] get; [DispId(2)] set; }

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJFilesAutomation GetFiles();
}
