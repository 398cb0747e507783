/*
 * Windows Forms user control that lets the user turn a date filter on or off and keep a list of
 * start/end date pairs. The XML-node constructor styles the control from node attributes and
 * subscribes to DateRange's static EventAddDateRange, so pairs confirmed in that dialog arrive
 * through AddDateRange. Each pair is written both to the grid and to the shared
 * GeneralSettings.FromDateRange and ToDateRange lists, which are kept index-aligned so that entry
 * i of each forms one range. The checkbox state is mirrored into
 * GeneralSettings.m_bApplyDateFilter.
 */
namespace ExportModule.UserControls
{
    using Logger;
    using static ExportModule.Settings;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml;

    public class DateRangeControl : UserControl
    {
        private string[] f_colorCode;
        /// <summary>
        /// Static, so all instances share one logger, and each XML-constructed instance replaces
        /// it.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        public bool m_bInvalidSettings;
        private Color objColor;
        private Button btnAddDateRange;
        private Button btnRemoveDateRange;
        private IContainer components;
        public CheckBox checkBox_DateRange;
        private GroupBox groupBox_daterange;
        private DataGridViewTextBoxColumn StartDate;
        private DataGridViewTextBoxColumn EndDate;
        public GalneVan.Tools.SysDataGridView.SysDataGridView DataGrid_DateRange;
        private Panel panel1;
        private Panel panel3;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel_date;

        public DateRangeControl()
        {
            this.m_bInvalidSettings = false;
            this.f_colorCode = null;
            this.components = null;
            this.InitializeComponent();
        }

        public DateRangeControl(XmlNode xmlNode)
        {
            this.m_bInvalidSettings = false;
            this.f_colorCode = null;
            this.components = null;
            this.InitializeComponent();
            // Because the event is static, every control built through this constructor receives
            // each range the dialog raises.
            DateRange.EventAddDateRange += new DateRange.addDateRange(this.AddDateRange);
            m_objLogFile = new ExceptionLogger("DateRangeControl");
            try
            {
                // A comma means an R,G,B triple: "255,240,200" gives Color.FromArgb(255, 240,
                // 200), and any fourth part is ignored. Otherwise the value is taken as a color
                // name. A bad number or a missing attribute throws into the outer catch, which
                // skips the label, font and checked-state steps.
                if (xmlNode.Attributes["BackColor"].Value.ToString().Contains(","))
                {
                    this.f_colorCode = xmlNode.Attributes["BackColor"].Value.ToString().Split(new char[] { ',' });
                    this.objColor = Color.FromArgb(int.Parse(this.f_colorCode[0]), int.Parse(this.f_colorCode[1]), int.Parse(this.f_colorCode[2]));
                }
                else
                {
                    this.objColor = Color.FromName(xmlNode.Attributes["BackColor"].Value.ToString());
                }
                this.groupBox_daterange.BackColor = this.objColor;
                this.checkBox_DateRange.Text = xmlNode.Attributes[XMLDoc.m_strAttribDisplayName].Value.ToString();
                this.checkBox_DateRange.Font = new Font(xmlNode.Attributes["Font"].Value.ToString(), 8.25f, FontStyle.Bold);
                // A missing or non-boolean value leaves the box unchecked without aborting the
                // rest of the setup.
                try
                {
                    this.checkBox_DateRange.Checked = bool.Parse(xmlNode.Attributes[XMLDoc.m_strAttribValue].Value.ToString());
                }
                catch (Exception)
                {
                }
                // Set explicitly because CheckedChanged does not fire when Checked stays false, so
                // the handler would never update the flag in that case.
                GeneralSettings.m_bApplyDateFilter = this.checkBox_DateRange.Checked;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogDebug("DateRangeControl", "DateFilterControl", exception);
            }
        }

        /// <summary>
        /// Appends the same pair to the grid and to both lists in one step, which keeps row order
        /// and list indexes matched.
        /// </summary>
        private void AddDateRange(DateTime startdate, DateTime enddate)
        {
            try
            {
                this.DataGrid_DateRange.Rows.Add(new object[] { startdate, enddate });
                GeneralSettings.FromDateRange.Add(startdate);
                GeneralSettings.ToDateRange.Add(enddate);
            }
            catch (Exception)
            {
            }
        }

