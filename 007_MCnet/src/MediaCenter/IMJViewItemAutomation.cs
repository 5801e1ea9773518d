using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

/// <summary>
/// One item of the player's view tree, named by its full path (e.g. "Playlists\MCAutoQueue").
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("DFE830E1-9CC6-4E39-A882-790AEA62A52C")]
public interface IMJViewItemAutomation
{
    /// <summary>
    /// Runs a command on the item; 0 shows and plays it.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(8)]
    void DoCommand(int nParam);
}
