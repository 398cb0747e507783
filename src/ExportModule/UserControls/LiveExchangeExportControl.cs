using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ExportModule.UserControls
{
    /// <summary>
    /// The settings of an export into live mailboxes (Exchange or Office 365): one control per child of its node, one under the other,
    /// each registered in the caller's list under its node's name.
    /// </summary>
    public class LiveExchangeExportControl : UserControl
    {
        public LiveExchangeExportControl(XmlNode p_xmlNode, ref Dictionary<string, object> p_dictControls)
        {
            BackColor = Color.White;
            AutoScroll = true;
            int l_intTop = 0;
            foreach (XmlNode l_xmlChild in p_xmlNode.ChildNodes)
            {
                string l_strName = XmlSetting.Attribute(l_xmlChild, Settings.XMLDoc.m_strAttribName);
                if (XmlSetting.Attribute(l_xmlChild, Settings.XMLDoc.m_strVisibility).ToLower() != "true" || p_dictControls.ContainsKey(l_strName))
                    continue;
                Control l_objControl = null;
                switch (l_strName)
                {
                    case "LiveExchangeControl": l_objControl = new LiveExchange(l_xmlChild); break;
                    case "Office365Control": l_objControl = new O365ImpersonationControl(l_xmlChild); break;
                    case "DateFilterControl": l_objControl = new DateFilterControl(l_xmlChild); break;
                    case "DateRangeControl": l_objControl = new DateRangeControl(l_xmlChild); break;
                    case "CategoriesFilterControl": l_objControl = new CategoryControl(l_xmlChild); break;
                }
                if (l_objControl == null)
                    continue;
                l_objControl.Location = new Point(0, l_intTop);
                l_intTop += l_objControl.Height;
                Controls.Add(l_objControl);
                p_dictControls.Add(l_strName, l_objControl);
            }
            Size = new Size(620, l_intTop);
        }
    }
}
