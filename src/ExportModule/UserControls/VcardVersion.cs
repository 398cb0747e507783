/*
 * Lets the user choose a vCard version and whether contacts are merged into one vCard. The merge
 * choice is kept in the shared GeneralSettings.m_ExportInToSingleVcard flag, whether it comes from
 * the checkbox or from saved XML.
 */
using System;
using System.Windows.Forms;
using GalneVan;
using GalneVan.Tools.SysCheckBox;
using System.Xml;
using static ExportModule.Settings;
using GalneVan.Tools;

namespace ExportModule.UserControls
{
    public partial class VcardVersion : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VcardVersion()
        {
            components = null;
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VcardVersion(XmlNode xmlNode)
        {
            components = null;
            InitializeComponent();
            this.rdbv2.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[0].Attributes[XMLDoc.m_strAttribValue].Value);
            this.rdbv3.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[1].Attributes[XMLDoc.m_strAttribValue].Value);
            this.rdbv4.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[2].Attributes[XMLDoc.m_strAttribValue].Value);
            sysChkMergeVcard.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[3].Attributes[XMLDoc.m_strAttribValue].Value);
            // Set directly because the line above only raises CheckedChanged when the checkbox
            // value actually changes.
            GeneralSettings.m_ExportInToSingleVcard = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[3].Attributes[XMLDoc.m_strAttribValue].Value);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void sysChkMergeVcard_CheckedChanged(object sender, EventArgs e)
        {
            if (sysChkMergeVcard.Checked)
            {

                GeneralSettings.m_ExportInToSingleVcard = true;
            }
            else
            {
                GeneralSettings.m_ExportInToSingleVcard = false;
            }


        }
    }
}
