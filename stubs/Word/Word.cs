// Stand-in for Microsoft.Office.Interop.Word (Microsoft Word, a host program driven through COM).
// Word is not rebuilt: a document opened from a .docx holds that document's text (its paragraphs and the
// text of its imported chunks: plain text, MHT/MIME, RTF), and SaveAs writes that text as an RTF file.
// Only the members the project calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using MimeKit;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatRTF = 6, wdFormatDocumentDefault = 16 }

    public class Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) => new Document();

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            var document = new Document();
            using (var docx = WordprocessingDocument.Open((string)FileName, false))
            {
                var main = docx.MainDocumentPart;
                foreach (var element in main.Document.Body.ChildElements)
                {
                    if (element is Paragraph paragraph) document.Lines.Add(paragraph.InnerText);
                    else if (element is AltChunk chunk) document.Lines.AddRange(ChunkText((AlternativeFormatImportPart)main.GetPartById(chunk.Id)).Split('\n'));
                }
            }
            return document;
        }

        /// <summary>The text of an imported chunk, as Word shows it.</summary>
        static string ChunkText(AlternativeFormatImportPart part)
        {
            byte[] data;
            using (var stream = part.GetStream())
            using (var bytes = new MemoryStream()) { stream.CopyTo(bytes); data = bytes.ToArray(); }
            switch (part.ContentType)
            {
                case "message/rfc822":
                    var message = MimeMessage.Load(new MemoryStream(data));
                    return message.HtmlBody != null ? HtmlText(message.HtmlBody) : message.TextBody;
                case "application/rtf":
                    return HtmlText(RtfPipe.Rtf.ToHtml(Encoding.Default.GetString(data)));
                case "text/html":
                case "application/xhtml+xml":
                    return HtmlText(Encoding.UTF8.GetString(data));
                default:
                    return Encoding.UTF8.GetString(data);
            }
        }

        static string HtmlText(string html)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml((html ?? "").Replace("<br", "\n<br").Replace("</p>", "</p>\n").Replace("</div>", "</div>\n"));
            return HtmlAgilityPack.HtmlEntity.DeEntitize(doc.DocumentNode.InnerText);
        }
    }

    public class Document
    {
        internal List<string> Lines = new List<string>();

        /// <summary>Writes the document's text as RTF (wdFormatRTF; other formats are not Word's to stand in for here).</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            if (!(FileFormat is WdSaveFormat) || (WdSaveFormat)FileFormat != WdSaveFormat.wdFormatRTF)
                throw new System.NotSupportedException("The Word stand-in saves RTF only.");
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Calibri;}}\f0\fs22 ");
            foreach (string line in Lines)
            {
                foreach (char c in line.TrimEnd('\r'))
                {
                    if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                    else if (c < 128) rtf.Append(c);
                    else rtf.Append(@"\u").Append((short)c).Append('?');
                }
                rtf.Append("\\par\r\n");
            }
            File.WriteAllText((string)FileName, rtf.Append('}').ToString(), System.Text.Encoding.ASCII);
        }
    }
}
