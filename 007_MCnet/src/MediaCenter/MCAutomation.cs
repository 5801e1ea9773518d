using System;
using System.Runtime.InteropServices;

namespace MediaCenter;

/// <summary>
/// The player's automation object as the "MediaJukebox Application" ProgId hands it out. It carries
/// IMJAutomation's Guid, so a cast of the COM object asks for that interface.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("BF9EA151-B5FE-4A06-A6B3-3687D6609037")]
public interface MCAutomation : IMJAutomation
{
}
