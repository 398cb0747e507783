using TORTEZA.Writer;

namespace TORTEZA.ICSWriter
{
    /// <summary>Base of the ICS writer: the IWriter plumbing; the writer itself adds folders and items.</summary>
    public abstract class ICSWriter : WriterBase
    {
    }
}
