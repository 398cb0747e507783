/*
 * For an AppointmentItem whose HTMLBody is set, rebuilds that body, writes it back onto the same
 * item and returns the item; any other object is returned untouched. The rebuild calls
 * GetHtmlBody, which picks the HTML body, else the RTF body turned into plain text by a
 * RichTextBox, else the plain Body. The chosen text then goes through m_GetHighlightedHtmlBody.
 * Errors in ProcessHTMLBody, GetHtmlBody and the RTF conversion are logged through
 * MainUserControl.LogError rather than thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// class to return the normal email based plain or html body to the calling view
    /// by processing the AppointmentItem rather than mail object.
    /// </summary>
    class NormalCalendarViewPresenter : ViewPresenter
    {
        private const string CLASS_NAME = "NormalCalendarViewPresenter";

        #region public Core Functions


        internal override object InitViewDetails(object p_objectToView)
        {
            if (p_objectToView is AppointmentItem)
            {
                AppointmentItem objAppointmentItem = p_objectToView as AppointmentItem;

                // Only a non-empty HTMLBody is replaced, so on this path GetHtmlBody always picks
                // HTMLBody; if the rebuild fails, the empty string from ProcessHTMLBody becomes
                // the new HTMLBody.
                if (!string.IsNullOrEmpty(objAppointmentItem.HTMLBody))
                    objAppointmentItem.HTMLBody = this.ProcessHTMLBody(objAppointmentItem);
            }

            return p_objectToView;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Returns the rebuilt body, or an empty string when GetHtmlBody or
        /// m_GetHighlightedHtmlBody throws.
        /// </summary>
        protected string ProcessHTMLBody(AppointmentItem p_objAppointmentItem)
        {
            string determinedHTMLBody = string.Empty;

            string p_HTMLBody = string.Empty;

            AppointmentItem objAppointmentItem = null;

            try
            {
                try
                {
                    bool htmlBodyMode;
                    p_HTMLBody = GetHtmlBody(p_objAppointmentItem, out htmlBodyMode);

                    determinedHTMLBody = m_GetHighlightedHtmlBody(p_HTMLBody);
                }
                catch (Exception exProcessHTMLBody)
                {
                    MainUserControl.LogError(CLASS_NAME, "ProcessHTMLBody", exProcessHTMLBody);
                }
            }
            finally
            {
                objAppointmentItem = null;
                p_objAppointmentItem = null;
            }

            return determinedHTMLBody;
        }

        /// <summary>
        /// Chooses the encoding in this order: the item's InternetCodepage when it is between 1 and
        /// 65535, then UTF-8 when the charset read from str contains "unicode" or is blank, then
        /// that charset name. A codepage of 1252 therefore wins over any charset in the HTML, and
        /// an unknown charset name makes Encoding.GetEncoding throw, which is not caught here.
        /// </summary>
        private Encoding getEncodingFromHtmlStr(AppointmentItem objAppointmentItem, string str)
        {
            Encoding retEncoding = null;

            string Charset = getCharSet(str);

            if (objAppointmentItem.InternetCodepage > 0 && objAppointmentItem.InternetCodepage <= 65535)
                retEncoding = Encoding.GetEncoding(objAppointmentItem.InternetCodepage);
            else if (Charset.Contains("unicode") || Charset.Trim() == "")
                retEncoding = Encoding.GetEncoding("utf-8");
            else
            {
                retEncoding = Encoding.GetEncoding(Charset);
            }

            return retEncoding;
        }

        /// <summary>
        /// Loads the RTF into a RichTextBox, which the using block disposes, and reads back its
        /// Text; null or empty input gives null, and RTF the control rejects is logged and also
        /// gives null.
        /// </summary>
        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            string PlanTextFromRtfScript = null;

            try
            {
                //
                // extract plain text from an Rtf script by using a RichTextBox
                //
                if (!string.IsNullOrEmpty(RtfScript))
                {
                    using (RichTextBox ctlRtfConverter = new RichTextBox())
                    {
                        ctlRtfConverter.Rtf = RtfScript;
                        PlanTextFromRtfScript = ctlRtfConverter.Text;
                    }
                }
            }
            catch (Exception exGetPlainTextFromRtfScript)
            {
                MainUserControl.LogError(CLASS_NAME, "GetPlainTextFromRtfScript", exGetPlainTextFromRtfScript);
            }
            finally
            {
                RtfScript = null;
            }

            return PlanTextFromRtfScript;
        }

        /// <summary>
        /// Chooses the body text with fallbacks: HTMLBody first, then the RTF body as plain text,
        /// then Body. HtmlBodyType is true only when HTMLBody itself was non-empty, and a null item
        /// gives null with the flag false.
        /// </summary>
        private string GetHtmlBody(AppointmentItem p_objAppointmentItem, out bool HtmlBodyType)
        {
            HtmlBodyType = false;

            string HtmlBody = null;
            string html_body = null;

            try
            {
                if (p_objAppointmentItem != null)
                {
                    html_body = null;

                    if (string.IsNullOrEmpty(html_body))
                    {
                        HtmlBody = p_objAppointmentItem.HTMLBody;

                        if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                        {
                            HtmlBodyType = true;
                        }
                    }

                    if (string.IsNullOrEmpty(HtmlBody))
                    {
                        //
                        // check if the email contained Rtf content in the body and return back
                        // its plain text as the email body...
                        //
                        HtmlBody = GetPlainTextFromRtfScript(p_objAppointmentItem.RTFBody);
                    }

                    if (string.IsNullOrEmpty(HtmlBody))
                    {
                        HtmlBody = p_objAppointmentItem.Body;
                    }
                }
            }
            catch (Exception exgetHtmlBody)
            {
                MainUserControl.LogError(CLASS_NAME, "GetHtmlBody", exgetHtmlBody);
            }
            return HtmlBody;
        }

        #endregion
    }
}
