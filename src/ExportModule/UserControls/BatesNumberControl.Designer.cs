namespace ExportModule.UserControls
{
    partial class BatesNumberControl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysGrpNumericBates = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.cmbx_batescolor = new System.Windows.Forms.ComboBox();
            this.sysLblFontColor = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLabel8 = new GalneVan.Tools.SysLabel.SysLabel();
            this.numUpDwnFontSize = new System.Windows.Forms.NumericUpDown();
            this.sysTxtBxBatesPrefix = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.label_acrossFileNote = new System.Windows.Forms.Label();
            this.checkBox_acrossPDF = new System.Windows.Forms.CheckBox();
            this.sysLabel7 = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysComboBoxBatesFont = new GalneVan.Tools.SysComboBox.SysComboBox();
            this.sysLabel6 = new GalneVan.Tools.SysLabel.SysLabel();
            this.numUpDownBatesNoOfDigit = new System.Windows.Forms.NumericUpDown();
            this.sysLabel5 = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysTxtBxBatesSuffix = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysLabel4 = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysChkDateStamp = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.sysPanel1 = new GalneVan.Tools.SysPanel.SysPanel();
            this.syslblDateFormat = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysChkBatesNumber = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.sysCmbDateFormat = new GalneVan.Tools.SysComboBox.SysComboBox();
            this.sysLabel3 = new GalneVan.Tools.SysLabel.SysLabel();
            this.syslblDatePosition = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysCmbDatePosition = new GalneVan.Tools.SysComboBox.SysComboBox();
            this.sysCmbNumericPosition = new GalneVan.Tools.SysComboBox.SysComboBox();
            this.NumUpDownBatesIncrementBy = new System.Windows.Forms.NumericUpDown();
            this.sysLabel2 = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysTxtStartNum = new GalneVan.Tools.SysTextBox.SysTextBox();
            this.sysLabel1 = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysGrpNumericBates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownBatesNoOfDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDownBatesIncrementBy)).BeginInit();
            this.SuspendLayout();
            // 
            // sysGrpNumericBates
            // 
            this.sysGrpNumericBates.Controls.Add(this.cmbx_batescolor);
            this.sysGrpNumericBates.Controls.Add(this.sysLblFontColor);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel8);
            this.sysGrpNumericBates.Controls.Add(this.numUpDwnFontSize);
            this.sysGrpNumericBates.Controls.Add(this.sysTxtBxBatesPrefix);
            this.sysGrpNumericBates.Controls.Add(this.label_acrossFileNote);
            this.sysGrpNumericBates.Controls.Add(this.checkBox_acrossPDF);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel7);
            this.sysGrpNumericBates.Controls.Add(this.sysComboBoxBatesFont);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel6);
            this.sysGrpNumericBates.Controls.Add(this.numUpDownBatesNoOfDigit);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel5);
            this.sysGrpNumericBates.Controls.Add(this.sysTxtBxBatesSuffix);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel4);
            this.sysGrpNumericBates.Controls.Add(this.sysChkDateStamp);
            this.sysGrpNumericBates.Controls.Add(this.sysPanel1);
            this.sysGrpNumericBates.Controls.Add(this.syslblDateFormat);
            this.sysGrpNumericBates.Controls.Add(this.sysChkBatesNumber);
            this.sysGrpNumericBates.Controls.Add(this.sysCmbDateFormat);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel3);
            this.sysGrpNumericBates.Controls.Add(this.syslblDatePosition);
            this.sysGrpNumericBates.Controls.Add(this.sysCmbDatePosition);
            this.sysGrpNumericBates.Controls.Add(this.sysCmbNumericPosition);
            this.sysGrpNumericBates.Controls.Add(this.NumUpDownBatesIncrementBy);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel2);
            this.sysGrpNumericBates.Controls.Add(this.sysTxtStartNum);
            this.sysGrpNumericBates.Controls.Add(this.sysLabel1);
            this.sysGrpNumericBates.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpNumericBates.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpNumericBates.GroupBoxBorderColor = System.Drawing.Color.Empty;
            this.sysGrpNumericBates.Location = new System.Drawing.Point(0, 0);
            this.sysGrpNumericBates.Name = "sysGrpNumericBates";
            this.sysGrpNumericBates.Size = new System.Drawing.Size(626, 305);
            this.sysGrpNumericBates.TabIndex = 1;
            this.sysGrpNumericBates.TabStop = false;
            this.sysGrpNumericBates.Text = "                                              ";
            // 
            // cmbx_batescolor
            // 
            this.cmbx_batescolor.FormattingEnabled = true;
            this.cmbx_batescolor.Location = new System.Drawing.Point(478, 184);
            this.cmbx_batescolor.Name = "cmbx_batescolor";
            this.cmbx_batescolor.Size = new System.Drawing.Size(54, 21);
            this.cmbx_batescolor.TabIndex = 34;
            this.cmbx_batescolor.Click += new System.EventHandler(this.cmbx_batescolor_Click);
            // 
            // sysLblFontColor
            // 
            this.sysLblFontColor.AutoSize = true;
            this.sysLblFontColor.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblFontColor.Location = new System.Drawing.Point(542, 187);
            this.sysLblFontColor.Movable = false;
            this.sysLblFontColor.Name = "sysLblFontColor";
            this.sysLblFontColor.Size = new System.Drawing.Size(62, 13);
            this.sysLblFontColor.TabIndex = 33;
            this.sysLblFontColor.Text = "Font Color";
            // 
            // sysLabel8
            // 
            this.sysLabel8.AutoSize = true;
            this.sysLabel8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel8.Location = new System.Drawing.Point(306, 187);
            this.sysLabel8.Movable = false;
            this.sysLabel8.Name = "sysLabel8";
            this.sysLabel8.Size = new System.Drawing.Size(102, 13);
            this.sysLabel8.TabIndex = 32;
            this.sysLabel8.Text = "Font Size               :";
            // 
            // numUpDwnFontSize
            // 
            this.numUpDwnFontSize.Location = new System.Drawing.Point(408, 183);
            this.numUpDwnFontSize.Maximum = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numUpDwnFontSize.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numUpDwnFontSize.Name = "numUpDwnFontSize";
            this.numUpDwnFontSize.ReadOnly = true;
            this.numUpDwnFontSize.Size = new System.Drawing.Size(56, 22);
            this.numUpDwnFontSize.TabIndex = 31;
            this.numUpDwnFontSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // sysTxtBxBatesPrefix
            // 
            this.sysTxtBxBatesPrefix.CueText = null;
            this.sysTxtBxBatesPrefix.Location = new System.Drawing.Point(112, 59);
            this.sysTxtBxBatesPrefix.Name = "sysTxtBxBatesPrefix";
            this.sysTxtBxBatesPrefix.Size = new System.Drawing.Size(170, 22);
            this.sysTxtBxBatesPrefix.TabIndex = 30;
            // 
            // label_acrossFileNote
            // 
            this.label_acrossFileNote.AutoSize = true;
            this.label_acrossFileNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_acrossFileNote.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label_acrossFileNote.Location = new System.Drawing.Point(144, 32);
            this.label_acrossFileNote.Name = "label_acrossFileNote";
            this.label_acrossFileNote.Size = new System.Drawing.Size(482, 13);
            this.label_acrossFileNote.TabIndex = 29;
            this.label_acrossFileNote.Text = "This option will allow you to set bates numbering across PDF file(s).  (Continuou" +
                "s bates numbering) \r\n";
            this.label_acrossFileNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_acrossPDF
            // 
            this.checkBox_acrossPDF.AutoSize = true;
            this.checkBox_acrossPDF.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox_acrossPDF.ForeColor = System.Drawing.Color.Black;
            this.checkBox_acrossPDF.Location = new System.Drawing.Point(11, 31);
            this.checkBox_acrossPDF.Margin = new System.Windows.Forms.Padding(0);
            this.checkBox_acrossPDF.Name = "checkBox_acrossPDF";
            this.checkBox_acrossPDF.Size = new System.Drawing.Size(133, 17);
            this.checkBox_acrossPDF.TabIndex = 28;
            this.checkBox_acrossPDF.Text = "Bates series for file(s)";
            this.checkBox_acrossPDF.UseVisualStyleBackColor = true;
            this.checkBox_acrossPDF.CheckedChanged += new System.EventHandler(this.checkBox_acrossPDF_CheckedChanged);
            // 
            // sysLabel7
            // 
            this.sysLabel7.AutoSize = true;
            this.sysLabel7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel7.Location = new System.Drawing.Point(11, 187);
            this.sysLabel7.Movable = false;
            this.sysLabel7.Name = "sysLabel7";
            this.sysLabel7.Size = new System.Drawing.Size(91, 13);
            this.sysLabel7.TabIndex = 25;
            this.sysLabel7.Text = "Font                   :";
            // 
            // sysComboBoxBatesFont
            // 
            this.sysComboBoxBatesFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sysComboBoxBatesFont.FormattingEnabled = true;
            this.sysComboBoxBatesFont.Location = new System.Drawing.Point(113, 184);
            this.sysComboBoxBatesFont.Name = "sysComboBoxBatesFont";
            this.sysComboBoxBatesFont.Size = new System.Drawing.Size(170, 21);
            this.sysComboBoxBatesFont.Sorted = true;
            this.sysComboBoxBatesFont.TabIndex = 24;
            // 
            // sysLabel6
            // 
            this.sysLabel6.AutoSize = true;
            this.sysLabel6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel6.Location = new System.Drawing.Point(10, 65);
            this.sysLabel6.Movable = false;
            this.sysLabel6.Name = "sysLabel6";
            this.sysLabel6.Size = new System.Drawing.Size(92, 13);
            this.sysLabel6.TabIndex = 23;
            this.sysLabel6.Text = "Prefix                  :";
            // 
            // numUpDownBatesNoOfDigit
            // 
            this.numUpDownBatesNoOfDigit.Location = new System.Drawing.Point(408, 59);
            this.numUpDownBatesNoOfDigit.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUpDownBatesNoOfDigit.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numUpDownBatesNoOfDigit.Name = "numUpDownBatesNoOfDigit";
            this.numUpDownBatesNoOfDigit.ReadOnly = true;
            this.numUpDownBatesNoOfDigit.Size = new System.Drawing.Size(209, 22);
            this.numUpDownBatesNoOfDigit.TabIndex = 21;
            this.numUpDownBatesNoOfDigit.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numUpDownBatesNoOfDigit.ValueChanged += new System.EventHandler(this.numUpDownBatesNoOfDigit_ValueChanged);
            // 
            // sysLabel5
            // 
            this.sysLabel5.AutoSize = true;
            this.sysLabel5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel5.Location = new System.Drawing.Point(306, 62);
            this.sysLabel5.Movable = false;
            this.sysLabel5.Name = "sysLabel5";
            this.sysLabel5.Size = new System.Drawing.Size(101, 13);
            this.sysLabel5.TabIndex = 20;
            this.sysLabel5.Text = "Number of Digits :";
            // 
            // sysTxtBxBatesSuffix
            // 
            this.sysTxtBxBatesSuffix.CueText = null;
            this.sysTxtBxBatesSuffix.Location = new System.Drawing.Point(112, 100);
            this.sysTxtBxBatesSuffix.Name = "sysTxtBxBatesSuffix";
            this.sysTxtBxBatesSuffix.Size = new System.Drawing.Size(170, 22);
            this.sysTxtBxBatesSuffix.TabIndex = 19;
            // 
            // sysLabel4
            // 
            this.sysLabel4.AutoSize = true;
            this.sysLabel4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel4.Location = new System.Drawing.Point(13, 103);
            this.sysLabel4.Movable = false;
            this.sysLabel4.Name = "sysLabel4";
            this.sysLabel4.Size = new System.Drawing.Size(87, 13);
            this.sysLabel4.TabIndex = 18;
            this.sysLabel4.Text = "Suffix                :";
            // 
            // sysChkDateStamp
            // 
            this.sysChkDateStamp.AutoSize = true;
            this.sysChkDateStamp.Location = new System.Drawing.Point(13, 223);
            this.sysChkDateStamp.Name = "sysChkDateStamp";
            this.sysChkDateStamp.Size = new System.Drawing.Size(15, 14);
            this.sysChkDateStamp.TabIndex = 16;
            this.sysChkDateStamp.UseVisualStyleBackColor = true;
            this.sysChkDateStamp.CheckedChanged += new System.EventHandler(this.sysChkDateStamp_CheckedChanged);
            // 
            // sysPanel1
            // 
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(1, 213);
            this.sysPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel1.Size = new System.Drawing.Size(626, 2);
            this.sysPanel1.TabIndex = 8;
            // 
            // syslblDateFormat
            // 
            this.syslblDateFormat.AutoSize = true;
            this.syslblDateFormat.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.syslblDateFormat.Location = new System.Drawing.Point(409, 247);
            this.syslblDateFormat.Movable = false;
            this.syslblDateFormat.Name = "syslblDateFormat";
            this.syslblDateFormat.Size = new System.Drawing.Size(55, 13);
            this.syslblDateFormat.TabIndex = 15;
            this.syslblDateFormat.Text = "Format   :";
            // 
            // sysChkBatesNumber
            // 
            this.sysChkBatesNumber.AutoSize = true;
            this.sysChkBatesNumber.Location = new System.Drawing.Point(13, 1);
            this.sysChkBatesNumber.Name = "sysChkBatesNumber";
            this.sysChkBatesNumber.Size = new System.Drawing.Size(15, 14);
            this.sysChkBatesNumber.TabIndex = 7;
            this.sysChkBatesNumber.UseVisualStyleBackColor = true;
            this.sysChkBatesNumber.CheckedChanged += new System.EventHandler(this.sysChkBatesNumber_CheckedChanged);
            // 
            // sysCmbDateFormat
            // 
            this.sysCmbDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sysCmbDateFormat.FormattingEnabled = true;
            this.sysCmbDateFormat.Location = new System.Drawing.Point(474, 244);
            this.sysCmbDateFormat.Name = "sysCmbDateFormat";
            this.sysCmbDateFormat.Size = new System.Drawing.Size(132, 21);
            this.sysCmbDateFormat.TabIndex = 14;
            this.sysCmbDateFormat.Validated += new System.EventHandler(this.sysCmbDateFormat_Validated);
            // 
            // sysLabel3
            // 
            this.sysLabel3.AutoSize = true;
            this.sysLabel3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel3.Location = new System.Drawing.Point(306, 145);
            this.sysLabel3.Movable = false;
            this.sysLabel3.Name = "sysLabel3";
            this.sysLabel3.Size = new System.Drawing.Size(103, 13);
            this.sysLabel3.TabIndex = 6;
            this.sysLabel3.Text = "Position                 :";
            // 
            // syslblDatePosition
            // 
            this.syslblDatePosition.AutoSize = true;
            this.syslblDatePosition.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.syslblDatePosition.Location = new System.Drawing.Point(12, 247);
            this.syslblDatePosition.Movable = false;
            this.syslblDatePosition.Name = "syslblDatePosition";
            this.syslblDatePosition.Size = new System.Drawing.Size(79, 13);
            this.syslblDatePosition.TabIndex = 13;
            this.syslblDatePosition.Text = "Position         :";
            // 
            // sysCmbDatePosition
            // 
            this.sysCmbDatePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sysCmbDatePosition.FormattingEnabled = true;
            this.sysCmbDatePosition.Location = new System.Drawing.Point(109, 244);
            this.sysCmbDatePosition.Name = "sysCmbDatePosition";
            this.sysCmbDatePosition.Size = new System.Drawing.Size(248, 21);
            this.sysCmbDatePosition.Sorted = true;
            this.sysCmbDatePosition.TabIndex = 12;
            this.sysCmbDatePosition.Validated += new System.EventHandler(this.sysCmbDatePosition_Validated);
            // 
            // sysCmbNumericPosition
            // 
            this.sysCmbNumericPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sysCmbNumericPosition.FormattingEnabled = true;
            this.sysCmbNumericPosition.Location = new System.Drawing.Point(408, 142);
            this.sysCmbNumericPosition.Name = "sysCmbNumericPosition";
            this.sysCmbNumericPosition.Size = new System.Drawing.Size(209, 21);
            this.sysCmbNumericPosition.Sorted = true;
            this.sysCmbNumericPosition.TabIndex = 5;
            this.sysCmbNumericPosition.Validated += new System.EventHandler(this.sysCmbNumericPosition_Validated);
            // 
            // NumUpDownBatesIncrementBy
            // 
            this.NumUpDownBatesIncrementBy.Location = new System.Drawing.Point(408, 100);
            this.NumUpDownBatesIncrementBy.Name = "NumUpDownBatesIncrementBy";
            this.NumUpDownBatesIncrementBy.ReadOnly = true;
            this.NumUpDownBatesIncrementBy.Size = new System.Drawing.Size(209, 22);
            this.NumUpDownBatesIncrementBy.TabIndex = 4;
            this.NumUpDownBatesIncrementBy.Validated += new System.EventHandler(this.IncrementBy_Validated);
            // 
            // sysLabel2
            // 
            this.sysLabel2.AutoSize = true;
            this.sysLabel2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel2.Location = new System.Drawing.Point(306, 103);
            this.sysLabel2.Movable = false;
            this.sysLabel2.Name = "sysLabel2";
            this.sysLabel2.Size = new System.Drawing.Size(102, 13);
            this.sysLabel2.TabIndex = 3;
            this.sysLabel2.Text = "Increment By         :";
            // 
            // sysTxtStartNum
            // 
            this.sysTxtStartNum.CueText = null;
            this.sysTxtStartNum.Location = new System.Drawing.Point(112, 142);
            this.sysTxtStartNum.Name = "sysTxtStartNum";
            this.sysTxtStartNum.Size = new System.Drawing.Size(170, 22);
            this.sysTxtStartNum.TabIndex = 2;
            this.sysTxtStartNum.TextChanged += new System.EventHandler(this.sysTxtStartNum_TextChanged);
            this.sysTxtStartNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sysTxtNumber_KeyPress);
            this.sysTxtStartNum.Validated += new System.EventHandler(this.sysTxtNumber_Validated);
            // 
            // sysLabel1
            // 
            this.sysLabel1.AutoSize = true;
            this.sysLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel1.Location = new System.Drawing.Point(13, 145);
            this.sysLabel1.Movable = false;
            this.sysLabel1.Name = "sysLabel1";
            this.sysLabel1.Size = new System.Drawing.Size(87, 13);
            this.sysLabel1.TabIndex = 1;
            this.sysLabel1.Text = "Start Number   :";
            // 
            // BatesNumberControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sysGrpNumericBates);
            this.Name = "BatesNumberControl";
            this.Size = new System.Drawing.Size(626, 267);
            this.sysGrpNumericBates.ResumeLayout(false);
            this.sysGrpNumericBates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownBatesNoOfDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDownBatesIncrementBy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGrpNumericBates;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel3;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel2;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel1;
        internal GalneVan.Tools.SysComboBox.SysComboBox sysCmbNumericPosition;
        internal System.Windows.Forms.NumericUpDown NumUpDownBatesIncrementBy;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtStartNum;
        internal GalneVan.Tools.SysCheckBox.SysCheckBox sysChkBatesNumber;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel1;
        internal GalneVan.Tools.SysCheckBox.SysCheckBox sysChkDateStamp;
        private GalneVan.Tools.SysLabel.SysLabel syslblDateFormat;
        internal GalneVan.Tools.SysComboBox.SysComboBox sysCmbDateFormat;
        private GalneVan.Tools.SysLabel.SysLabel syslblDatePosition;
        internal GalneVan.Tools.SysComboBox.SysComboBox sysCmbDatePosition;
        internal System.Windows.Forms.NumericUpDown numUpDownBatesNoOfDigit;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel5;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel7;
        internal GalneVan.Tools.SysComboBox.SysComboBox sysComboBoxBatesFont;
        private System.Windows.Forms.ComboBox comboBox_color;
        private System.Windows.Forms.Label label_acrossFileNote;
        internal System.Windows.Forms.CheckBox checkBox_acrossPDF;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtBxBatesPrefix;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel6;
        internal GalneVan.Tools.SysTextBox.SysTextBox sysTxtBxBatesSuffix;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel4;
        internal System.Windows.Forms.NumericUpDown numUpDwnFontSize;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel8;
        internal GalneVan.Tools.SysLabel.SysLabel sysLblFontColor;
        internal System.Windows.Forms.ComboBox cmbx_batescolor;

    }
}
