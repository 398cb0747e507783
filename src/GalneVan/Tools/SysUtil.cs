using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalneVan.Tools
{
    /// <summary>
    /// Buttons of an alert (Ok is the same value as OK).
    /// </summary>
    public enum Choice
    {
        OK,
        Ok = OK
    }

    /// <summary>
    /// Icon of an alert: INFORMATION (alias Info) or Green (success).
    /// </summary>
    public enum IconType
    {
        INFORMATION,
        Info = INFORMATION,
        Green
    }

    public static class SysUtil
    {
        public static DialogResult ShowAlert(string p_strTitle, string p_strMessage)
        {
            return ShowAlert(p_strTitle, string.Empty, p_strMessage, Choice.OK, IconType.INFORMATION);
        }

        public static DialogResult ShowAlert(string p_strCompany, string p_strProduct, string p_strMessage, Choice p_Choice)
        {
            return ShowAlert(p_strCompany, p_strProduct, p_strMessage, p_Choice, IconType.INFORMATION);
        }

        /// <summary>
        /// Shows a small modal alert: caption "company product", the icon, the message and the Choice's buttons.
        /// </summary>
        public static DialogResult ShowAlert(string p_strCompany, string p_strProduct, string p_strMessage, Choice p_Choice, IconType p_IconType)
        {
            using (Form form = new Form())
            {
                form.Text = ((p_strCompany ?? string.Empty).Trim() + " " + p_strProduct).Trim();
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Padding = new Padding(10);

                TableLayoutPanel layout = new TableLayoutPanel() { AutoSize = true, ColumnCount = 2, RowCount = 2 };
                PictureBox icon = new PictureBox() { Size = new Size(32, 32), Image = GetIconImage(p_IconType) };
                Label message = new Label() { Text = p_strMessage, AutoSize = true, MaximumSize = new Size(360, 0), Margin = new Padding(10, 8, 3, 16) };
                FlowLayoutPanel buttons = new FlowLayoutPanel() { AutoSize = true, Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };

                //Choice.OK (alias Ok): one OK button
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(ok);
                form.AcceptButton = ok;
                form.CancelButton = ok;

                layout.Controls.Add(icon, 0, 0);
                layout.Controls.Add(message, 1, 0);
                layout.Controls.Add(buttons, 0, 1);
                layout.SetColumnSpan(buttons, 2);
                form.Controls.Add(layout);
                return form.ShowDialog();
            }
        }

        private static Image GetIconImage(IconType p_IconType)
        {
            if (p_IconType != IconType.Green)
                return SystemIcons.Information.ToBitmap();
            //Green: a green disc with a white tick
            Bitmap bitmap = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.White, 4))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(Brushes.ForestGreen, 1, 1, 30, 30);
                g.DrawLines(pen, new Point[] { new Point(8, 16), new Point(14, 22), new Point(24, 10) });
            }
            return bitmap;
        }
    }
}
