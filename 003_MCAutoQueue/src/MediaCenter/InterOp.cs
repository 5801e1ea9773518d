/*
 * Declares COM automation interfaces that managed code calls late-bound through IDispatch.
 * ComImport means no implementation lives here, so instances must come from the COM server. A
 * playlist's GetFiles yields a files collection. GetNumberFiles and GetFile on that collection
 * reach single files. Each file offers reads and writes of fields by name, SaveToTag and template
 * filling. A view item takes numeric commands through DoCommand.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter
{
    /// <summary>
    /// Calls on these interfaces are sent by the DispId numbers, so each id must match the one the
    /// COM server assigns to that member.
    /// </summary>
    [Guid("4B6603ED-F6D4-4CFC-BDE8-0ED676E5D814")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IMJFileAutomation
    {
        /// <summary>
        /// The getter and setter share DispId 1, forming one dispatch property get and put pair.
        /// </summary>
        string Filename
        {
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }

        [PreserveSig]
        [DispId(30)]
        bool SaveToTag();

        [MethodImpl(MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.IL)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get([MarshalAs(UnmanagedType.BStr), In] string bstrField, bool bFormatted);

        [DispId(33)]
        [PreserveSig]
        bool Set([MarshalAs(UnmanagedType.BStr), In] string strField, [MarshalAs(UnmanagedType.BStr), In] string strValue);

        [PreserveSig]
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFilledTemplate([MarshalAs(UnmanagedType.BStr), In] string strTemplate);
    }

    [Guid("75DAFBE4-C6C4-42F1-931B-1B6733DEE8E9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IMJFilesAutomation
    {
        [DispId(1)]
        [PreserveSig]
        int GetNumberFiles();

        [DispId(2)]
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMJFileAutomation GetFile(int nFile);
    }

    [Guid("DFE830E1-9CC6-4E39-A882-790AEA62A52C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IMJViewItemAutomation
    {
        [PreserveSig]
        [DispId(8)]
        void DoCommand(int nParam);
    }

    [Guid("019514D4-0444-488A-9446-C4EC179D8149")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IMJPlaylistAutomation
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        IMJFilesAutomation GetFiles();
    }

}
