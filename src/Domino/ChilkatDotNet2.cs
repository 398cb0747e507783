/*
 * Declares a COM-imported session interface and a MIME encoding enum, so managed code can call the
 * COM server by dispatch ID, passing strings as BSTRs and receiving objects as COM interfaces.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;


namespace Domino
{
	[Guid("29131578-2EED-1069-BF5D-00DD011186B7"), DefaultMember("UserName"), TypeIdentifier]
	[ComImport]
	public interface ISession
	{
		/// <summary>
		/// Dispatch ID 0 makes this the default member, matching DefaultMember above.
		/// </summary>
		[DispId(0)]
		string UserName
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The C# compiler supplies true at call sites that omit bCreateonfail.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743841)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NotesDatabase GetDatabase([In, MarshalAs(UnmanagedType.BStr)] string pServer, [In, MarshalAs(UnmanagedType.BStr)] string pFile, [In] bool bCreateonfail = true);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743843)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetEnvironmentString([In, MarshalAs(UnmanagedType.BStr)] string pName, [In] bool bisSystem = false);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743845)]
		void Initialize([In, MarshalAs(UnmanagedType.BStr)] string pPassword = "");

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743852)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NotesStream CreateStream();
	}
}

namespace Domino
{
	[TypeIdentifier("29131520-2eed-1069-bf5d-00dd011186b7", "Domino.MIME_ENCODING")]
	public enum MIME_ENCODING
	{
		/// <summary>
		/// Later members count up from here: ENC_QUOTED_PRINTABLE is 1726, ENC_BASE64 1727,
		/// ENC_EXTENSION 1731, so reordering members would change the values sent.
		/// </summary>
		ENC_NONE = 1725,
		ENC_QUOTED_PRINTABLE,
		ENC_BASE64,
		ENC_IDENTITY_7BIT,
		ENC_IDENTITY_8BIT,
		ENC_IDENTITY_BINARY,
		ENC_EXTENSION
	}
}
