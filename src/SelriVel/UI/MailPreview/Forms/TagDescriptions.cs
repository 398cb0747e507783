using System.Collections.Generic;
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview.Forms
{
    /// <summary>
    /// Dialog listing a tag's descriptions (name and text).
    /// </summary>
    public class TagDescriptions : Form
    {
        public TagDescriptions(Dictionary<string, string> p_dictDescriptions)
        {
            ListView l_objList = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            l_objList.Columns.Add("Name", 150);
            l_objList.Columns.Add("Description", 320);
            foreach (KeyValuePair<string, string> l_objPair in p_dictDescriptions)
                l_objList.Items.Add(new ListViewItem(new string[] { l_objPair.Key, l_objPair.Value }));
            Controls.Add(l_objList);
            Text = "Tag Descriptions";
            ClientSize = new System.Drawing.Size(480, 260);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
