using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysLabel;

namespace ExportModule.UserControls
{
    /// <summary>
    /// Asks for one date range (start and end day) and hands it to whoever listens to EventAddDateRange; a range that ends before it starts is refused.
    /// </summary>
    public class DateRange : Form
    {
        public delegate void addDateRange(DateTime p_dtStart, DateTime p_dtEnd);

        public static event addDateRange EventAddDateRange;

        public DateTimePicker dateTimePickerStart = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(90, 20), Width = 130 };
        public DateTimePicker dateTimePickerEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(90, 55), Width = 130 };
        public SysButton sysBtnAdd = new SysButton { Text = "Add", Location = new Point(60, 95), Size = new Size(75, 25) };

        public DateRange()
        {
            Text = "Add date range";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 135);
            SysButton l_objCancel = new SysButton { Text = "Cancel", Location = new Point(145, 95), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new SysLabel { Text = "Start date", Location = new Point(15, 23), AutoSize = true }, dateTimePickerStart,
                new SysLabel { Text = "End date", Location = new Point(15, 58), AutoSize = true }, dateTimePickerEnd, sysBtnAdd, l_objCancel });
            CancelButton = l_objCancel;
            sysBtnAdd.Click += sysBtnAdd_Click;
        }

        private void sysBtnAdd_Click(object sender, EventArgs e)
        {
            if (dateTimePickerStart.Value.Date > dateTimePickerEnd.Value.Date)
            {
                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "The start date is after the end date.", Choice.OK);
                return;
            }
            EventAddDateRange?.Invoke(dateTimePickerStart.Value.Date, dateTimePickerEnd.Value.Date);
            DialogResult = DialogResult.OK;
        }
    }
}
