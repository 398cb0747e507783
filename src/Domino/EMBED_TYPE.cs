/*
 * Constants for the lType argument of IRichTextItem.EmbedObject; their numeric values go to the
 * COM server unchanged.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [TypeIdentifier("29131520-2EED-1069-BF5D-00DD011186B7", "Domino.EMBED_TYPE")]
    public enum EMBED_TYPE
    {
        EMBED_OBJECTLINK = 0x5ac,
        EMBED_OBJECT = 0x5ad,
        EMBED_ATTACHMENT = 0x5ae
    }
}
