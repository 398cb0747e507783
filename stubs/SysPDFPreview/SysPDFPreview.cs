// Stand-in for MailExaminer.UserControls.SysPDFPreview (an ActiveX PDF viewer), with only the members
// AttachmentPreview calls: it shows the text of the PDF's pages, read through the package PdfPig.
using System.Text;
using System.Windows.Forms;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace MailExaminer.UserControls
{
    public class SysPDFPreview : UserControl
    {
        private readonly TextBox m_objText = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
        private byte[] m_arrFile;

        public SysPDFPreview()
        {
            Controls.Add(m_objText);
        }

        public string FullPath { get; set; }

        public string PreviewFolderPath { get; set; }

        /// <summary>The PDF file's bytes; setting them shows the text of its pages.</summary>
        public byte[] FileByteArray
        {
            get { return m_arrFile; }
            set
            {
                m_arrFile = value;
                StringBuilder l_Text = new StringBuilder();
                using (PdfDocument l_Document = PdfDocument.Open(value))
                    foreach (Page l_Page in l_Document.GetPages())
                        l_Text.AppendLine(l_Page.Text);
                m_objText.Text = l_Text.ToString();
            }
        }
    }
}
