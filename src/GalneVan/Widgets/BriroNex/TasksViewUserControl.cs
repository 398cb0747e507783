/*
 * Lays out the control: a strip with a section icon, title label and export button above a
 * read-only, virtual-mode, full-row-select grid, and wires the grid's events and the Load handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.BriroNex
{
    public partial class TasksViewUserControl : MVPUserControlView
    {
        #region Constructors

        /// <summary>
        /// Creates no grid columns, unlike the constructor that takes a column table.
        /// </summary>
        public TasksViewUserControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewTasks;
        private System.Windows.Forms.Panel panel_Section;
        private System.Windows.Forms.Label label_SectionName;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel1;
        private GalneVan.Tools.SysButton.SysButton sysBtnExport;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                // Exceptions from releasing the shared table and grid are logged, so base.Dispose
                // still runs.
                DisposeMembers();
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", Ex);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header strip gets 8 percent of the height and the grid 92 percent.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Section = new System.Windows.Forms.Panel();
            this.sysTableLayoutPanel1 = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.label_SectionName = new System.Windows.Forms.Label();
            this.pictureBox_SectionIcon = new System.Windows.Forms.PictureBox();
            this.sysBtnExport = new GalneVan.Tools.SysButton.SysButton();
            this.sysDataGridViewTasks = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            this.sysTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewTasks, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 1;
            // 
            // panel_Section
            // 
            this.panel_Section.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            this.panel_Section.Controls.Add(this.sysTableLayoutPanel1);
            this.panel_Section.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Section.Location = new System.Drawing.Point(0, 0);
            this.panel_Section.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Section.Name = "panel_Section";
            this.panel_Section.Size = new System.Drawing.Size(448, 30);
            this.panel_Section.TabIndex = 0;
            // 
            // sysTableLayoutPanel1
            // 
            this.sysTableLayoutPanel1.ColumnCount = 3;
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85.8156F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.1844F));
            this.sysTableLayoutPanel1.Controls.Add(this.label_SectionName, 1, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.pictureBox_SectionIcon, 0, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.sysBtnExport, 2, 0);
            this.sysTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel1.Name = "sysTableLayoutPanel1";
            this.sysTableLayoutPanel1.RowCount = 1;
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel1.Size = new System.Drawing.Size(448, 30);
            this.sysTableLayoutPanel1.TabIndex = 2;
            // 
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_SectionName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(80)))), ((int)(((byte)(138)))));
            this.label_SectionName.Location = new System.Drawing.Point(31, 0);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(354, 30);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Tasks";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_SectionIcon.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.tasks;
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(3, 3);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(22, 24);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysBtnExport
            // 
            this.sysBtnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysBtnExport.FlatAppearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.sysBtnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.sysBtnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Peru;
            this.sysBtnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnExport.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.file_convert;
            this.sysBtnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sysBtnExport.Location = new System.Drawing.Point(388, 0);
            this.sysBtnExport.Margin = new System.Windows.Forms.Padding(0);
            this.sysBtnExport.Name = "sysBtnExport";
            this.sysBtnExport.Size = new System.Drawing.Size(60, 30);
            this.sysBtnExport.TabIndex = 2;
            this.sysBtnExport.Text = "Export Selected";
            this.sysBtnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sysBtnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.sysBtnExport.UseVisualStyleBackColor = true;
            this.sysBtnExport.Click += new System.EventHandler(this.sysBtnExport_Click);
            // 
            // sysDataGridViewTasks
            // 
            this.sysDataGridViewTasks.AllowSort = true;
            this.sysDataGridViewTasks.AllowToolTipText = true;
            this.sysDataGridViewTasks.AllowUserToAddRows = false;
            this.sysDataGridViewTasks.AllowUserToDeleteRows = false;
            this.sysDataGridViewTasks.AllowUserToResizeRows = false;
            this.sysDataGridViewTasks.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewTasks.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewTasks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewTasks.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            headerCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewTasks.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.sysDataGridViewTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewTasks.EnableHeadersVisualStyles = false;
            this.sysDataGridViewTasks.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewTasks.Location = new System.Drawing.Point(0, 30);
            this.sysDataGridViewTasks.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewTasks.MultiSelect = false;
            this.sysDataGridViewTasks.Name = "sysDataGridViewTasks";
            this.sysDataGridViewTasks.PagingSize = 0;
            this.sysDataGridViewTasks.ReadOnly = true;
            this.sysDataGridViewTasks.RowHeadersVisible = false;
            this.sysDataGridViewTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewTasks.Size = new System.Drawing.Size(448, 347);
            this.sysDataGridViewTasks.TabIndex = 1;
            this.sysDataGridViewTasks.VirtualMode = true;
            this.sysDataGridViewTasks.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewTasks_CellClick);
            this.sysDataGridViewTasks.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewTasks_CellPainting);
            this.sysDataGridViewTasks.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewTasks_ColumnHeaderMouseClick);
            this.sysDataGridViewTasks.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewTasks_RowEnter);
            this.sysDataGridViewTasks.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewTasks_RowsAdded);
            this.sysDataGridViewTasks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewTasks_MouseClick);
            // 
            // TasksViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TasksViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.TasksViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewTasks)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
