/*
 * Declares a COM interface over a Domino database that exposes its path and title, copies it,
 * creates documents, enables folders and looks up views. Each member is a runtime stub dispatched
 * by its DispId. Strings are marshalled as BSTRs and returned objects as interface pointers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    /// <summary>
    /// The Guid must equal the interface ID the COM server implements, or casting the server object
    /// to this interface fails.
    /// </summary>
    [Guid("29131563-2EED-1069-BF5D-00DD011186B7")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("FilePath")]
    public interface IDatabase
    {
        /// <summary>
        /// DispId 0 makes FilePath the dispatch default value, which agrees with the DefaultMember
        /// attribute above.
        /// </summary>
        [DispId(0)]
        string FilePath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60020024)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020024)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// When lMaxsize is omitted, 0 is passed to the server as-is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020029)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDatabase CreateCopy([In, MarshalAs(UnmanagedType.BStr)] string pServer, [In, MarshalAs(UnmanagedType.BStr)] string pFile, [In] int lMaxsize = 0);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002002a)]
        NotesDocument CreateDocument();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002002e)]
        void EnableFolder([In, MarshalAs(UnmanagedType.BStr)] string pName);
        /// <summary>
        /// The view name is sent as a BSTR, and whatever interface the server returns is handed
        /// back without any check here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002003a)]
        NotesView GetView([In, MarshalAs(UnmanagedType.BStr)] string pName);
    }
}
