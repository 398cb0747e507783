#region Namespace

using System;
using System.Drawing;
using System.Collections.Generic;
using Tarro.Windows.Forms;

#endregion Namespace

namespace SelriVel.UI.MailPreview
{

    #region DataStructure

    /// <summary>
    /// Each Instance of this Data Structure will be used to hold the token to be highlight and their color
    /// </summary>
    [Serializable]
    public class HighlightTokens
    {
        #region Data Members

        public string value;
        public Color objColor;
        public RegularExpressionTemplate objRegexTemplate = RegularExpressionTemplate.None;
        public SearchMode objSearchMode = SearchMode.GeneralSearch;
        public Color[] colorHighlightSequence = { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };

        #endregion Data Members

        #region Constructors

        /// <summary>
        /// Constructor to Initialize the HighlightTokens
        /// </summary>
        public HighlightTokens()
        {
        }

        /// <summary>
        /// Constructor to initialize the Highlight tokens set with Parameter
        /// </summary>
        /// <param name="p_strValue">Value/Expression to be Highlighted in Temp.</param>
        /// <param name="p_objColor">Color In wich the value is to be Highlighted</param>
        public HighlightTokens(String p_strValue, Color p_objColor)
        {
            value = p_strValue;
            objColor = p_objColor;
        }

        /// <summary>
        /// Constructor to initialize the Highlight tokens set with Parameter
        /// </summary>
        /// <param name="p_strValue">Value/Expression to be Highlighted in Temp.</param>
        /// <param name="p_objColor">Color In wich the value is to be Highlighted</param>
        /// <param name="p_RegexTemplate">Set of Regular Expression Templates in which expression to be searched</param>
        /// <param name="p_SearchMode">Whether it is a General Search OR an Expression Search</param>
        public HighlightTokens(String p_strValue, Color p_objColor, RegularExpressionTemplate p_RegexTemplate, SearchMode p_SearchMode)
        {
            value = p_strValue;
            objColor = p_objColor;
            objRegexTemplate = p_RegexTemplate;
            objSearchMode = p_SearchMode;
        }

        #endregion Constructors

        #region Class Member Functions

        /// <summary>
        /// Function to Highlight the Tokens Based on Keyword / Expression at Different Color
        /// </summary>
        /// <param name="p_objRichTextBox">RichTextBox Where Tokens are to be Serached</param>
        /// <param name="p_Value">Value/Expression to Be Search for Highlight</param>
        /// <param name="tokens">Array of Tokens Which Has Set of Keywords /Expression to be Highlighted and its color</param>
        /// <param name="blIsRTFScript">True if the dataset is Complete RTF, false for Plain Text</param>
        public void HighLightRichTextBox(ref RichTextBox p_objRichTextBox, string p_Value, HighlightTokens[] tokens, bool blIsRTFScript)
        {
            try
            {
                p_objRichTextBox.Visible = false;
                if (blIsRTFScript)
                    p_objRichTextBox.Rtf = p_Value;
                else
                    p_objRichTextBox.Text = p_Value;
                int nColorNumber = 0;
                p_objRichTextBox.DeselectAll();

                p_objRichTextBox.ScrollToStart();

              
                if (tokens != null && tokens.Length != 0)
                {
                    List<SelectionIndex> selectionHighlightColors;

                    if (blIsRTFScript)
                        p_objRichTextBox.Rtf = p_Value;
                    else
                    {
                        string strContent = removeSpecialChars_forStandardAnalyzer(p_Value);
                        p_objRichTextBox.Text = strContent;
                    }
                    selectionHighlightColors = new List<SelectionIndex>();
                    for (int index = 0; index < tokens.Length; index++)
                    {
                        string tokenvalue = tokens[index].value.Trim('\u0022');
                        if (p_objRichTextBox.Text.ToLower().Trim(' ').Contains(tokenvalue.ToLower().Trim(' ')))
                        {

                            if (!(nColorNumber < colorHighlightSequence.Length))
                                nColorNumber = 0;
                            p_objRichTextBox.Highlight(tokenvalue, tokens[index].objColor, false, false, ref selectionHighlightColors, true);
                        }
                    }

                    if (blIsRTFScript)
                    {
                                 
                        p_objRichTextBox.SelectionBackColor = Color.White;
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Rtf = p_Value;                      
                        p_objRichTextBox.Highlight(selectionHighlightColors);

                    }
                    else if (!blIsRTFScript)
                    {
                        p_objRichTextBox.SelectionBackColor = Color.White;
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Text = p_Value;
                        p_objRichTextBox.Highlight(selectionHighlightColors);

                    }
                    selectionHighlightColors = null;
                }
                else
                {
                    p_objRichTextBox.ClearBackColor(true);
                }
                p_objRichTextBox.Visible = true;
            }
            catch (Exception objException)
            {
                MessageClass.m_objLogFile.LogError("HighlightTokens", "HighLightRichTextBox", objException);
                if (p_objRichTextBox != null)
                    p_objRichTextBox.Visible = true;
            }
        }
        /// <summary>
        /// Function to break the Special Charecter from Text To be Used in Standered Analyzers
        /// </summary>
        /// <param name="p_stringToAdd">String to be Analyzed</param>
        /// <returns></returns>
        private string removeSpecialChars_forStandardAnalyzer(string p_stringToAdd)
        {
            string strFilteredContent = string.Empty;
            char[] m_specialCharacters = { '\\', '+', '-', '!', '(', ')', ':', '^', '[', ']', '{', '}', '~', '*', '?', '#', '.' };
            try
            {
                    strFilteredContent = p_stringToAdd;
                    foreach (char c in m_specialCharacters)
                    {
                        try
                        {
                            strFilteredContent = strFilteredContent.Replace(c, ' ');
                        }
                        catch (Exception)
                        {
                        }
                    }
            }
            catch (Exception objException)
            {
                MessageClass.m_objLogFile.LogError("HighlightTokens", "removeSpecialChars_forStandardAnalyzer", objException);
            }
            finally
            {
                m_specialCharacters = null;
            }
            return strFilteredContent;
        }

        #endregion Class Member Functions
    }

    #endregion DataStructure
}
