/*
 * Declares a COM interface for a Windows Script Host shortcut object. Each member is reached by
 * its dispatch ID, and strings are marshalled as BSTRs; callers set the properties, then call
 * Save.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
	/// <summary>
	/// TypeIdentifier lets this local declaration stand in for the COM type by its GUID, and
	/// DefaultMember makes FullName the default property.
	/// </summary>
	[DefaultMember("FullName"), TypeIdentifier]
	[ComImport, Guid("f935dc23-1cf0-11d0-adb9-00c04fd58a0b")]
	public interface IWshShortcut
	{
		[DispId(0)]
		string FullName
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1001)]
		string Description
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1001)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1001)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[DispId(1005)]
		string TargetPath
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1005)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1005)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[DispId(1007)]
		string WorkingDirectory
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1007)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1007)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		/// <summary>
		/// Writes the shortcut to disk with its current property values, so setter changes are not
		/// stored until this is called.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2001)]
		void Save();
	}
}
