namespace GalneVan.Tools.SysGridView2
{
    partial class NumericFilter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericFilter));
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_BottomButtons = new System.Windows.Forms.Panel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.label_Header = new GalneVan.Tools.SysLabel.SysLabel();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.checkBox_EnableFilter = new System.Windows.Forms.CheckBox();
            this.groupBox_NumericFilter = new System.Windows.Forms.GroupBox();
            this.textBox_RangeSecondNumber = new System.Windows.Forms.TextBox();
            this.comboBox1_Operator = new System.Windows.Forms.ComboBox();
            this.textBox_RangeFirstNumber = new System.Windows.Forms.TextBox();
            this.textBox1_NumberValue = new System.Windows.Forms.TextBox();
            this.label_Value = new System.Windows.Forms.Label();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_BottomButtons.SuspendLayout();
            this.panel_Title.SuspendLayout();
            this.panel_Main.SuspendLayout();
            this.groupBox_NumericFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            resources.ApplyResources(this.tableLayoutPanel_Main, "tableLayoutPanel_Main");
            this.tableLayoutPanel_Main.Controls.Add(this.panel_BottomButtons, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Title, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Main, 0, 1);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            // 
            // panel_BottomButtons
            // 
            resources.ApplyResources(this.panel_BottomButtons, "panel_BottomButtons");
            this.panel_BottomButtons.Controls.Add(this.button_OK);
            this.panel_BottomButtons.Controls.Add(this.button_Cancel);
            this.panel_BottomButtons.Name = "panel_BottomButtons";
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.button_OK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // panel_Title
            // 
            resources.ApplyResources(this.panel_Title, "panel_Title");
            this.panel_Title.Controls.Add(this.label_Header);
            this.panel_Title.DoubleBuffer = false;
            this.panel_Title.IsCurledEdge = false;
            this.panel_Title.Movable = true;
            this.panel_Title.Name = "panel_Title";
            this.panel_Title.PanelBorderColor = default(GalneVan.Tools.SysPanel.SysPanel.MyEnum);
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.BackColor = System.Drawing.Color.Transparent;
            this.label_Header.ForeColor = System.Drawing.Color.White;
            this.label_Header.Movable = true;
            this.label_Header.Name = "label_Header";
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.checkBox_EnableFilter);
            this.panel_Main.Controls.Add(this.groupBox_NumericFilter);
            resources.ApplyResources(this.panel_Main, "panel_Main");
            this.panel_Main.Name = "panel_Main";
            // 
            // checkBox_EnableFilter
            // 
            resources.ApplyResources(this.checkBox_EnableFilter, "checkBox_EnableFilter");
            this.checkBox_EnableFilter.Name = "checkBox_EnableFilter";
            this.checkBox_EnableFilter.UseVisualStyleBackColor = true;
            this.checkBox_EnableFilter.CheckedChanged += new System.EventHandler(this.checkBox_EnableFilter_CheckedChanged);
            // 
            // groupBox_NumericFilter
            // 
            resources.ApplyResources(this.groupBox_NumericFilter, "groupBox_NumericFilter");
            this.groupBox_NumericFilter.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_NumericFilter.Controls.Add(this.textBox_RangeSecondNumber);
            this.groupBox_NumericFilter.Controls.Add(this.comboBox1_Operator);
            this.groupBox_NumericFilter.Controls.Add(this.textBox_RangeFirstNumber);
            this.groupBox_NumericFilter.Controls.Add(this.textBox1_NumberValue);
            this.groupBox_NumericFilter.Controls.Add(this.label_Value);
            this.groupBox_NumericFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox_NumericFilter.Name = "groupBox_NumericFilter";
            this.groupBox_NumericFilter.TabStop = false;
            // 
            // textBox_RangeSecondNumber
            // 
            resources.ApplyResources(this.textBox_RangeSecondNumber, "textBox_RangeSecondNumber");
            this.textBox_RangeSecondNumber.Name = "textBox_RangeSecondNumber";
            // 
            // comboBox1_Operator
            // 
            this.comboBox1_Operator.FormattingEnabled = true;
            this.comboBox1_Operator.Items.AddRange(new object[] {
            resources.GetString("comboBox1_Operator.Items"),
            resources.GetString("comboBox1_Operator.Items1"),
            resources.GetString("comboBox1_Operator.Items2"),
            resources.GetString("comboBox1_Operator.Items3"),
            resources.GetString("comboBox1_Operator.Items4"),
            resources.GetString("comboBox1_Operator.Items5")});
            resources.ApplyResources(this.comboBox1_Operator, "comboBox1_Operator");
            this.comboBox1_Operator.Name = "comboBox1_Operator";
            this.comboBox1_Operator.SelectedValueChanged += new System.EventHandler(this.comboBox1_Operator_SelectedValueChanged);
            // 
            // textBox_RangeFirstNumber
            // 
            resources.ApplyResources(this.textBox_RangeFirstNumber, "textBox_RangeFirstNumber");
            this.textBox_RangeFirstNumber.Name = "textBox_RangeFirstNumber";
            // 
            // textBox1_NumberValue
            // 
            resources.ApplyResources(this.textBox1_NumberValue, "textBox1_NumberValue");
            this.textBox1_NumberValue.Name = "textBox1_NumberValue";
            // 
            // label_Value
            // 
            resources.ApplyResources(this.label_Value, "label_Value");
            this.label_Value.Name = "label_Value";
            // 
            // NumericFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumericFilter";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_BottomButtons.ResumeLayout(false);
            this.panel_Title.ResumeLayout(false);
            this.panel_Title.PerformLayout();
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            this.groupBox_NumericFilter.ResumeLayout(false);
            this.groupBox_NumericFilter.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_BottomButtons;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private GalneVan.Tools.SysPanel.SysPanel panel_Title;
        private GalneVan.Tools.SysLabel.SysLabel label_Header;
        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.GroupBox groupBox_NumericFilter;
        private System.Windows.Forms.Label label_Value;
        private System.Windows.Forms.CheckBox checkBox_EnableFilter;
        private System.Windows.Forms.TextBox textBox1_NumberValue;
        private System.Windows.Forms.TextBox textBox_RangeFirstNumber;
        private System.Windows.Forms.ComboBox comboBox1_Operator;
        private System.Windows.Forms.TextBox textBox_RangeSecondNumber;
    }
}