        private void btnAddDateRange_Click(object sender, EventArgs e)
        {
            // Shown modally; added ranges come back through the static event rather than through a
            // return value.
            new DateRange().ShowDialog();
        }

        private void btnRemoveDateRange_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in this.DataGrid_DateRange.SelectedRows)
                {
                    this.DataGrid_DateRange.Rows.RemoveAt(row.Index);
                    DateTime startdate = (DateTime) row.Cells[0].Value;
                    DateTime enddate = (DateTime) row.Cells[1].Value;
                    // Finds the first index where both lists match the row's pair and removes that
                    // index from both lists. With duplicate pairs, each selected grid row removes
                    // exactly one list entry.
                    for (int i = 0; i < GeneralSettings.FromDateRange.Count; i++)
                    {
                        if (GeneralSettings.FromDateRange[i].Equals(startdate) && GeneralSettings.ToDateRange[i].Equals(enddate))
                        {
                            GeneralSettings.FromDateRange.RemoveAt(i);
                            GeneralSettings.ToDateRange.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// tableLayoutPanel1 holds the grid and both buttons, so unchecking locks range editing.
        /// The panel starts disabled in InitializeComponent.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_DateRange.Checked)
            {
                this.tableLayoutPanel1.Enabled = true;
                GeneralSettings.m_bApplyDateFilter = true;
            }
            else
            {
                this.tableLayoutPanel1.Enabled = false;
                GeneralSettings.m_bApplyDateFilter = false;
            }
        }

        private void DataGrid_DateRange_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dateTimePicker_date_ValueChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control is fixed at 600x120. The grid takes 75% and the buttons 25% of the left 60%
        /// column, and the checkbox sits over the group box caption, which is blank padding.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            this.DataGrid_DateRange = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.StartDate = new DataGridViewTextBoxColumn();
            this.EndDate = new DataGridViewTextBoxColumn();
            this.btnAddDateRange = new Button();
            this.btnRemoveDateRange = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.tableLayoutPanel_date = new TableLayoutPanel();
            this.panel3 = new Panel();
            this.groupBox_daterange = new GroupBox();
            this.checkBox_DateRange = new CheckBox();
            ((ISupportInitialize) this.DataGrid_DateRange).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel_date.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox_daterange.SuspendLayout();
            base.SuspendLayout();
            this.DataGrid_DateRange.AllowSort = true;
            this.DataGrid_DateRange.AllowToolTipText = true;
            this.DataGrid_DateRange.AllowUserToAddRows = false;
            this.DataGrid_DateRange.AllowUserToDeleteRows = false;
            this.DataGrid_DateRange.AllowUserToResizeRows = false;
            this.DataGrid_DateRange.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGrid_DateRange.BackgroundColor = Color.White;
            this.DataGrid_DateRange.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = Color.AliceBlue;
            style.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.DataGrid_DateRange.ColumnHeadersDefaultCellStyle = style;
            this.DataGrid_DateRange.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGrid_DateRange.Columns.AddRange(new DataGridViewColumn[] { this.StartDate, this.EndDate });
            this.DataGrid_DateRange.Dock = DockStyle.Fill;
            this.DataGrid_DateRange.EnableHeadersVisualStyles = false;
            this.DataGrid_DateRange.GridColor = Color.FromArgb(190, 0xda, 0xff);
            this.DataGrid_DateRange.Location = new Point(5, 5);
            this.DataGrid_DateRange.Margin = new Padding(5);
            this.DataGrid_DateRange.Name = "DataGrid_DateRange";
            this.DataGrid_DateRange.PagingSize = 0;
            this.DataGrid_DateRange.ReadOnly = true;
            this.DataGrid_DateRange.RowHeadersVisible = false;
            this.DataGrid_DateRange.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGrid_DateRange.Size = new Size(0x101, 0x5b);
            this.DataGrid_DateRange.TabIndex = 1;
            this.DataGrid_DateRange.CellContentClick += new DataGridViewCellEventHandler(this.DataGrid_DateRange_CellContentClick);
            this.StartDate.HeaderText = "Start Date";
            this.StartDate.Name = "StartDate";
            this.StartDate.ReadOnly = true;
            this.StartDate.ToolTipText = "Start Date";
            this.EndDate.HeaderText = "End Date";
            this.EndDate.Name = "EndDate";
            this.EndDate.ReadOnly = true;
            this.EndDate.ToolTipText = "End Date";
            this.btnAddDateRange.Font = new Font("Verdana", 8.25f);
            this.btnAddDateRange.Location = new Point(0, 4);
            this.btnAddDateRange.Name = "btnAddDateRange";
            this.btnAddDateRange.Size = new Size(0x41, 0x17);
            this.btnAddDateRange.TabIndex = 4;
            this.btnAddDateRange.Text = "Add";
            this.btnAddDateRange.UseVisualStyleBackColor = true;
            this.btnAddDateRange.Click += new EventHandler(this.btnAddDateRange_Click);
            this.btnRemoveDateRange.Font = new Font("Verdana", 8.25f);
            this.btnRemoveDateRange.Location = new Point(0, 0x2d);
            this.btnRemoveDateRange.Name = "btnRemoveDateRange";
            this.btnRemoveDateRange.Size = new Size(0x41, 0x17);
            this.btnRemoveDateRange.TabIndex = 5;
            this.btnRemoveDateRange.Text = "Remove";
            this.btnRemoveDateRange.UseVisualStyleBackColor = true;
            this.btnRemoveDateRange.Click += new EventHandler(this.btnRemoveDateRange_Click);
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Enabled = false;
            this.tableLayoutPanel1.Location = new Point(3, 0x10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Size = new Size(0x252, 0x65);
            this.tableLayoutPanel1.TabIndex = 7;
            this.panel1.Controls.Add(this.tableLayoutPanel_date);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x164, 0x65);
            this.panel1.TabIndex = 0;
            this.tableLayoutPanel_date.ColumnCount = 2;
            this.tableLayoutPanel_date.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75f));
            this.tableLayoutPanel_date.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            this.tableLayoutPanel_date.Controls.Add(this.DataGrid_DateRange, 0, 0);
            this.tableLayoutPanel_date.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel_date.Dock = DockStyle.Fill;
            this.tableLayoutPanel_date.Location = new Point(0, 0);
            this.tableLayoutPanel_date.Name = "tableLayoutPanel_date";
            this.tableLayoutPanel_date.RowCount = 1;
            this.tableLayoutPanel_date.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel_date.Size = new Size(0x164, 0x65);
            this.tableLayoutPanel_date.TabIndex = 6;
            this.panel3.Controls.Add(this.btnAddDateRange);
            this.panel3.Controls.Add(this.btnRemoveDateRange);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0x10b, 0);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0x59, 0x65);
            this.panel3.TabIndex = 2;
            this.groupBox_daterange.Controls.Add(this.checkBox_DateRange);
            this.groupBox_daterange.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_daterange.Dock = DockStyle.Fill;
            this.groupBox_daterange.Location = new Point(0, 0);
            this.groupBox_daterange.Name = "groupBox_daterange";
            this.groupBox_daterange.Size = new Size(600, 120);
            this.groupBox_daterange.TabIndex = 8;
            this.groupBox_daterange.TabStop = false;
            this.groupBox_daterange.Text = "                                         ";
            this.checkBox_DateRange.AutoSize = true;
            this.checkBox_DateRange.Font = new Font("Verdana", 8.25f, FontStyle.Bold);
            this.checkBox_DateRange.ForeColor = Color.MidnightBlue;
            this.checkBox_DateRange.Location = new Point(13, 0);
            this.checkBox_DateRange.Name = "checkBox_DateRange";
            this.checkBox_DateRange.Size = new Size(15, 14);
            this.checkBox_DateRange.TabIndex = 8;
            this.checkBox_DateRange.UseVisualStyleBackColor = true;
            this.checkBox_DateRange.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.groupBox_daterange);
            base.MaximumSize = new Size(600, 120);
            base.MinimumSize = new Size(600, 120);
            base.Name = "DateRangeControl";
            base.Size = new Size(600, 120);
            ((ISupportInitialize) this.DataGrid_DateRange).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel_date.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox_daterange.ResumeLayout(false);
            this.groupBox_daterange.PerformLayout();
            base.ResumeLayout(false);
        }

        private void radioButton_date_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButton_daterange_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
