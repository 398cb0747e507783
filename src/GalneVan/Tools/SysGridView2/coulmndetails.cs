namespace GalneVan.Tools.SysGridView2
{
    /// <summary>A grid column as the column visibility dialog lists it.</summary>
    public class coulmndetails
    {
        public string _string_columnName;
        public string _string_coulmnDisplayName;
        public bool _bool_visible;

        public coulmndetails(string pString_columnName, string pString_displayName, bool pBool_visible)
        {
            _string_columnName = pString_columnName;
            _string_coulmnDisplayName = pString_displayName;
            _bool_visible = pBool_visible;
        }
    }
}
