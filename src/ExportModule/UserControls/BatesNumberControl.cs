/*
 * A Windows Forms control for the export screen that edits the Bates numbering and date stamp
 * settings held in XML nodes. The XML-driven constructor reads the Bates node's attributes and its
 * child nodes by position. It then reads the sibling node named "DateStamp" from the parent node,
 * and fills the combo boxes from the "DateStamp", "DateFormat" and "BatesFontTypelist" lists in
 * the shared settings document. The two checkbox handlers cascade enabled state, so the date
 * controls work only when both boxes allow it. The two position combos' Validated handlers prune
 * each other's lists so the number and the date cannot share a position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace ExportModule.UserControls
{
    //*********************************************************************************************
    // Module Name :   ExportModule.UserControls.BatesNumberControl
    // Purpose     :   This class contains the user control to select the bates number option in 
    //              export screen.
    //*********************************************************************************************
    public partial class BatesNumberControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Static, so all instances share one logger; each XML-driven constructor replaces it, and
        /// the parameterless constructor leaves it as it was.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// Holds the Bates node; the constructor's later reassignment to the DateStamp node changes
        /// only its parameter of the same name, not this field.
        /// </summary>
        private XmlNode f_xmlCtrl;
        private Color objColor;
        /// <summary>
        /// Parts of a comma-separated BackColor; for example "240,248,255" gives red 240, green
        /// 248, blue 255.
        /// </summary>
        private string[] f_colorCode = null;
        /// <summary>
        /// Master list of every position display name, used to rebuild either position combo after
        /// the other one changes.
        /// </summary>
        private List<string> m_strPossition = new List<string>();
        #endregion

        #region Methods
        //*********************************************************************************************
        // Purpose     :   This method sets default controls.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatesNumberControl()
        {
            InitializeComponent();
        }

        //*********************************************************************************************
        // Purpose     :   This method sets default controls.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatesNumberControl(XmlNode f_xmlCtrl, XmlNode f_ParentXmlCtrl)
        {
            m_objLogFile = new Logger.ExceptionLogger
            ("BatesNumberControl");
            this.f_xmlCtrl = f_xmlCtrl;
            // Controls must exist before the XML values are written into them, so this runs before
            // the try block.
            InitializeComponent();
            // Any missing attribute, bad index or parse failure jumps to the catch and is logged,
            // leaving every later control at its designer default.
            try
            {
                var colorcode = f_xmlCtrl.Attributes["BackColor"].Value;
                // BackColor is either "r,g,b" or a color name; a name is resolved by
                // Color.FromName.
                if (colorcode.Contains(","))
                {
                    f_colorCode = colorcode.Split(new char[] { ',' });
                    objColor = System.Drawing.Color.FromArgb(int.Parse(f_colorCode[0]),
                    int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                }
                else
                {
                    objColor = System.Drawing.Color.FromName(f_xmlCtrl.Attributes["BackColor"].Value);
                }
                sysGrpNumericBates.BackColor = objColor;
                sysChkBatesNumber.Text = f_xmlCtrl.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value;
                sysChkBatesNumber.Checked = bool.Parse(f_xmlCtrl.Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                // Checked = false on a box that is already unchecked raises no CheckedChanged, so
                // the handler is called directly to apply the enabled state either way.
                sysChkBatesNumber_CheckedChanged(sysChkBatesNumber, new EventArgs());
                sysChkBatesNumber.Font = new Font(f_xmlCtrl.Attributes["font"].Value, 8.25f, FontStyle.Bold);
                // Child nodes are read by index: 0 start number, 1 number position, 2 increment, 3
                // digit count, 4 prefix, 5 suffix, 6 across-files flag, 7 font size, 8 font, 9
                // color, so their order in the XML matters.
                sysTxtStartNum.Text = f_xmlCtrl.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                // Takes the first "DateStamp" element anywhere in the shared settings document;
                // its children supply the position names for both combos.
                var Position = Settings.XMLDoc.m_xmlDoc.GetElementsByTagName("DateStamp");
                var DatePossition = Position[0];
                foreach (XmlNode Possit in DatePossition)
                {
                    m_strPossition.Add(Possit.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value);
                    sysCmbNumericPosition.Items.Add(Possit.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value);
                    sysCmbDatePosition.Items.Add(Possit.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value);
                }
                // On a DropDownList combo, text that matches no item leaves SelectedIndex at -1,
                // which the Validated call at the end then replaces with the first item.
                sysCmbNumericPosition.Text = f_xmlCtrl.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                // NumericUpDown throws when a value falls outside its range (0 to 100 here, 2 to
                // 10 for digits, 8 to 14 for font size), and that aborts the rest of the setup.
                NumUpDownBatesIncrementBy.Value = decimal.Parse(f_xmlCtrl.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                // Setting this raises ValueChanged, which sets the start number's MaxLength; text
                // already written above is not shortened.
                numUpDownBatesNoOfDigit.Value = decimal.Parse(f_xmlCtrl.ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                sysTxtBxBatesPrefix.Text = f_xmlCtrl.ChildNodes[4].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                sysTxtBxBatesSuffix.Text = f_xmlCtrl.ChildNodes[5].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                checkBox_acrossPDF.Checked = bool.Parse(f_xmlCtrl.ChildNodes[6].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                numUpDwnFontSize.Value = decimal.Parse(f_xmlCtrl.ChildNodes[7].Attributes[Settings.XMLDoc.m_strAttribValue].Value);

                var Position_batestype = Settings.XMLDoc.m_xmlDoc.GetElementsByTagName
                    ("BatesFontTypelist");
                var DatePossition_batestype = Position_batestype[0];
                // The font combo is sorted, so the names appear alphabetically whatever their
                // order in the XML.
                sysComboBoxBatesFont.Items.Clear();
                foreach (XmlNode Possit in DatePossition_batestype)
                {
                    sysComboBoxBatesFont.Items.Add(Possit.Attributes[Settings.XMLDoc.m_strAttribName].Value);
                }
                // A font name not in the list leaves the selection unchanged.
                sysComboBoxBatesFont.SelectedItem = f_xmlCtrl.ChildNodes[8].Attributes[Settings.XMLDoc.m_strAttribValue].Value;

                // A failure in the color node is caught here, so it falls back to black instead of
                // aborting the whole constructor.
                try
                {
                    // Known colors are looked up by name from DisplayValue; otherwise Value holds
                    // a packed ARGB integer, for example "-16777216" gives opaque black.
                    if (Boolean.Parse(f_xmlCtrl.ChildNodes[9].Attributes["IsKnownColor"].Value) == true)
                    {
                        cmbx_batescolor.BackColor = System.Drawing.Color.FromName(f_xmlCtrl.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribDisplayValue].Value);

                    }
                    else
                        cmbx_batescolor.BackColor = Color.FromArgb(int.Parse(f_xmlCtrl.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribValue].Value));

                }
                catch
                {
                    try
                    {
                        Color col = Color.FromName("Black");
                        cmbx_batescolor.BackColor = col;
                    }
                    catch { }
                }
                // For a color that is not a named color, Name is its hexadecimal ARGB text rather
                // than a word.
                sysLblFontColor.Text = cmbx_batescolor.BackColor.Name;
                cmbx_batescolor.BackColor = cmbx_batescolor.BackColor;

                // Finds the parent's child whose Name attribute is "DateStamp"; if none matches,
                // the date settings below are read from the Bates node itself.
                foreach (XmlNode xmlNode in f_ParentXmlCtrl.ChildNodes)
                {
                    if (xmlNode.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DateStamp")
                    {
                        f_xmlCtrl = xmlNode;
                        break;
                    }
                }
                sysChkDateStamp.Text = f_xmlCtrl.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value;
                sysChkDateStamp.Checked = bool.Parse(f_xmlCtrl.Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                // Re-running the Bates handler also re-runs the date handler, so the date combos
                // reflect the date box just loaded and the Bates box.
                sysChkBatesNumber_CheckedChanged(sysChkDateStamp, new EventArgs());

                // Date formats come from the first "DateFormat" element in the shared document.
                Position = Settings.XMLDoc.m_xmlDoc.GetElementsByTagName("DateFormat");
                DatePossition = Position[0];
                foreach (XmlNode possit in DatePossition)
                {
                    sysCmbDateFormat.Items.Add(possit.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value);
                }

                sysCmbDatePosition.Text = f_xmlCtrl.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                sysCmbDateFormat.Text = f_xmlCtrl.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value;
                // Date position is pruned from the number list first, then number position from
                // the date list; a combo with no selection gets its first item instead and prunes
                // nothing.
                sysCmbDatePosition_Validated(sysCmbDatePosition, new EventArgs());
                sysCmbNumericPosition_Validated(sysCmbNumericPosition, new EventArgs());
            }
            catch (Exception ex)
            {
                m_objLogFile.LogDebug("BatesNumberControl", "LiveExchange", ex);
            }
        }

        //*********************************************************************************************
        // Purpose     :   This method sets when select Bates Number option.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysChkBatesNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Each control on the Bates panel follows this checkbox.
            if (sysChkBatesNumber.Checked == true)
            {
                sysCmbNumericPosition.Enabled = true;
                NumUpDownBatesIncrementBy.Enabled = true;
                sysTxtStartNum.Enabled = true;
                sysChkDateStamp.Enabled = true;
                // Called after the date checkbox is enabled, because the date handler also tests
                // Enabled; swapping these lines would leave the date combos disabled.
                sysChkDateStamp_CheckedChanged(sysChkDateStamp, new EventArgs());
                checkBox_acrossPDF.Enabled = true;
                sysTxtBxBatesPrefix.Enabled = true;
                numUpDownBatesNoOfDigit.Enabled = true;
                sysTxtBxBatesSuffix.Enabled = true;
                sysComboBoxBatesFont.Enabled = true;
                numUpDwnFontSize.Enabled = true;
                cmbx_batescolor.Enabled = true;
            }
            else
            {
                // Unchecking also clears the global PDF Bates flag; checking does not set it back.
                Settings.DefalutPDFSettings.f_usePDFBatesNumbering = false;
                sysCmbNumericPosition.Enabled = false;
                NumUpDownBatesIncrementBy.Enabled = false;
                sysTxtStartNum.Enabled = false;
                sysChkDateStamp.Enabled = false;
                sysChkDateStamp_CheckedChanged(sysChkDateStamp, new EventArgs());
                checkBox_acrossPDF.Enabled = false;
                sysTxtBxBatesPrefix.Enabled = false;
                numUpDownBatesNoOfDigit.Enabled = false;
                sysTxtBxBatesSuffix.Enabled = false;
                sysComboBoxBatesFont.Enabled = false;
                numUpDwnFontSize.Enabled = false;
                cmbx_batescolor.Enabled = false;
            }
        }

        //*********************************************************************************************
        // Purpose     :   This method sets when select Date Stamp option.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysChkDateStamp_CheckedChanged(object sender, EventArgs e)
        {
            // Requires Enabled as well as Checked, so unchecking the Bates box disables the date
            // combos even while the date box stays checked.
            if (sysChkDateStamp.Checked == true && sysChkDateStamp.Enabled == true)
            {
                sysCmbDateFormat.Enabled = true;
                sysCmbDatePosition.Enabled = true;
            }
            else
            {
                sysCmbDateFormat.Enabled = false;
                sysCmbDatePosition.Enabled = false;
            }
        }

        //*********************************************************************************************
        // Purpose     :   This method set validation for textbox control.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysTxtNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as backspace reach the text box.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            // Once the text has more than nine characters, only backspace (key code 8) or typing
            // over a selection is allowed.
            if (sysTxtStartNum.Text.Length > 9 && e.KeyChar != 8)
            {
                if (sysTxtStartNum.SelectionLength > 0)
                    return;
                else
                {
                    if (sysTxtStartNum.Text.Length != sysTxtStartNum.SelectionLength)
                        e.Handled = true;
                }
            }
        }

        //*********************************************************************************************
        // Purpose     :   This method resets the start number to "1" when it is empty or too large.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysTxtNumber_Validated(object sender, EventArgs e)
        {
            try
            {
                // Empty start number becomes "1".
                if (string.IsNullOrEmpty(sysTxtStartNum.Text))
                {
                    sysTxtStartNum.Text = "1";
                }
                else if (!(Convert.ToInt64(sysTxtStartNum.Text) < Int32.MaxValue ? true : false))
                {
                    sysTxtStartNum.Text = "1";
                }
            }
            catch (Exception ex)
            {
                // Text that Convert.ToInt64 cannot parse, such as pasted letters, lands here and
                // stays in the box.
                m_objLogFile.LogDebug("BatesNumberControl", "sysTxtNumber_Validated", ex);
            }
        }

        #region sysCmbDatePosition_Validated

        //*********************************************************************************************
        // Purpose     :   This method check the input.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysCmbDatePosition_Validated(object sender, EventArgs e)
        {
            // No selection selects the first item and skips pruning the other list.
            if (sysCmbDatePosition.SelectedIndex == -1)
            {
                sysCmbDatePosition.SelectedIndex = 0;
            }
            else
            {
                try
                {
                    // Every position except the selected one is put back into the number list, and
                    // the selected one is removed; with positions A, B, C and B chosen here, the
                    // number list becomes A, C. The comparison is by reference, not by string
                    // content.
                    foreach (var item in m_strPossition)
                    {
                        if ((object)item != sysCmbDatePosition.SelectedItem)
                        {
                            if (!sysCmbNumericPosition.Items.Contains(item))
                                if (!sysCmbNumericPosition.Items.Contains(item))
                                    sysCmbNumericPosition.Items.Add(item);
                        }
                        else if ((object)item == sysCmbDatePosition.SelectedItem)
                        {
                            sysCmbNumericPosition.Items.Remove(item);
                        }
                    }

                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        #region sysCmbNumericPosition_Validated

        //*********************************************************************************************
        // Purpose     :   This method check the input.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysCmbNumericPosition_Validated(object sender, EventArgs e)
        {
            // Mirror of the date position handler, with the two combos swapped.
            if (sysCmbNumericPosition.SelectedIndex == -1)
            {
                sysCmbNumericPosition.SelectedIndex = 0;
            }
            else
            {
                try
                {
                    foreach (var item in m_strPossition)
                    {
                        if ((object)item != sysCmbNumericPosition.SelectedItem)
                        {
                            if (!sysCmbDatePosition.Items.Contains(item))
                                if (!sysCmbDatePosition.Items.Contains(item))
                                    sysCmbDatePosition.Items.Add(item);
                        }
                        else if ((object)item == sysCmbNumericPosition.SelectedItem)
                        {
                            sysCmbDatePosition.Items.Remove(item);
                        }
                    }

                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        //*********************************************************************************************
        // Purpose     :   This method selects first item if no item is selected.
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysCmbDateFormat_Validated(object sender, EventArgs e)
        {
            // A blank format falls back to the first format in the list.
            if (sysCmbDateFormat.SelectedIndex == -1)
            {
                sysCmbDateFormat.SelectedIndex = 0;
            }
        }

        //*********************************************************************************************
        // Purpose     :   This method sets the incremental value to "1" when it is empty. 
        //*********************************************************************************************
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncrementBy_Validated(object sender, EventArgs e)
        {
            // Reads the control's text rather than Value, so only a cleared edit box is reset to
            // "1".
            if (string.IsNullOrEmpty(NumUpDownBatesIncrementBy.Text))
            {
                NumUpDownBatesIncrementBy.Text = "1";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkBox_acrossPDF_CheckedChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysTxtStartNum_TextChanged(object sender, EventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void numUpDownBatesNoOfDigit_ValueChanged(object sender, EventArgs e)
        {
            // The digit count caps typed length: with 5 digits, at most five characters can be
            // typed into the start number.
            sysTxtStartNum.MaxLength = Decimal.ToInt32(numUpDownBatesNoOfDigit.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbx_batescolor_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbx_batescolor_Click(object sender, EventArgs e)
        {
            ColorDialog clrdlog = null;
            try
            {
                clrdlog = new ColorDialog();

                // Only OK updates the label and the swatch; Cancel keeps the previous color.
                if (clrdlog.ShowDialog() == DialogResult.OK)
                {
                    sysLblFontColor.Text = clrdlog.Color.Name;
                    cmbx_batescolor.BackColor = clrdlog.Color;
                }
            }
            catch (Exception ex)
            {
                // Logs through the ExportSettings logger, not this class's static one.
                ExportSettings.m_objLogFile.LogError("BatesNumberControl", " ==> comboBox_color_Click ", ex);
            }
        }

        #endregion
    }
}
