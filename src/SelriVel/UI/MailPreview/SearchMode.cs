namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// How a search token was searched, and so how the preview finds it: as plain text
    /// (None, ProximitySearch, StemSearch, FuzzySearch) or as a regular expression (RegularExpressionSearch, WildcardSearch).
    /// </summary>
    public enum SearchMode
    {
        GeneralSearch,
        None,
        ProximitySearch,
        StemSearch,
        FuzzySearch,
        RegularExpressionSearch,
        WildcardSearch
    }

    /// <summary>
    /// Where a regular-expression token must match: anywhere (None, Contains), at the start or at the end of the text.
    /// </summary>
    public enum RegularExpressionTemplate
    {
        None,
        Contains,
        StartsWith,
        EndsWith
    }
}
