/*
 * Declares a dispatch-only COM interface through which managed code asks an automation object for
 * a view item by its full name, and for a library name and path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter
{
    [TypeIdentifier]
    [Guid("BF9EA151-B5FE-4A06-A6B3-3687D6609037")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMJAutomation
    {
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        IMJViewItemAutomation GetViewItem([MarshalAs(UnmanagedType.BStr)] string strFullName);

        /// <summary>
        /// The name and path come back through the two ref BSTR parameters, not through a return
        /// value.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetLibrary([MarshalAs(UnmanagedType.BStr)] ref string Name, [MarshalAs(UnmanagedType.BStr)] ref string Path);
    }
}
