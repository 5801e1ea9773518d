/*
 * Dispatch interface for one library field, whose only member is called by DispId through
 * IDispatch and returns the field's name as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("85A4793D-C751-4A55-9914-8681D6FC29E3")]
public interface IMJFieldAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetName(bool bFormatted);
}
