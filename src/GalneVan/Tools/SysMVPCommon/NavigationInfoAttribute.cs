using System;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>Names an MVP view and the panel of the main window it belongs in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NavigationInfoAttribute : Attribute
    {
        public string ViewName { get; }
        public string PanelName { get; }

        public NavigationInfoAttribute(string p_strViewName, string p_strPanelName)
        {
            ViewName = p_strViewName;
            PanelName = p_strPanelName;
        }
    }
}
