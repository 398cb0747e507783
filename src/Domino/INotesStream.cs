/*
 * Declares a COM stream interface that exposes only WriteText. It sends a BSTR with an EOL_TYPE,
 * defaulting to EOL_NONE, and returns the server's int result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131580-2EED-1069-BF5D-00DD011186B7")]
    [TypeIdentifier]
    [ComImport]
    public interface INotesStream
    {
        [DispId(0x6002000d)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int WriteText([In, MarshalAs(UnmanagedType.BStr)] string pText, [In] EOL_TYPE lEOL = EOL_TYPE.EOL_NONE);
    }
}
