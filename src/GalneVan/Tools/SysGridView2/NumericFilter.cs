/*
 * A borderless dialog that collects a numeric filter: an operator from the combo box plus one
 * number, or two numbers when the operator is BETWEEN. OK checks the visible text boxes against a
 * signed-decimal pattern. If they pass, it copies them into the public m_FirstNumberValue,
 * m_SecondNumberValue and m_Operator fields and closes, so callers read those fields together with
 * Selected after the form closes. The check box sets m_FilterEnabled; with the filter off, OK
 * closes with Selected true and no values copied. Exceptions in the handlers are logged, not
 * raised.
 */
using System;
using System.Windows.Forms;
using GalneVan.Tools.SysGridView2;
using System.Text.RegularExpressions;


namespace GalneVan.Tools.SysGridView2
{
    public partial class NumericFilter : Form
    {
        /// <summary>
        /// Set only by the Cancel button, so closing the form some other way leaves both Canceled
        /// and Selected false.
        /// </summary>
        internal bool m_bCanceled = false;
        public bool Canceled
        {
            get
            {
                return m_bCanceled;
            }
        }
        public bool Selected
        {
            get
            {
                return m_bOkClicked;
            }
        }

        internal static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("NumericFilter");

        /// <summary>
        /// Written only when OK passes validation; m_SecondNumberValue is left unchanged for
        /// operators other than BETWEEN.
        /// </summary>
        public string m_FirstNumberValue = string.Empty;
        public string m_SecondNumberValue = string.Empty;
        public string m_Operator = string.Empty;

        private bool m_bOkClicked = false;

        public bool m_FilterEnabled = true;

        public NumericFilter()
        {
            InitializeComponent();

            // Selecting the first operator raises SelectedValueChanged, which sets which text
            // boxes are visible before the form is shown.
            comboBox1_Operator.SelectedIndex = 0;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_bCanceled = true;

                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("NumericFilter", "button_Cancel_Click", ex);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Matches an optional minus sign, digits, and an optional fraction with at least one
            // digit: "-12.5" and ".5" match, while "12." and "1e3" do not. The empty string also
            // matches, which is why the checks below test for "" separately.
            Regex myRegex = new Regex(@"^-?\d*(\.\d+)?$");
            try
            {
                if (m_FilterEnabled)
                {
                    // BETWEEN reads the two range boxes; every other operator reads only the
                    // single value box.
                    if (comboBox1_Operator.SelectedItem.ToString() == "BETWEEN")
                    {
                        if (textBox_RangeFirstNumber.Text != "" && textBox_RangeSecondNumber.Text != "" && myRegex.IsMatch(textBox_RangeFirstNumber.Text) && myRegex.IsMatch(textBox_RangeSecondNumber.Text))
                        {
                            m_FirstNumberValue = textBox_RangeFirstNumber.Text;
                            m_SecondNumberValue = textBox_RangeSecondNumber.Text;
                            m_Operator = comboBox1_Operator.SelectedItem.ToString();
                            m_Operator = comboBox1_Operator.SelectedItem.ToString();

                            m_bOkClicked = true;

                            this.Close();
                        }
                        else
                        {
                            SysUtil.ShowAlert("Prinovex MailXaminer", "Please input valid data.");
                        }
                    }
                    else
                    {
                        if (textBox1_NumberValue.Text != "" && myRegex.IsMatch(textBox1_NumberValue.Text))
                        {
                            m_FirstNumberValue = textBox1_NumberValue.Text;
                            m_Operator = comboBox1_Operator.SelectedItem.ToString();

                            m_bOkClicked = true;

                            this.Close();
                        }
                        else
                        {
                            SysUtil.ShowAlert("Prinovex MailXaminer", "Please input valid data.");
                        }
                    }
                }
                else
                {
                    // With the filter off, OK skips validation and reports Selected without
                    // setting any values.
                    m_bOkClicked = true;

                    this.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("NumericFilter", "button_OK_Click", ex);
            }
        }

        private void checkBox_EnableFilter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Unchecked enables the inputs; checked blanks every input and the operator text,
                // then disables the group.
                if (!checkBox_EnableFilter.Checked)
                {
                    m_FilterEnabled = true;
                    groupBox_NumericFilter.Enabled = true;
                    // If no operator is selected, for example after the other branch blanked the
                    // combo text, the first one is chosen again.
                    if (comboBox1_Operator.SelectedIndex < 0)
                        comboBox1_Operator.SelectedIndex = 0;
                }
                else
                {
                    textBox_RangeFirstNumber.Text = "";
                    textBox_RangeSecondNumber.Text = "";
                    textBox1_NumberValue.Text = "";
                    comboBox1_Operator.Text = "";

                    groupBox_NumericFilter.Enabled = false;
                    m_FilterEnabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("NumericFilter", "checkBox_EnableFilter_CheckedChanged", ex);
            }
        }

        private void comboBox1_Operator_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // When nothing is selected, SelectedItem is null; the exception is caught and
                // logged, and visibility stays as it was.
                if (comboBox1_Operator.SelectedItem.ToString().ToUpper() == "BETWEEN")
                {
                    textBox_RangeFirstNumber.Visible = true;
                    textBox_RangeSecondNumber.Visible = true;
                    textBox1_NumberValue.Visible = false;
                }
                else
                {
                    textBox_RangeFirstNumber.Visible = false;
                    textBox_RangeSecondNumber.Visible = false;
                    textBox1_NumberValue.Visible = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("NumericFilter", "comboBox1_Operator_SelectedValueChanged", ex);
            }
        }
    }
}
