using System.Drawing;
using System.Windows.Forms;

namespace ExportModule.UserControls
{
    /// <summary>A tab control whose tabs are flat buttons (TabPageStyle.Flat) and whose pages take myBackColor.</summary>
    public class FlatTabControl : TabControl
    {
        private TabPageStyle m_TabPagesStyle = TabPageStyle.Default;

        public Color myBackColor { get; set; } = Color.White;

        public TabPageStyle TabPagesStyle
        {
            get { return m_TabPagesStyle; }
            set
            {
                m_TabPagesStyle = value;
                Appearance = value == TabPageStyle.Flat ? TabAppearance.FlatButtons : TabAppearance.Normal;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.BackColor = myBackColor;
        }
    }
}
