using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Tarro.Windows.Forms
{
    /// <summary>
    /// A range of the text (start, length) and the colour it is highlighted in.
    /// </summary>
    public class SelectionIndex
    {
        public int Start;
        public int Length;
        public Color Color;

        public SelectionIndex(int p_Start, int p_Length, Color p_Color)
        {
            Start = p_Start;
            Length = p_Length;
            Color = p_Color;
        }
    }

    /// <summary>
    /// RichTextBox that highlights ranges of its text with a back colour.
    /// </summary>
    public class RichTextBox : System.Windows.Forms.RichTextBox
    {
        private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        //Mono's RichTextBox keeps SelectionBackColor without painting it: there the colour goes into its document's text format
        private static readonly FieldInfo s_MonoDocument = Type.GetType("Mono.Runtime") == null ? null : typeof(TextBoxBase).GetField("document", FLAGS);

        /// <summary>
        /// Back colour of the selected text.
        /// </summary>
        public new Color SelectionBackColor
        {
            get
            {
                if (s_MonoDocument == null)
                    return base.SelectionBackColor;
                //the last run of text (tag) starting at or before the selection's first character (positions count from 1)
                object l_Start = GetField(s_MonoDocument.GetValue(this), "selection_start");
                int l_Pos = (int)GetField(l_Start, "pos") + 1;
                object l_Tag = GetField(GetField(l_Start, "line"), "tags");
                while (GetField(l_Tag, "next") != null && (int)GetField(GetField(l_Tag, "next"), "start") <= l_Pos)
                    l_Tag = GetField(l_Tag, "next");
                return (Color)GetField(l_Tag, "back_color");
            }
            set
            {
                base.SelectionBackColor = value;
                if (s_MonoDocument == null)
                    return;
                object l_Document = s_MonoDocument.GetValue(this);
                object l_Start = GetField(l_Document, "selection_start");
                object l_End = GetField(l_Document, "selection_end");
                MethodInfo l_FormatText = l_Document.GetType().GetMethod("FormatText", FLAGS);
                l_FormatText.Invoke(l_Document, new object[] { GetField(l_Start, "line"), (int)GetField(l_Start, "pos") + 1, GetField(l_End, "line"), (int)GetField(l_End, "pos") + 1,
                    null, Color.Empty, value, Enum.Parse(l_FormatText.GetParameters()[7].ParameterType, "BackColor") });
                Invalidate();
            }
        }

        private static object GetField(object p_Object, string p_Name)
        {
            return p_Object.GetType().GetField(p_Name, FLAGS).GetValue(p_Object);
        }

        /// <summary>
        /// Puts the caret at the start of the text and scrolls there.
        /// </summary>
        public void ScrollToStart()
        {
            Select(0, 0);
            ScrollToCaret();
        }

        /// <summary>
        /// Gives the whole text the box's back colour; p_Deselect then leaves nothing selected.
        /// </summary>
        public void ClearBackColor(bool p_Deselect)
        {
            int l_Start = SelectionStart;
            int l_Length = SelectionLength;
            SelectAll();
            SelectionBackColor = BackColor;
            if (p_Deselect)
                Select(0, 0);
            else
                Select(l_Start, l_Length);
        }

        /// <summary>
        /// Highlights every occurrence of p_Text in p_Color; p_AddToSelections also adds each range to p_Selections.
        /// </summary>
        public void Highlight(string p_Text, Color p_Color, bool p_MatchCase, bool p_WholeWord, ref List<SelectionIndex> p_Selections, bool p_AddToSelections)
        {
            if (string.IsNullOrEmpty(p_Text))
                return;
            string l_Text = Text;
            StringComparison l_Comparison = p_MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            List<SelectionIndex> l_Found = new List<SelectionIndex>();
            for (int l_Index = l_Text.IndexOf(p_Text, l_Comparison); l_Index >= 0; l_Index = l_Text.IndexOf(p_Text, l_Index + p_Text.Length, l_Comparison))
            {
                int l_End = l_Index + p_Text.Length;
                if (p_WholeWord && ((l_Index > 0 && char.IsLetterOrDigit(l_Text[l_Index - 1])) || (l_End < l_Text.Length && char.IsLetterOrDigit(l_Text[l_End]))))
                    continue;
                l_Found.Add(new SelectionIndex(l_Index, p_Text.Length, p_Color));
            }
            Highlight(l_Found);
            if (p_AddToSelections)
                p_Selections.AddRange(l_Found);
        }

        /// <summary>
        /// Highlights each given range in its colour, then leaves nothing selected.
        /// </summary>
        public void Highlight(List<SelectionIndex> p_Selections)
        {
            foreach (SelectionIndex l_Selection in p_Selections)
            {
                Select(l_Selection.Start, l_Selection.Length);
                SelectionBackColor = l_Selection.Color;
            }
            Select(0, 0);
        }
    }
}
