/*
 * Reports a version through four dispatch properties: Major, Minor and Build as integers and
 * Version as a string, each getter sharing its setter's DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MediaCenter;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("3838BAA2-E5E7-49C5-872F-D58586BD9731")]
public interface IMJVersionAutomation
{
    int Major { [DispId(1)] get; [DispId(1)] set; }

    int Minor { [DispId(2)] get; [DispId(2)] set; }

    int Build { [DispId(3)] get; [DispId(3)] set; }

    string Version { [DispId(4)] get; [DispId(4)] set; }
}
