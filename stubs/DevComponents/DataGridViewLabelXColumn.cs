// Stand-in for DevComponents.DotNetBar (a commercial WinForms control suite): its label column is a
// plain DataGridView text column here. Only the members the project calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewLabelXColumn : DataGridViewTextBoxColumn
    {
        /// <summary>Colour of the line under a single-line label (not drawn by the plain column).</summary>
        public Color SingleLineColor { get; set; }

        /// <summary>The column's default text (the header text of a plain column).</summary>
        public string Text
        {
            get => HeaderText;
            set => HeaderText = value;
        }

        public StringAlignment TextLineAlignment
        {
            get => DefaultCellStyle.Alignment == DataGridViewContentAlignment.TopLeft ? StringAlignment.Near : StringAlignment.Center;
            set => DefaultCellStyle.Alignment = value == StringAlignment.Near ? DataGridViewContentAlignment.TopLeft : value == StringAlignment.Far ? DataGridViewContentAlignment.BottomLeft : DataGridViewContentAlignment.MiddleLeft;
        }
    }
}
