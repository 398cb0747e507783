/*
 * Lets the user pick one of three attachment modes (pin in the PDF, append as PDF pages, or save
 * to disk) and mirrors the choice into three flags on Settings.GeneralSettings.
 * AttachmentNamingConvention styles the naming-convention panel from an XML node's attributes and
 * fills its drop-down, either from the node's children or from the shared settings document. The
 * radio-button handlers show that panel and the folder checkbox only while saving to disk. Both
 * panels start hidden and disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ExportModule.UserControls
{
    /// <summary>
    /// UserControl is use to choose how attachments are handled during export.
    /// </summary>
    public partial class AttachmentPreference : UserControl
    {
        #region UserControl Data Members
        
        /// <summary>
        /// Scratch values used only while parsing colours in AttachmentNamingConvention.
        /// </summary>
        Color objColor;
        string[] f_colorCode;
        
        #endregion

        #region UserControl Constructor 

        /// <summary>
        /// Default Constructor of UserControl. Initialize attachment options GUI.
        /// </summary>
        public AttachmentPreference()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Overloaded Constructor of UserControl. Initialize attachment options GUI.
        /// </summary>
        /// <param name="xmlNode">Takes XmlNode as an input parameter.</param>
        public AttachmentPreference(XmlNode xmlNode)
        {
            InitializeComponent();
        }

        #endregion

        #region UserControl Events

        /// <summary>
        /// Applies the style of the given node to the naming convention panel and fills the naming convention list.
        /// </summary>
        /// <param name="xmlNode">Takes XmlNode as an input parameter.</param>
        public void AttachmentNamingConvention(XmlNode xmlNode)
        {
            try
            {
                #region apply style

                // A comma means an "R,G,B" list; anything else is read as a known colour name.
                if (xmlNode.Attributes[Settings.XMLDoc.m_strAttribBackColor].Value.ToString().Contains(","))
                {
                    f_colorCode = xmlNode.Attributes[Settings.XMLDoc.m_strAttribBackColor].Value.ToString().Split(new Char[] { ',' });
                    // Only the first three parts are used, with alpha left at 255. For example,
                    // "0, 128, 255" gives R=0, G=128, B=255, because int.Parse accepts the
                    // surrounding spaces.
                    objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                }
                else
                {
                    objColor = Color.FromName(xmlNode.Attributes[Settings.XMLDoc.m_strAttribBackColor].Value.ToString());
                }

                tblPanelAttachNamingConv.BackColor = objColor;

                // The font family comes from the node, but the size and bold style are fixed.
                tblPanelAttachNamingConv.Font = new Font(xmlNode.Attributes[Settings.XMLDoc.m_strAttribFont]
                    .Value.ToString(), 8.25f, FontStyle.Bold);

                objColor = Color.FromName(xmlNode.Attributes[Settings.XMLDoc.m_strAttribForeColor].Value.ToString());
                tblPanelAttachNamingConv.ForeColor = objColor;

                tblPanelAttachNamingConv.Text = xmlNode.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value.ToString();
                #endregion

                #region bind resource strings

                // Child nodes carry both the choices and which one is marked; without children,
                // every AttachmentNamingConvention element in the settings document supplies names
                // only.
                if (xmlNode.HasChildNodes)
                {
                    this.cmbAttachNamingConvention.Items.Clear();

                    int j = 0;
                    foreach (XmlNode subnode in xmlNode.ChildNodes)
                    {
                        cmbAttachNamingConvention.Items.Add(subnode.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString());
                        // The value must read "true" or "false" in any case, otherwise the
                        // exception ends the whole method. If several children are true, the last
                        // one stays selected.
                        if (Convert.ToBoolean(subnode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()))
                            cmbAttachNamingConvention.SelectedIndex = j;
                        j++;
                    }
                }
                else
                {
                    XmlNodeList objlist = null;

                    this.cmbAttachNamingConvention.Items.Clear();

                    objlist = Settings.XMLDoc.m_xmlDoc.GetElementsByTagName("AttachmentNamingConvention");
                    foreach (XmlNode xmlnodes in objlist)
                    {
                        foreach (XmlNode xmlchildnodes in xmlnodes)
                        {
                            cmbAttachNamingConvention.Items.Add(
                                xmlchildnodes.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString());
                        }
                    }
                }
                #endregion

                #region set property

                // Runs after the list is filled, so the node's own value replaces any selection
                // made from the children.
                cmbAttachNamingConvention.SelectedItem = xmlNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();

                #endregion
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// All three radio buttons share one container, so checking one unchecks the others and
        /// both handlers fire.
        /// </summary>
        private void rdb_SaveOnDisk_CheckedChanged(object sender, EventArgs e)
        {
            if (rdb_SaveOnDisk.Checked)
            {
                this.tblPanelAttachNamingConv.Visible = true;
                this.tblPanelAttachNamingConv.Enabled = true;
                this.tblPanelNamingConv.Visible = true;
                this.tblPanelNamingConv.Enabled = true;
                // Selecting disk saving always turns folder creation back on, whatever the user
                // set before.
                this.chbx_CreateAttachFolder.Checked = true;

                // Each handler writes all three flags, so exactly one flag is true after any
                // checked change.
                Settings.GeneralSettings.m_bAsSaveOnAppend = false;
                Settings.GeneralSettings.m_bAsSaveOnPin = false;
                Settings.GeneralSettings.m_bAsSaveOnDisk = true;
            }
            else
            {
                // Only the drop-down panel is hidden here; the folder checkbox panel is hidden by
                // whichever other handler becomes checked.
                this.tblPanelAttachNamingConv.Visible = false;
                this.tblPanelAttachNamingConv.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the pin flag as the only true flag and hides the folder checkbox, which applies
        /// only to saving on disk.
        /// </summary>
        private void rdb_AttachmentAsPin_CheckedChanged(object sender, EventArgs e)
        {
            if (rdb_AttachmentAsPin.Checked)
            {
                Settings.GeneralSettings.m_bAsSaveOnAppend = false;
                Settings.GeneralSettings.m_bAsSaveOnPin = true;
                Settings.GeneralSettings.m_bAsSaveOnDisk = false;

                this.tblPanelNamingConv.Visible = false;
                this.tblPanelNamingConv.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the append flag as the only true flag and hides the folder checkbox, which applies
        /// only to saving on disk.
        /// </summary>
        private void rdb_AppendAtt_CheckedChanged(object sender, EventArgs e)
        {
            if (rdb_AppendAtt.Checked)
            {
                Settings.GeneralSettings.m_bAsSaveOnAppend = true;
                Settings.GeneralSettings.m_bAsSaveOnPin = false;
                Settings.GeneralSettings.m_bAsSaveOnDisk = false;

                this.tblPanelNamingConv.Visible = false;
                this.tblPanelNamingConv.Enabled = false;
            }
        }

        #endregion
    }
}
