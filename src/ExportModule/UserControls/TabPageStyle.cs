/*
 * Two tab page looks: Flat (0) and Default (1).
 */
namespace ExportModule.UserControls
{
    public enum TabPageStyle
    {
        Flat = 0,
        Default = 1,
    }
}
