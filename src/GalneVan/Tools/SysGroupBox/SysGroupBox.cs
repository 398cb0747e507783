using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalneVan.Tools.SysGroupBox
{
    /// <summary>
    /// GroupBox of the GalneVan UI kit: GroupBoxBorderColor paints the frame in that colour
    /// (Color.Empty keeps the standard frame).
    /// </summary>
    public class SysGroupBox : GroupBox
    {
        private Color m_GroupBoxBorderColor = Color.Empty;

        public Color GroupBoxBorderColor
        {
            get { return m_GroupBoxBorderColor; }
            set { m_GroupBoxBorderColor = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_GroupBoxBorderColor.IsEmpty)
            {
                base.OnPaint(e);
                return;
            }
            Size textSize = TextRenderer.MeasureText(this.Text, this.Font);
            Rectangle textRect = new Rectangle(6, 0, string.IsNullOrEmpty(this.Text) ? 0 : textSize.Width, textSize.Height);
            //The frame runs through the middle of the caption line and stops at the caption
            e.Graphics.SetClip(textRect, CombineMode.Exclude);
            using (Pen pen = new Pen(m_GroupBoxBorderColor))
                e.Graphics.DrawRectangle(pen, 0, textSize.Height / 2, this.Width - 1, this.Height - textSize.Height / 2 - 1);
            e.Graphics.ResetClip();
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textRect, this.ForeColor);
        }
    }
}
