/*
 * A system preview tab control with no logic of its own, only fixed settings passed to its base
 * presenter.
 */
namespace GalneVan.Widgets.BriroNex.TabControls.Presenter
{
    internal class SysTaskPreviewTabControl : SysPreviewTabControlPresenter
    {
        public SysTaskPreviewTabControl() : base(NavBarContentsStyleType.None, TabType.System, ".prview-list-attachments-tab-control")
        {
        }
    }
}
