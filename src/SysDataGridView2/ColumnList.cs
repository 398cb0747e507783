/*
 * Shows a dialog that lists grid columns, each with a visibility checkbox, and records which ones
 * the user keeps. Rows come from one of two sources. A dictionary is read at construction. An XML
 * file is read only when the caller invokes the public method_initColumnList, so a display-name
 * handler subscribed to event_getdisplayname before that call is used. Each row's Tag holds a
 * coulmndetails, which lets OK map the row back to its XML column by Name and write the checked
 * state into the file. Afterwards the caller reads _bool_cancel and the selected or unselected
 * display-name lists.
 */
namespace SysDataGridView2
{
    using GalneVan.Tools.SysGridView2;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public class ColumnList : Form
    {
        /// <summary>
        /// Becomes true only through Cancel. OK has no DialogResult, so when the form is shown with
        /// ShowDialog, Close() leaves DialogResult as Cancel for both buttons; this flag is what
        /// tells them apart.
        /// </summary>
        public bool _bool_cancel;
        private Button button_Cancel;
        private Button button_OK;
        private CheckBox checkBox_ColumnHeader;
        private IContainer components = null;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn dataGridViewLabelXColumn5;
        /// <summary>
        /// Column 0 is the checkbox and column 1 the display name, in the order set by
        /// Columns.AddRange in InitializeComponent. Loading, saving and both list methods index
        /// cells by these positions.
        /// </summary>
        internal DataGridView DGV_COLUMN_LIST;
        private GalneVan.Tools.SysLabel.SysLabel label_Header;
        private GalneVan.Tools.SysPanel.SysPanel panel_Header;
        /// <summary>
        /// Stays null when the form is built from a dictionary. File.Exists(null) returns false, so
        /// XML loading and saving both return early and OK only closes the form.
        /// </summary>
        private string _string_xmlfile_coulmnList = null;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel1;

        public event delegate_getDisplayname event_getdisplayname;
        public ColumnList(Dictionary<string, coulmndetails> pDictionary_columndetails)
        {
            this._bool_cancel = false;
            this.InitializeComponent();
            this.method_initColumnList(pDictionary_columndetails);
        }
        /// <summary>
        /// Only stores the path and loads nothing; the caller must call method_initColumnList()
        /// afterwards.
        /// </summary>
        public ColumnList(string pString_xmlpath)
        {
            this._bool_cancel = false;
            this.InitializeComponent();
            this._string_xmlfile_coulmnList = pString_xmlpath;
        }
        private void method_initColumnList(Dictionary<string, coulmndetails> pDictionary_columndetails)
        {
            if (pDictionary_columndetails == null)
            return;
        try
        {
            // Keys.ElementAt(i) finds the i-th key, which then indexes the dictionary for the
            // visibility flag and display name. A failing entry is logged and skipped.
            for (int i = 0; i < pDictionary_columndetails.Count; i++)
            {
                string get_displaynname = null;
                try
                {
                    get_displaynname = pDictionary_columndetails.Keys.ElementAt(i);
                    this.DGV_COLUMN_LIST.Rows.Add(new object[] {
                        pDictionary_columndetails[get_displaynname]._bool_visible,
                        pDictionary_columndetails[get_displaynname]._string_coulmnDisplayName
                    });
                    // The row just added is the last one, so it receives the matching details
                    // object.
                    this.DGV_COLUMN_LIST.Rows[this.DGV_COLUMN_LIST.Rows.Count - 1].Tag = pDictionary_columndetails[get_displaynname];
                }
                catch (Exception exception)
                {
                    MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception);
                }
            }
        }
        catch (Exception exception2)
        {
            MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception2);
        }
    }
        public void method_initColumnList()
        {
            XDocument doc = null;
            IEnumerable<XElement> enumerable = null;
            try
            {
                if (!System.IO.File.Exists(_string_xmlfile_coulmnList))
                    return;

                doc = XDocument.Parse(System.IO.File.ReadAllText(this._string_xmlfile_coulmnList));
                // The query is lazy, so its filters run inside the foreach below, outside the
                // per-row try. An element lacking dispaly_column or removeAllowed throws there,
                // and the outer catch stops loading every later column. Equals is case-sensitive,
                // so a value of "True" leaves a column out.
                enumerable = from el in doc.Descendants("columns").Descendants("column")
                            where el.Attribute("dispaly_column").Value.Equals("true") &&
                            el.Attribute("removeAllowed").Value.Equals("true")
                            select el;

                foreach (XElement element2 in enumerable)
                {
                    string str = null;
                    try
                    {
                        // Fallback order: the handler's result, then the DisplayName attribute,
                        // then Name. For example, with no subscriber and DisplayName="" the row
                        // shows the Name value.
                        str = this.method_GetDisplayNameFromGrid(element2.Attribute("Name").Value);
                        if (string.IsNullOrEmpty(str))
                        {
                            str = element2.Attribute("DisplayName").Value;
                        }
                        if (string.IsNullOrEmpty(str))
                        {
                            str = element2.Attribute("Name").Value;
                        }
                        // Convert.ToBoolean accepts "true" or "false" in any case. Any other
                        // column_checked text throws FormatException, and that column is logged
                        // and skipped.
                        this.DGV_COLUMN_LIST.Rows.Add(new object[] { Convert.ToBoolean(element2.Attribute("column_checked").Value), str });
                        this.DGV_COLUMN_LIST.Rows[this.DGV_COLUMN_LIST.Rows.Count - 1].Tag = new coulmndetails(element2.Attribute("Name").Value, str, Convert.ToBoolean(element2.Attribute("column_checked").Value));
                    }
                    catch (Exception exception)
                    {
                        MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception);
                    }
                }
            }
            catch (Exception exception2)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception2);
            }
        }
        /// <summary>
        /// Returns null when nothing is subscribed or when the handler throws, which sends the
        /// caller to its attribute fallbacks.
        /// </summary>
        private string method_GetDisplayNameFromGrid(string pString_columnName)
        {
             string str = null;
            try
            {
                if (this.event_getdisplayname != null)
                {
                    str = this.event_getdisplayname(pString_columnName);
                }
            }
            catch (Exception exception)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " method_GetDisplayNameFromGrid ", exception);
            }
            return str;
        }
        /// <summary>
        /// Saves, then closes. Any exception is swallowed, so the form stays open if Close throws.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                method_saveColumnSelection();
                this.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Re-reads the file instead of reusing the loaded document, so column elements that were
        /// filtered out of the list are written back unchanged.
        /// </summary>
        private void method_saveColumnSelection()
        {
            XDocument doc = null;
            try
            {
                if (!System.IO.File.Exists(_string_xmlfile_coulmnList))
                    return;
                
                doc = XDocument.Parse(System.IO.File.ReadAllText(this._string_xmlfile_coulmnList));

                for (int int_index = 0; int_index < this.DGV_COLUMN_LIST.Rows.Count; int_index += 1)
                {
                    IEnumerable<XElement> enumerable = null;
                    try
                    {
                        // Matches on the Name stored in the row's Tag. The string cast gives null
                        // for a missing Name attribute instead of throwing.
                        enumerable = from x in doc.Descendants("columns").Descendants("column")
                                    where ((string)x.Attribute("Name")) == ((coulmndetails)this.DGV_COLUMN_LIST.Rows[int_index].Tag)._string_columnName
                                    select x;
                        foreach (XElement element in enumerable)
                        {
                            // XAttribute.SetValue formats the cell's bool as "true" or "false",
                            // which the next load reads back. The break updates only the first
                            // element carrying that Name.
                            element.Attribute("column_checked").SetValue(this.DGV_COLUMN_LIST[0, int_index].Value);
                            break;
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception);
                    }
                }
                // Runs even when every row failed, rewriting the file without changes.
                doc.Save(_string_xmlfile_coulmnList);
            }
            catch (Exception exception2)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " method_initColumnList ", exception2);
            }
        }
        /// <summary>
        /// Returns display names from cell 1, not XML Names, for checked rows. Convert.ToBoolean
        /// treats a null cell as false. On an exception the result is null, not an empty list.
        /// </summary>
        public List<string> method_getselectedList()
        {
            List<string> list = null;
            try
            {
                list = (from DataGridViewRow d in this.DGV_COLUMN_LIST.Rows
                        where Convert.ToBoolean(d.Cells[0].Value)
                        select Convert.ToString(d.Cells[1].Value)).ToList<string>();
            }
            catch (Exception exception)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " === method_getselectedList ", exception);
            }
            return list;
        }
        /// <summary>
        /// The complement of method_getselectedList, so a null checkbox cell counts as unselected;
        /// on an exception it returns null.
        /// </summary>
        public List<string> method_getunselectedList()
        {
            List<string> list = null;
            try
            {
                list = (from DataGridViewRow d in this.DGV_COLUMN_LIST.Rows
                        where !Convert.ToBoolean(d.Cells[0].Value)
                        select Convert.ToString(d.Cells[1].Value)).ToList<string>();
            }
            catch (Exception exception)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " === method_getselectedList ", exception);
            }
            return list;
        }
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._bool_cancel = true;
                this.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the header checkbox state into every row's checkbox cell, checking or clearing
        /// all of them at once.
        /// </summary>
        private void checkBox_ColumnHeader_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < this.DGV_COLUMN_LIST.Rows.Count; i++)
                {
                    this.DGV_COLUMN_LIST.Rows[i].Cells[0].Value = this.checkBox_ColumnHeader.Checked;
                }
                // Makes a cell that is being edited show the value just written instead of its
                // pending edit.
                this.DGV_COLUMN_LIST.RefreshEdit();
            }
            catch (Exception exception)
            {
                MessageClass._object_LogFile.LogError(" -- ColumnList", " === checkBox_ColumnHeader_CheckedChanged ", exception);
            }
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
        /// checkBox_ColumnHeader is added to Controls before the grid, so it stays in front. At (9,
        /// 33) it sits over the grid's header row, which starts at y 26 and is 25 pixels high,
        /// inside the 30-pixel checkbox column whose header text is empty. AutoSizeMode None keeps
        /// that column at its width while the label column fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ColumnList));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            this.panel_Header = new GalneVan.Tools.SysPanel.SysPanel();
            this.label_Header = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysPanel1 = new GalneVan.Tools.SysPanel.SysPanel();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.DGV_COLUMN_LIST = new DataGridView();
            this.dataGridViewCheckBoxColumn5 = new DataGridViewCheckBoxColumn();
            this.dataGridViewLabelXColumn5 = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            this.checkBox_ColumnHeader = new System.Windows.Forms.CheckBox();
            this.panel_Header.SuspendLayout();
            this.sysPanel1.SuspendLayout();
            ((ISupportInitialize)this.DGV_COLUMN_LIST).BeginInit();
            base.SuspendLayout();
            this.panel_Header.BackgroundImage = (Image)resources.GetObject("panel_Header.BackgroundImage");
            this.panel_Header.BorderStyle = BorderStyle.FixedSingle;
            this.panel_Header.Controls.Add(this.label_Header);
            this.panel_Header.Dock = DockStyle.Top;
            this.panel_Header.DoubleBuffer = false;
            this.panel_Header.IsCurledEdge = false;
            this.panel_Header.Location = new System.Drawing.Point(0, 0);
            this.panel_Header.Margin = new Padding(0);
            this.panel_Header.Movable = true;
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Light;
            this.panel_Header.Size = new System.Drawing.Size(0x16a, 0x1a);
            this.panel_Header.TabIndex = 1;
            this.label_Header.AutoSize = true;
            this.label_Header.BackColor = Color.Transparent;
            this.label_Header.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.label_Header.ForeColor = Color.White;
            this.label_Header.Location = new System.Drawing.Point(3, 3);
            this.label_Header.Movable = true;
            this.label_Header.Name = "label_Header";
            this.label_Header.Size = new System.Drawing.Size(0x62, 15);
            this.label_Header.TabIndex = 0;
            this.label_Header.Text = "Column Visibility";
            this.sysPanel1.BackgroundImage = (Image)resources.GetObject("sysPanel1.BackgroundImage");
            this.sysPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.sysPanel1.Controls.Add(this.button_Cancel);
            this.sysPanel1.Controls.Add(this.button_OK);
            this.sysPanel1.Dock = DockStyle.Bottom;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(0, 0x146);
            this.sysPanel1.Margin = new Padding(0);
            this.sysPanel1.Movable = true;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Light;
            this.sysPanel1.Size = new System.Drawing.Size(0x16a, 0x1d);
            this.sysPanel1.TabIndex = 2;
            this.button_Cancel.Anchor = AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.FlatStyle = FlatStyle.Flat;
            this.button_Cancel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.button_Cancel.ForeColor = Color.MidnightBlue;
            this.button_Cancel.Location = new System.Drawing.Point(0x119, 2);
            this.button_Cancel.Margin = new Padding(0);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_OK.Anchor = AnchorStyles.Right;
            this.button_OK.FlatStyle = FlatStyle.Flat;
            this.button_OK.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.button_OK.ForeColor = Color.MidnightBlue;
            this.button_OK.Location = new System.Drawing.Point(0xcb, 2);
            this.button_OK.Name = "button_OK";

            this.button_OK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.DGV_COLUMN_LIST.AllowUserToAddRows = false;
            this.DGV_COLUMN_LIST.AllowUserToDeleteRows = false;
            this.DGV_COLUMN_LIST.AllowUserToResizeColumns = false; 
            this.DGV_COLUMN_LIST.AllowUserToResizeRows = false;
            this.DGV_COLUMN_LIST.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            this.DGV_COLUMN_LIST.BackgroundColor = SystemColors.ControlLightLight;
            this.DGV_COLUMN_LIST.BorderStyle = BorderStyle.Fixed3D;
            this.DGV_COLUMN_LIST.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.DGV_COLUMN_LIST.ColumnHeadersHeight = 0x19;
            this.DGV_COLUMN_LIST.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DGV_COLUMN_LIST.Columns.AddRange(new DataGridViewColumn[] { this.dataGridViewCheckBoxColumn5, this.dataGridViewLabelXColumn5 });
            this.DGV_COLUMN_LIST.Dock = DockStyle.Fill;
            this.DGV_COLUMN_LIST.GridColor = SystemColors.Control;
            this.DGV_COLUMN_LIST.Location = new System.Drawing.Point(0, 0x1a);
            this.DGV_COLUMN_LIST.Margin = new Padding(0);
            this.DGV_COLUMN_LIST.Name = "DGV_COLUMN_LIST";
            this.DGV_COLUMN_LIST.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.DGV_COLUMN_LIST.RowHeadersVisible = false;
            this.DGV_COLUMN_LIST.RowHeadersWidth = 20;
            style.Font = new Font("Tahoma", 9f);
            this.DGV_COLUMN_LIST.RowsDefaultCellStyle = style;

            this.DGV_COLUMN_LIST.Size = new System.Drawing.Size(0x16a, 0x12c);


            this.DGV_COLUMN_LIST.TabIndex = 6;
            this.dataGridViewCheckBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckBoxColumn5.FillWeight = 30.45686f;
            this.dataGridViewCheckBoxColumn5.HeaderText = "";
            this.dataGridViewCheckBoxColumn5.Name = "dataGridViewCheckBoxColumn5";
            this.dataGridViewCheckBoxColumn5.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn5.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewCheckBoxColumn5.Width = 0x1e;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style2.ForeColor = Color.Black;
            this.dataGridViewLabelXColumn5.DefaultCellStyle = style2;
            this.dataGridViewLabelXColumn5.FillWeight = 169.5432f;
            this.dataGridViewLabelXColumn5.HeaderText = "Columns";
            this.dataGridViewLabelXColumn5.Name = "dataGridViewLabelXColumn5";
            this.dataGridViewLabelXColumn5.SingleLineColor = SystemColors.ControlLightLight;
            this.dataGridViewLabelXColumn5.Text = "Columns";
            this.dataGridViewLabelXColumn5.TextLineAlignment = StringAlignment.Near;

            this.checkBox_ColumnHeader.AutoSize = true;
            this.checkBox_ColumnHeader.Location = new System.Drawing.Point(9, 33);
            this.checkBox_ColumnHeader.Margin = new Padding(0);
            this.checkBox_ColumnHeader.Name = "checkBox_ColumnHeader";
            this.checkBox_ColumnHeader.Size = new System.Drawing.Size(15, 14);
            this.checkBox_ColumnHeader.TabIndex = 7;
            this.checkBox_ColumnHeader.UseVisualStyleBackColor = true;
            this.checkBox_ColumnHeader.CheckedChanged += new EventHandler(this.checkBox_ColumnHeader_CheckedChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x16a, 0x163);
            this.ControlBox = false;
            base.Controls.Add(this.checkBox_ColumnHeader);
            base.Controls.Add(this.DGV_COLUMN_LIST);
            base.Controls.Add(this.sysPanel1);
            base.Controls.Add(this.panel_Header);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "ColumnList";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.panel_Header.ResumeLayout(false);
            this.panel_Header.PerformLayout();
            this.sysPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.DGV_COLUMN_LIST).EndInit();

            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Maps a column Name to the text shown in the list. A null or empty result falls back to
        /// the XML attributes.
        /// </summary>
        public delegate string delegate_getDisplayname(string pString_columnname);
    }
}
