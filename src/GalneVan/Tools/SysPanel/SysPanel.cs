using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// Panel of the GalneVan UI kit: an optional border, an optional curled bottom-right corner,
    /// double buffering, and (when Movable) the user drags the form by the panel.
    /// </summary>
    public class SysPanel : Panel
    {
        /// <summary>
        /// Border colour of the panel (NONE draws no border).
        /// </summary>
        public enum MyEnum { NONE, Light, Default }

        private MyEnum m_PanelBorderColor = MyEnum.NONE;
        private bool m_bIsCurledEdge = false;
        private Point m_ptMouseDown;

        public SysPanel()
        {
            this.ResizeRedraw = true;
        }

        public bool DoubleBuffer
        {
            get { return this.DoubleBuffered; }
            set { this.DoubleBuffered = value; }
        }

        public bool Movable { get; set; }

        public bool IsCurledEdge
        {
            get { return m_bIsCurledEdge; }
            set { m_bIsCurledEdge = value; this.Invalidate(); }
        }

        public MyEnum PanelBorderColor
        {
            get { return m_PanelBorderColor; }
            set { m_PanelBorderColor = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            if (m_bIsCurledEdge)
            {
                //Fold the bottom-right corner over: the cut corner shows the parent, the fold lies on the panel
                const int FOLD = 12;
                Color parentColor = this.Parent != null ? this.Parent.BackColor : SystemColors.Control;
                using (SolidBrush brush = new SolidBrush(parentColor))
                    e.Graphics.FillPolygon(brush, new Point[] { new Point(rect.Right - FOLD, rect.Bottom + 1), new Point(rect.Right + 1, rect.Bottom - FOLD), new Point(rect.Right + 1, rect.Bottom + 1) });
                Point[] fold = { new Point(rect.Right - FOLD, rect.Bottom), new Point(rect.Right, rect.Bottom - FOLD), new Point(rect.Right - FOLD, rect.Bottom - FOLD) };
                e.Graphics.FillPolygon(Brushes.Gainsboro, fold);
                e.Graphics.DrawPolygon(Pens.Gray, fold);
            }
            if (m_PanelBorderColor != MyEnum.NONE)
            {
                Color color = m_PanelBorderColor == MyEnum.Light ? Color.FromArgb(190, 218, 255) : Color.FromArgb(101, 147, 207);
                using (Pen pen = new Pen(color))
                    e.Graphics.DrawRectangle(pen, rect);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_ptMouseDown = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //Drag the form by the panel
            Form form = this.FindForm();
            if (this.Movable && e.Button == MouseButtons.Left && form != null)
                form.Location = new Point(form.Left + e.X - m_ptMouseDown.X, form.Top + e.Y - m_ptMouseDown.Y);
            base.OnMouseMove(e);
        }
    }
}
