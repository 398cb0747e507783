// Stand-in for Itenso.Rtf (the RTF interpreter and its RTF-to-HTML converter), with only the members
// the MHT writer calls: an RTF text becomes HTML through RtfPipe.
namespace Itenso.Rtf
{
    public interface IRtfDocument
    {
        string Rtf { get; }
    }
}

namespace Itenso.Rtf.Support
{
    public static class RtfInterpreterTool
    {
        class RtfDocument : IRtfDocument
        {
            public string Rtf { get; set; }
        }

        public static IRtfDocument BuildDoc(string p_strRtf)
        {
            return new RtfDocument { Rtf = p_strRtf };
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    public enum RtfHtmlConvertScope { None, Document, Html, Head, Body, Content, All }

    public class RtfHtmlConvertSettings
    {
        public RtfHtmlConvertScope ConvertScope { get; set; }
    }

    public class RtfHtmlConverter
    {
        readonly IRtfDocument m_objDocument;

        public RtfHtmlConverter(IRtfDocument p_objDocument, RtfHtmlConvertSettings p_objSettings)
        {
            m_objDocument = p_objDocument;
        }

        public string Convert()
        {
            return RtfPipe.Rtf.ToHtml(m_objDocument.Rtf);
        }
    }
}
