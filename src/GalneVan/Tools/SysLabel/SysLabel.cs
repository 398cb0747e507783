using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysLabel
{
    /// <summary>
    /// Label of the GalneVan UI kit: when Movable, the user drags the form by the label.
    /// </summary>
    public class SysLabel : Label
    {
        private Point m_ptMouseDown;

        public bool Movable { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_ptMouseDown = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //Drag the form by the label
            Form form = this.FindForm();
            if (this.Movable && e.Button == MouseButtons.Left && form != null)
                form.Location = new Point(form.Left + e.X - m_ptMouseDown.X, form.Top + e.Y - m_ptMouseDown.Y);
            base.OnMouseMove(e);
        }
    }
}
