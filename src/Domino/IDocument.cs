/*
 * Declares the COM interface of a Domino document. It is used to read or set its ID, add items,
 * run form computation, create rich-text and MIME items, file the document into a folder and save
 * it. Calls cross into the COM server through DispId-bound runtime stubs, with BSTR and interface
 * marshalling set per parameter.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [TypeIdentifier]
    [Guid("29131567-2EED-1069-BF5D-00DD011186B7")]
    [DefaultMember("UniversalID")]
    [ComImport]
    public interface IDocument
    {
        /// <summary>
        /// DispId 0 makes UniversalID the default member; unlike IItem.Name, it also has a setter.
        /// </summary>
        [DispId(0)]
        string UniversalID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Value is marshalled as a VARIANT (UnmanagedType.Struct), so it accepts any boxed object
        /// the marshaller can turn into a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020028)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesItem AppendItemValue([In, MarshalAs(UnmanagedType.BStr)] string pName, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020029)]
        bool ComputeWithForm([In] bool bDodatatypes, [In] bool bRaiseerror);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002002e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesRichTextItem CreateRichTextItem([In, MarshalAs(UnmanagedType.BStr)] string pName);
        /// <summary>
        /// Omitting bCreateonfail passes true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020035)]
        void PutInFolder([In, MarshalAs(UnmanagedType.BStr)] string pName, [In] bool bCreateonfail = true);
        /// <summary>
        /// bForce and bMakeresponse must always be given; bMarkread is false when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002003b)]
        bool Save([In] bool bForce, [In] bool bMakeresponse, [In] bool bMarkread = false);
        /// <summary>
        /// When pName is omitted, the MIME entity is created under the name "Body".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002003f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesMIMEEntity CreateMIMEEntity([In, MarshalAs(UnmanagedType.BStr)] string pName = "Body");
    }
}
