namespace ExportModule.UserControls
{
    partial class AttachmentPreference
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grbMargine = new System.Windows.Forms.GroupBox();
            this.tblPanelNamingConv = new System.Windows.Forms.TableLayoutPanel();
            this.chbx_CreateAttachFolder = new System.Windows.Forms.CheckBox();
            this.tblPanelAttachNamingConv = new System.Windows.Forms.TableLayoutPanel();
            this.sysLabel1 = new GalneVan.Tools.SysLabel.SysLabel();
            this.cmbAttachNamingConvention = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sysLblEmbedAtt = new GalneVan.Tools.SysLabel.SysLabel();
            this.rdb_SaveOnDisk = new System.Windows.Forms.RadioButton();
            this.rdb_AppendAtt = new System.Windows.Forms.RadioButton();
            this.sysLblAppendAtt = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblSaveAtt = new GalneVan.Tools.SysLabel.SysLabel();
            this.rdb_AttachmentAsPin = new System.Windows.Forms.RadioButton();
            this.attachmentPreferenceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            this.grbMargine.SuspendLayout();
            this.tblPanelNamingConv.SuspendLayout();
            this.tblPanelAttachNamingConv.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentPreferenceBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grbMargine);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(629, 351);
            this.panel1.TabIndex = 0;
            // 
            // grbMargine
            // 
            this.grbMargine.Controls.Add(this.tblPanelNamingConv);
            this.grbMargine.Controls.Add(this.tblPanelAttachNamingConv);
            this.grbMargine.Controls.Add(this.tableLayoutPanel1);
            this.grbMargine.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbMargine.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbMargine.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grbMargine.Location = new System.Drawing.Point(0, 0);
            this.grbMargine.Margin = new System.Windows.Forms.Padding(0);
            this.grbMargine.Name = "grbMargine";
            this.grbMargine.Size = new System.Drawing.Size(629, 416);
            this.grbMargine.TabIndex = 5;
            this.grbMargine.TabStop = false;
            this.grbMargine.Text = "Attachment Settings";
            // 
            // tblPanelNamingConv
            // 
            this.tblPanelNamingConv.ColumnCount = 1;
            this.tblPanelNamingConv.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.5089F));
            this.tblPanelNamingConv.Controls.Add(this.chbx_CreateAttachFolder, 0, 0);
            this.tblPanelNamingConv.Enabled = false;
            this.tblPanelNamingConv.Location = new System.Drawing.Point(50, 225);
            this.tblPanelNamingConv.Name = "tblPanelNamingConv";
            this.tblPanelNamingConv.RowCount = 1;
            this.tblPanelNamingConv.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPanelNamingConv.Size = new System.Drawing.Size(562, 35);
            this.tblPanelNamingConv.TabIndex = 2;
            this.tblPanelNamingConv.Visible = false;
            // 
            // chbx_CreateAttachFolder
            // 
            this.chbx_CreateAttachFolder.AutoSize = true;
            this.chbx_CreateAttachFolder.Location = new System.Drawing.Point(3, 3);
            this.chbx_CreateAttachFolder.Name = "chbx_CreateAttachFolder";
            this.chbx_CreateAttachFolder.Size = new System.Drawing.Size(380, 17);
            this.chbx_CreateAttachFolder.TabIndex = 14;
            this.chbx_CreateAttachFolder.Text = "Create Folder for Attachment According To Naming Convention";
            this.chbx_CreateAttachFolder.UseVisualStyleBackColor = true;
            // 
            // tblPanelAttachNamingConv
            // 
            this.tblPanelAttachNamingConv.ColumnCount = 2;
            this.tblPanelAttachNamingConv.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.5089F));
            this.tblPanelAttachNamingConv.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.4911F));
            this.tblPanelAttachNamingConv.Controls.Add(this.sysLabel1, 0, 0);
            this.tblPanelAttachNamingConv.Controls.Add(this.cmbAttachNamingConvention, 1, 0);
            this.tblPanelAttachNamingConv.Enabled = false;
            this.tblPanelAttachNamingConv.Location = new System.Drawing.Point(50, 187);
            this.tblPanelAttachNamingConv.Name = "tblPanelAttachNamingConv";
            this.tblPanelAttachNamingConv.RowCount = 1;
            this.tblPanelAttachNamingConv.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanelAttachNamingConv.Size = new System.Drawing.Size(562, 32);
            this.tblPanelAttachNamingConv.TabIndex = 1;
            this.tblPanelAttachNamingConv.Visible = false;
            // 
            // sysLabel1
            // 
            this.sysLabel1.AutoSize = true;
            this.sysLabel1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.sysLabel1.Location = new System.Drawing.Point(3, 0);
            this.sysLabel1.Movable = false;
            this.sysLabel1.Name = "sysLabel1";
            this.sysLabel1.Size = new System.Drawing.Size(206, 13);
            this.sysLabel1.TabIndex = 12;
            this.sysLabel1.Text = "Naming Convention for Attachment";
            // 
            // cmbAttachNamingConvention
            // 
            this.cmbAttachNamingConvention.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAttachNamingConvention.FormattingEnabled = true;
            this.cmbAttachNamingConvention.Location = new System.Drawing.Point(270, 3);
            this.cmbAttachNamingConvention.Name = "cmbAttachNamingConvention";
            this.cmbAttachNamingConvention.Size = new System.Drawing.Size(182, 21);
            this.cmbAttachNamingConvention.TabIndex = 13;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.sysLblEmbedAtt, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rdb_SaveOnDisk, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.rdb_AppendAtt, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.sysLblAppendAtt, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.sysLblSaveAtt, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.rdb_AttachmentAsPin, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(50, 32);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 53.06123F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46.93877F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(562, 148);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // sysLblEmbedAtt
            // 
            this.sysLblEmbedAtt.AutoSize = true;
            this.sysLblEmbedAtt.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.sysLblEmbedAtt.Location = new System.Drawing.Point(3, 26);
            this.sysLblEmbedAtt.Movable = false;
            this.sysLblEmbedAtt.Name = "sysLblEmbedAtt";
            this.sysLblEmbedAtt.Size = new System.Drawing.Size(188, 13);
            this.sysLblEmbedAtt.TabIndex = 9;
            this.sysLblEmbedAtt.Text = "(Add attachments in PDF as Pin)";
            // 
            // rdb_SaveOnDisk
            // 
            this.rdb_SaveOnDisk.AutoSize = true;
            this.rdb_SaveOnDisk.Location = new System.Drawing.Point(3, 98);
            this.rdb_SaveOnDisk.Name = "rdb_SaveOnDisk";
            this.rdb_SaveOnDisk.Size = new System.Drawing.Size(124, 17);
            this.rdb_SaveOnDisk.TabIndex = 2;
            this.rdb_SaveOnDisk.TabStop = true;
            this.rdb_SaveOnDisk.Text = "Save Attachment";
            this.rdb_SaveOnDisk.UseVisualStyleBackColor = true;
            this.rdb_SaveOnDisk.CheckedChanged += new System.EventHandler(this.rdb_SaveOnDisk_CheckedChanged);
            // 
            // rdb_AppendAtt
            // 
            this.rdb_AppendAtt.AutoSize = true;
            this.rdb_AppendAtt.Location = new System.Drawing.Point(3, 52);
            this.rdb_AppendAtt.Name = "rdb_AppendAtt";
            this.rdb_AppendAtt.Size = new System.Drawing.Size(139, 16);
            this.rdb_AppendAtt.TabIndex = 1;
            this.rdb_AppendAtt.TabStop = true;
            this.rdb_AppendAtt.Text = "Append Attachment";
            this.rdb_AppendAtt.UseVisualStyleBackColor = true;
            this.rdb_AppendAtt.CheckedChanged += new System.EventHandler(this.rdb_AppendAtt_CheckedChanged);
            // 
            // sysLblAppendAtt
            // 
            this.sysLblAppendAtt.AutoSize = true;
            this.sysLblAppendAtt.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.sysLblAppendAtt.Location = new System.Drawing.Point(3, 71);
            this.sysLblAppendAtt.Movable = false;
            this.sysLblAppendAtt.Name = "sysLblAppendAtt";
            this.sysLblAppendAtt.Size = new System.Drawing.Size(387, 13);
            this.sysLblAppendAtt.TabIndex = 10;
            this.sysLblAppendAtt.Text = "(Convert attachments as PDF page and append at the end of email)";
            // 
            // sysLblSaveAtt
            // 
            this.sysLblSaveAtt.AutoSize = true;
            this.sysLblSaveAtt.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.sysLblSaveAtt.Location = new System.Drawing.Point(3, 119);
            this.sysLblSaveAtt.Movable = false;
            this.sysLblSaveAtt.Name = "sysLblSaveAtt";
            this.sysLblSaveAtt.Size = new System.Drawing.Size(317, 13);
            this.sysLblSaveAtt.TabIndex = 11;
            this.sysLblSaveAtt.Text = "(Save attachments in a folder in its original file format)";
            // 
            // rdb_AttachmentAsPin
            // 
            this.rdb_AttachmentAsPin.AutoSize = true;
            this.rdb_AttachmentAsPin.Location = new System.Drawing.Point(3, 3);
            this.rdb_AttachmentAsPin.Name = "rdb_AttachmentAsPin";
            this.rdb_AttachmentAsPin.Size = new System.Drawing.Size(131, 17);
            this.rdb_AttachmentAsPin.TabIndex = 0;
            this.rdb_AttachmentAsPin.TabStop = true;
            this.rdb_AttachmentAsPin.Text = "Attachment On Pin";
            this.rdb_AttachmentAsPin.UseVisualStyleBackColor = true;
            this.rdb_AttachmentAsPin.CheckedChanged += new System.EventHandler(this.rdb_AttachmentAsPin_CheckedChanged);
            // 
            // AttachmentPreference
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "AttachmentPreference";
            this.Size = new System.Drawing.Size(629, 416);
            this.panel1.ResumeLayout(false);
            this.grbMargine.ResumeLayout(false);
            this.tblPanelNamingConv.ResumeLayout(false);
            this.tblPanelNamingConv.PerformLayout();
            this.tblPanelAttachNamingConv.ResumeLayout(false);
            this.tblPanelAttachNamingConv.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentPreferenceBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grbMargine;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.RadioButton rdb_AppendAtt;
        public System.Windows.Forms.RadioButton rdb_AttachmentAsPin;
        private GalneVan.Tools.SysLabel.SysLabel sysLblEmbedAtt;
        public System.Windows.Forms.RadioButton rdb_SaveOnDisk;
        private GalneVan.Tools.SysLabel.SysLabel sysLblAppendAtt;
        private System.Windows.Forms.BindingSource attachmentPreferenceBindingSource;
        internal GalneVan.Tools.SysLabel.SysLabel sysLblSaveAtt;
        private System.Windows.Forms.TableLayoutPanel tblPanelAttachNamingConv;
        internal System.Windows.Forms.ComboBox cmbAttachNamingConvention;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel1;
        private System.Windows.Forms.TableLayoutPanel tblPanelNamingConv;
        internal System.Windows.Forms.CheckBox chbx_CreateAttachFolder;
    }
}
