using System.Xml;

namespace ExportModule.UserControls
{
    /// <summary>Reads the attributes the export controls take from their node of the settings XML.</summary>
    internal static class XmlSetting
    {
        internal static string Attribute(XmlNode p_xmlNode, string p_strAttribute)
        {
            return p_xmlNode?.Attributes?[p_strAttribute]?.Value ?? string.Empty;
        }

        internal static string Value(XmlNode p_xmlNode)
        {
            return Attribute(p_xmlNode, Settings.XMLDoc.m_strAttribValue);
        }

        internal static bool IsTrue(XmlNode p_xmlNode)
        {
            return Value(p_xmlNode).ToLower() == "true";
        }

        internal static string DisplayName(XmlNode p_xmlNode)
        {
            return Attribute(p_xmlNode, Settings.XMLDoc.m_strAttribDisplayName);
        }

        /// <summary>The child whose name attribute is p_strName (null when there is none).</summary>
        internal static XmlNode Child(XmlNode p_xmlNode, string p_strName)
        {
            foreach (XmlNode l_xmlChild in p_xmlNode.ChildNodes)
                if (Attribute(l_xmlChild, Settings.XMLDoc.m_strAttribName) == p_strName)
                    return l_xmlChild;
            return null;
        }

        /// <summary>The name attributes of the children of the list element p_strList of the settings XML.</summary>
        internal static string[] List(string p_strList)
        {
            XmlNodeList l_xmlItems = Settings.XMLDoc.m_xmlDoc.GetElementsByTagName(p_strList)[0].ChildNodes;
            string[] l_strItems = new string[l_xmlItems.Count];
            for (int i = 0; i < l_strItems.Length; i++)
                l_strItems[i] = Attribute(l_xmlItems[i], Settings.XMLDoc.m_strAttribName);
            return l_strItems;
        }
    }
}
