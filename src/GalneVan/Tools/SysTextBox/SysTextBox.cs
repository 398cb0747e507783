using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysTextBox
{
    /// <summary>
    /// TextBox of the GalneVan UI kit: shows CueText as a grey hint while it is empty and not focused.
    /// </summary>
    public class SysTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string m_strCueText = null;

        public string CueText
        {
            get { return m_strCueText; }
            set { m_strCueText = value; this.Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && !string.IsNullOrEmpty(m_strCueText) && this.TextLength == 0 && !this.Focused)
            {
                using (Graphics g = this.CreateGraphics())
                    TextRenderer.DrawText(g, m_strCueText, this.Font, this.ClientRectangle, Color.Gray, this.BackColor,
                        TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
    }
}
