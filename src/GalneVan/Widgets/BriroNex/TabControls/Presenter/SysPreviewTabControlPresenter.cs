namespace GalneVan.Widgets.BriroNex.TabControls.Presenter
{
    internal enum NavBarContentsStyleType { None }

    internal enum TabType { System }

    /// <summary>Base of the preview tab controls' presenters: the style of the tab control they present.</summary>
    internal class SysPreviewTabControlPresenter
    {
        internal readonly NavBarContentsStyleType m_enumNavBarContentsStyle;
        internal readonly TabType m_enumTabType;
        internal readonly string m_strCssID;

        internal SysPreviewTabControlPresenter(NavBarContentsStyleType p_enumNavBarContentsStyle, TabType p_enumTabType, string p_strCssID)
        {
            m_enumNavBarContentsStyle = p_enumNavBarContentsStyle;
            m_enumTabType = p_enumTabType;
            m_strCssID = p_strCssID;
        }
    }
}
