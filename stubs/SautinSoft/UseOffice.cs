// Stand-in for SautinSoft.UseOffice (a converter that drives Microsoft Office), with only the members
// the CSV writer calls: HTML and RTF files become plain-text files, through HtmlAgilityPack and RtfPipe.
using System;
using System.IO;
using System.Linq;
using HtmlAgilityPack;

namespace SautinSoft
{
    public class UseOffice : IDisposable
    {
        public enum eDirection { HTML_to_TXT, RTF_to_TXT }

        /// <summary>The vendor's serial; kept, never checked.</summary>
        public string Serial { get; set; }

        /// <summary>Converts the source file into the destination file; 0 on success, 1 on failure.</summary>
        public int ConvertFile(string inputFilePath, string outputFilePath, eDirection direction)
        {
            try
            {
                string html = File.ReadAllText(inputFilePath);
                if (direction == eDirection.RTF_to_TXT)
                    html = RtfPipe.Rtf.ToHtml(html);
                File.WriteAllText(outputFilePath, HtmlToText(html));
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        static string HtmlToText(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            foreach (HtmlNode node in doc.DocumentNode.Descendants().Where(n => n.Name == "script" || n.Name == "style").ToList())
                node.Remove();
            foreach (HtmlNode node in doc.DocumentNode.Descendants().Where(n => n.Name == "br" || n.Name == "p" || n.Name == "div" || n.Name == "tr" || n.Name == "li").ToList())
                node.ParentNode.InsertBefore(doc.CreateTextNode(Environment.NewLine), node);
            return HtmlEntity.DeEntitize(doc.DocumentNode.InnerText).Trim();
        }

        public void Dispose()
        {
        }
    }
}
