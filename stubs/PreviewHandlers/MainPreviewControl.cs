// Stand-in for PreviewHandlers (a control hosting the Windows shell's preview handlers), with only the
// members AttachmentPreview calls: a picture shows as a picture, any other file without NUL bytes as its
// text, an item (e.g. a mail) as its filled-in text and date properties.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace PreviewHandlers.Interfaces
{
    public class PreviewParam
    {
        public object m_Preview_object;
        public string m_preview_extension;
    }
}

namespace PreviewHandlers
{
    public class MainPreviewControl : UserControl
    {
        /// <summary>Shows the file; false when it is neither a picture nor text.</summary>
        public bool Preview_File(string p_strPath)
        {
            if (!File.Exists(p_strPath))
                return false;
            try
            {
                Controls.Add(new PictureBox() { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(p_strPath))) });
                return true;
            }
            catch (ArgumentException)
            {
            }
            byte[] l_Bytes = File.ReadAllBytes(p_strPath);
            if (Array.IndexOf(l_Bytes, (byte)0) >= 0)
                return false;
            ShowText(File.ReadAllText(p_strPath));
            return true;
        }

        /// <summary>Shows the item's filled-in text and date properties, one "Name: value" a line.</summary>
        public bool Preview_Object(Interfaces.PreviewParam p_Param)
        {
            if (p_Param == null || p_Param.m_Preview_object == null)
                return false;
            StringBuilder l_Text = new StringBuilder();
            foreach (PropertyInfo l_Property in p_Param.m_Preview_object.GetType().GetProperties())
            {
                object l_Value = l_Property.GetIndexParameters().Length == 0 ? l_Property.GetValue(p_Param.m_Preview_object, null) : null;
                if ((l_Value is string && ((string)l_Value).Length > 0) || (l_Value is DateTime && (DateTime)l_Value != default(DateTime)))
                    l_Text.AppendLine(l_Property.Name + ": " + l_Value);
            }
            ShowText(l_Text.ToString());
            return true;
        }

        private void ShowText(string p_strText)
        {
            Controls.Add(new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = p_strText });
        }
    }
}
