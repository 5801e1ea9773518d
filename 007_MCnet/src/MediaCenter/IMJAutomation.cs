/*
 * Declares COM-imported dispatch interfaces and an event delegate through which managed code
 * drives an external automation server. Calls are dispatched through IDispatch by DispId, so each
 * member's DispId must match the server's numbering; the names of the C# members do not matter to
 * the binding. IMJAutomation is the entry point: its Get* and Create* methods return further
 * interfaces for playlists, files, fields and zones. IMJCurPlaylistAutomation edits a playlist by
 * file key and position, and the delegate receives string events raised by the server.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace MediaCenter
{
	/// <summary>
	/// Declared by GUID only, so the runtime matches this against the player's
	/// registered type; changing the GUID breaks the binding.
	/// </summary>
	[global::System.Runtime.InteropServices.Guid("BF9EA151-B5FE-4A06-A6B3-3687D6609037")]
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMJAutomation
	{
		/// <summary>
		/// The getter and setter share DispId 14. Over IDispatch they are told apart by the invoke
		/// kind (property get or property put), not by the id.
		/// </summary>
		int IVersion
		{
			[global::System.Runtime.InteropServices.DispId(14)]
			get;
			[global::System.Runtime.InteropServices.DispId(14)]
			set;
		}

		/// <summary>
		/// Each MarshalAs Interface return wraps the COM pointer that comes back as the declared
		/// interface type.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(4)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJPlaylistsAutomation GetPlaylists();

		[global::System.Runtime.InteropServices.DispId(7)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJVersionAutomation GetVersion();

		/// <summary>
		/// Looks a file up by name, which is passed as a BSTR; GetFileByKey and ImportFile return
		/// the same file interface.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(8)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJFileAutomation GetFile([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strFilename);

		[global::System.Runtime.InteropServices.DispId(15)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJViewItemAutomation GetViewItem([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strFullName);

		/// <summary>
		/// The handle comes back as an int, so callers that need an IntPtr must convert it.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetWindowHandle();

		/// <summary>
		/// Looks a file up by an integer key instead of by name.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(17)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJFileAutomation GetFileByKey(int nKey);

		/// <summary>
		/// Also takes a filename but uses DispId 19 instead of 8, so the server handles it as a
		/// separate operation from GetFile.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(19)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJFileAutomation ImportFile([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strFilename);

		[global::System.Runtime.InteropServices.DispId(21)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJFieldsAutomation GetFields();

		[global::System.Runtime.InteropServices.DispId(22)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJZonesAutomation GetZones();

		/// <summary>
		/// Takes no arguments, unlike the lookup methods, and returns a files collection interface.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(23)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IMJFilesAutomation CreateFiles();

		/// <summary>
		/// Returns void, so its results come back only through the two ref BSTR parameters. The
		/// server can overwrite Name and Path, and callers must pass assignable variables.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(34)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void GetLibrary([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Name, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Path);
	}

	/// <summary>
	/// TypeIdentifier matches this delegate to equivalent types in other assemblies by this scope
	/// GUID and name, so both strings must stay unchanged. All three event arguments arrive as BSTR
	/// strings.
	/// </summary>
	[global::System.Runtime.InteropServices.TypeIdentifier("03457d73-676c-4bb0-a275-d12d30adb89a", "MediaCenter.IMJAutomationEvents_FireMJEventEventHandler")]
	public delegate void IMJAutomationEvents_FireMJEventEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrParam1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrParam2);

	[global::System.Runtime.InteropServices.Guid("8BEAA4CF-CC11-4FDD-8F53-C997424B1885")]
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMJCurPlaylistAutomation
	{
		/// <summary>
		/// Position's getter and setter likewise share DispId 1.
		/// </summary>
		int Position
		{
			[global::System.Runtime.InteropServices.DispId(1)]
			get;
			[global::System.Runtime.InteropServices.DispId(1)]
			set;
		}

		[global::System.Runtime.InteropServices.DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void RemoveAllFiles();

		/// <summary>
		/// Takes a file key and a target position, and reports its outcome as a bool converted from
		/// the dispatch result.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(14)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool AddFileByKey(int nKey, int nPosition);
	}
}
