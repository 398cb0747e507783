/*
 * Checks a mail's attachments for embedded messages and strips .eml and .dat attachments from a
 * Redemption mail. IsEmbeddedItemsPresent scans the in-house Mail model, while
 * RemoveAllEmbededEMLAttachments edits the Redemption RDOMail in place. Both return false when the
 * mail or its attachment collection is null or empty. Both log and swallow exceptions per
 * attachment, so one bad attachment does not stop the scan.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TORTEZA.SysMessagingItems;
using System.Runtime.CompilerServices;
using Logger;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region Private Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsEmbeddedItemsPresent(Mail p_objMail)
        {
            // Stays false unless a match is found, and is also what gets returned when the outer
            // catch handles an exception.
            Boolean l_bResult = false;
            string strFuncName = "IsEmbeddedItemsPresent";
            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || p_objMail.Attachments.Count == 0)
                {
                    return l_bResult;
                }
                int l_iTotalCount = p_objMail.Attachments.Count;
                Int16 l_index;
                // The Mail model's attachments are read from index zero to Count minus one, unlike
                // the one-based Redemption loop below.
                for (l_index = 0; l_index < l_iTotalCount; l_index++)
                {
                    try
                    {
                        // A failure on one attachment, such as a failed cast, is logged by the
                        // inner catch, and the scan moves on to the next attachment.
                        Attachment l_objAtt = (Attachment)p_objMail.Attachments[l_index];
                        if (l_objAtt != null && l_objAtt.IsEmbeded)
                        {
                            // An embedded attachment counts only if its message casts to
                            // GenericMessageItem and is non-null; otherwise continue skips the
                            // .eml name check for that attachment.
                            GenericMessageItem l_objMailItem = (GenericMessageItem)l_objAtt.EmbeddedMessage;
                            if (l_objMailItem != null)
                            {
                                l_bResult = true;
                                break;

                            }
                            continue;
                        }
                        if (l_objAtt != null && !string.IsNullOrEmpty(l_objAtt.FileName))
                        {
                            // EndsWith is case-sensitive here, so a name ending in ".EML" is not
                            // matched.
                            if (l_objAtt.FileName.EndsWith(".eml"))
                            {
                                l_bResult = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, ex);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", strFuncName, ex);
            }
            return l_bResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean RemoveAllEmbededEMLAttachments(ref Redemption.RDOMail p_objMail)
        {
            string strFuncName = "RemoveAllEmbededEMLAttachments";
            Boolean l_bResult = false;
            ArrayList l_lstEMLAttachments = null;
            int l_iTotalCount = 0;
            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || p_objMail.Attachments.Count == 0)
                {
                    return l_bResult;
                }
                l_iTotalCount = p_objMail.Attachments.Count;

                if (l_lstEMLAttachments == null)
                {
                    l_lstEMLAttachments = new ArrayList();
                }
                short l_iIndex;
                // Redemption attachments are addressed one-based, from 1 to Count.
                for (l_iIndex = 1; l_iIndex <= l_iTotalCount; l_iIndex++)
                {
                    try
                    {
                        Redemption.RDOAttachment l_objAtt = p_objMail.Attachments[l_iIndex];
                        // This first pass only collects names, because removing attachments while
                        // indexing would shift the later ones. The result becomes true once any
                        // .eml or .dat name is found, even if removing it later fails.
                        if (l_objAtt.FileName.EndsWith(".eml") || l_objAtt.FileName.EndsWith(".dat"))
                        {
                            l_bResult = true;
                            l_lstEMLAttachments.Add(l_objAtt.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, ex);
                    }

                }

                for (l_iIndex = 1; l_iIndex <= l_iTotalCount; l_iIndex++)
                {
                    try
                    {
                        Redemption.RDOAttachment l_objAtt = p_objMail.Attachments[l_iIndex];
                        // Matching is by file name, so every attachment whose name is in the list
                        // is removed, including duplicates.
                        if (l_objAtt != null && l_lstEMLAttachments.Contains(l_objAtt.FileName))
                        {
                            p_objMail.Attachments.Remove(l_iIndex);
                            // After a removal the later attachments shift down, so the index is
                            // reset to 0 (the increment makes it 1) and the count is refreshed,
                            // which restarts the scan. For example, with a.eml, b.txt and c.dat,
                            // a.eml is removed, then b.txt and c.dat are rescanned and c.dat is
                            // removed, then b.txt is checked once more and the loop ends.
                            l_iIndex = 0;
                            l_iTotalCount = p_objMail.Attachments.Count;

                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, ex);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", strFuncName, ex);
            }
            finally
            {
                if (l_lstEMLAttachments != null)
                {
                    l_lstEMLAttachments.Clear();
                    l_lstEMLAttachments = null;
                }
            }
            return l_bResult;
        }
        #endregion
    }
}
