using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>Base of the preview tab pages' presenters: turns the item to view into what its page shows.</summary>
    abstract class ViewPresenter
    {
        /// <summary>The colours the highlighted words take, one after the other.</summary>
        private static readonly string[] HIGHLIGHT_COLORS = { "yellow", "lightgreen", "orange", "lightcyan" };

        /// <summary>Script and style blocks, comments, tags and character references: left as they are.</summary>
        private static readonly Regex m_regexMarkup = new Regex(@"<(script|style)\b.*?</\1\s*>|<!--.*?-->|<[^>]*>|&#?\w+;", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>The words to highlight in what the page shows (the search box's words).</summary>
        internal string[] m_arrHighlightWords = new string[0];

        internal abstract object InitViewDetails(object p_objectToView);

        /// <summary>The HTML body with each highlight word marked in the text (not in tags) in its own colour.</summary>
        protected string m_GetHighlightedHtmlBody(string p_strHtmlBody)
        {
            string[] arrWords = m_arrHighlightWords.Where(w => !string.IsNullOrEmpty(w)).ToArray();
            if (string.IsNullOrEmpty(p_strHtmlBody) || arrWords.Length == 0)
                return p_strHtmlBody;
            Regex regexWords = new Regex(string.Join("|", arrWords.Select(w => "(" + Regex.Escape(w) + ")")), RegexOptions.IgnoreCase);
            MatchEvaluator highlight = m =>
            {
                int iWord = Enumerable.Range(1, arrWords.Length).First(i => m.Groups[i].Success) - 1;
                return "<span style=\"background-color:" + HIGHLIGHT_COLORS[iWord % HIGHLIGHT_COLORS.Length] + "\">" + m.Value + "</span>";
            };
            StringBuilder sbResult = new StringBuilder();
            int iText = 0;
            foreach (Match markup in m_regexMarkup.Matches(p_strHtmlBody))
            {
                sbResult.Append(regexWords.Replace(p_strHtmlBody.Substring(iText, markup.Index - iText), highlight)).Append(markup.Value);
                iText = markup.Index + markup.Length;
            }
            return sbResult.Append(regexWords.Replace(p_strHtmlBody.Substring(iText), highlight)).ToString();
        }

        /// <summary>The charset an HTML body's meta tag names, "" when none.</summary>
        protected string getCharSet(string p_strHtmlBody)
        {
            Match match = Regex.Match(p_strHtmlBody ?? "", "<meta[^>]*charset\\s*=\\s*[\"']?([A-Za-z0-9_\\-:.]+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value.ToLower() : "";
        }
    }
}
