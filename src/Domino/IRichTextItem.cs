/*
 * Declares a COM rich-text item interface that extends IItem with text appending and object
 * embedding.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131574-2EED-1069-BF5D-00DD011186B7")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Name")]
    public interface IRichTextItem : IItem
    {
        /// <summary>
        /// Name is redeclared with new because a ComImport interface's vtable lists only its own
        /// members, so the IItem declaration gives no slot here.
        /// </summary>
        [DispId(0)]
        new string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030008)]
        void AppendText([In, MarshalAs(UnmanagedType.BStr)] string pText);
        /// <summary>
        /// lType takes an EMBED_TYPE value, and pName is an empty string when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030009)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesEmbeddedObject EmbedObject([In] EMBED_TYPE lType, [In, MarshalAs(UnmanagedType.BStr)] string pClass, [In, MarshalAs(UnmanagedType.BStr)] string pSource, [In, MarshalAs(UnmanagedType.BStr)] string pName = "");
    }
}
