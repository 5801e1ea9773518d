/*
 * Lets a caller walk a list of fields: GetNumberFields gives the count and GetField returns the
 * entry at an index as an IMJFieldAutomation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("DE3219B3-E66F-46BB-AA62-7D4FC00F0878")]
public interface IMJFieldsAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(1)]
    int GetNumberFields();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJFieldAutomation GetField(int nField);
}
