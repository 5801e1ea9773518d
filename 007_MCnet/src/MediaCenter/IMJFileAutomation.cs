/*
 * Wraps one library file behind a dispatch interface, where every member is reached by its DispId
 * and strings cross as BSTRs. Field values are read with Get and written with Set or SetNoDirty,
 * each naming the field by string. GetKey returns an int of the kind that AddFileByKey in
 * IMJFilesAutomation takes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

/// <summary>
/// One library file, matched to the player's interface by its Guid.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("4B6603ED-F6D4-4CFC-BDE8-0ED676E5D814")]
public interface IMJFileAutomation
{
    /// <summary>
    /// The getter and setter carry the same DispId because a dispatch property's get and put are
    /// one member id, invoked with different flags.
    /// </summary>
    string Filename { [DispId(1)] get; [DispId(1)] set; }

    string Comment { [DispId(9)] get; [DispId(9)] set; }

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(29)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAvailableFilename();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(30)]
    bool SaveToTag();

    /// <summary>
    /// IDispatch picks the member by its number, not by the C# name, so renaming this method is
    /// harmless but changing DispId 32 would call a different member.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(32)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string Get([MarshalAs(UnmanagedType.BStr)] string bstrField, bool bFormatted);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(33)]
    bool Set([MarshalAs(UnmanagedType.BStr)] string strField, [MarshalAs(UnmanagedType.BStr)] string strValue);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(35)]
    int GetKey();

    /// <summary>
    /// Fills a template such as "[Name] ([Filename])" with this file's field values.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(38)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetFilledTemplate([MarshalAs(UnmanagedType.BStr)] string strTemplate);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(39)]
    bool SilentDeleteFile();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(42)]
    bool UpdateFromFile(bool bForce, bool bOnlyNewFields);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [DispId(44)]
    bool SetNoDirty([MarshalAs(UnmanagedType.BStr)] string strField, [MarshalAs(UnmanagedType.BStr)] string strValue);
}
