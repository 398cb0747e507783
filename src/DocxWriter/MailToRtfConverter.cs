/*
 * Converts an already saved document into an RTF file beside it by automating Microsoft Word
 * through COM interop. ConvertEmailToRtf starts a hidden Word instance, opens the source read-only
 * and saves a copy with the same base name and an .rtf extension. It quits Word in the finally
 * block whether or not the save succeeded. The RTF path is returned through the out parameter, or
 * an empty string when any step throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.Word;

namespace DocxWriter
{
    class MailToRtfConverter
    {
        /// <summary>
        /// These handles are held in fields, but each ConvertEmailToRtf call assigns them fresh.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application m_wordapplication;
        private Microsoft.Office.Interop.Word.Document m_wordDoc;
        public MailToRtfConverter()
        {
        }

        /// <summary>
        /// This API converts the saved document to .rtf
        /// </summary>
        internal void ConvertEmailToRtf(string SavedFilePath, out string p_SavedFilePath)
        {
            string emlFileName = string.Empty, emlPath = string.Empty, rtfSavedPath = string.Empty;

            m_wordapplication = new Microsoft.Office.Interop.Word.Application();
            m_wordDoc = null;

            emlFileName = Path.GetFileNameWithoutExtension(SavedFilePath);
            emlPath = Path.GetDirectoryName(SavedFilePath);
            try
            {
                // Missing.Value stands in for each optional COM argument left at Word's default,
                // because the interop signatures require every argument to be passed by reference.
                Object Nothing = Missing.Value;

                m_wordDoc = m_wordapplication.Documents.Add(ref Nothing, ref Nothing, ref Nothing, ref Nothing);
                m_wordapplication.Visible = false;

                Object iFileName = SavedFilePath;
                Object ConfirmConversions = Missing.Value;
                Object ReadOnly = true;
                // Example: "C:\Out\Mail1.docx" gives "C:\Out\Mail1.rtf".
                Object paramSaveAsFilename = emlPath + "\\" + emlFileName + ".rtf";   
                Object paramAddToRecentFiles = Missing.Value;
                Object openAndRepair = Type.Missing;
                m_wordDoc = m_wordapplication.Documents.Open(ref iFileName, ref ConfirmConversions, ref ReadOnly, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref openAndRepair);

                Object paramfileFormat = WdSaveFormat.wdFormatRTF;
                m_wordDoc.SaveAs(ref paramSaveAsFilename, ref paramfileFormat, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref paramAddToRecentFiles, ref Nothing, ref Nothing);
                rtfSavedPath = paramSaveAsFilename.ToString();

            }
            catch (Exception err)
            {
                MessageClass.ObjLogger.Error("MailToDocxConverter->MailToDocxConverter :: ", err);
                MessageClass.ObjLogger.Error("Stack Strace :: " + err.StackTrace);
            }
            finally
            {
                Object saveChanges = Type.Missing;
                Object originalFormat = Type.Missing;
                Object routeDocument = Type.Missing;
                // Quitting in the finally block ends the Word instance started by this call even
                // after a failed open or save.
                m_wordapplication.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                m_wordapplication = null;
            }
            // This is assigned after the finally block, so any failure leaves the empty initial
            // value.
            p_SavedFilePath = rtfSavedPath;
        }
    }
}
