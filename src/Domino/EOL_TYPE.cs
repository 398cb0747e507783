/*
 * End-of-line choices for INotesStream.WriteText. Members take implicit values 0 to 5 in declared
 * order, so reordering them changes what is sent.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Domino
{
    [TypeIdentifier("29131520-2EED-1069-BF5D-00DD011186B7", "Domino.EOL_TYPE")]
    public enum EOL_TYPE
    {
        EOL_CRLF,
        EOL_LF,
        EOL_CR,
        EOL_PLATFORM,
        EOL_ANY,
        EOL_NONE
    }
}
