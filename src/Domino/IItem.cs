/*
 * Declares a COM item interface that exposes only its Name getter, bound to DispId 0 as the
 * default member.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("2913156B-2EED-1069-BF5D-00DD011186B7")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    [ComImport]
    public interface IItem
    {
        [DispId(0)]
        string Name
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

    }
}
