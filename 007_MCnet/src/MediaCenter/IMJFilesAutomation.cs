/*
 * Dispatch interface for a list of library files. GetNumberFiles gives the count and GetFile
 * fetches one by index. AddFile adds an entry by filename, and AddFileByKey adds one by the
 * integer key that IMJFileAutomation.GetKey returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("75DAFBE4-C6C4-42F1-931B-1B6733DEE8E9")]
public interface IMJFilesAutomation
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(1)]
    int GetNumberFiles();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IMJFileAutomation GetFile(int nFile);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(8)]
    void AddFile([MarshalAs(UnmanagedType.BStr)] string strFilename);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(9)]
    void AddFileByKey(int nKey);
}
