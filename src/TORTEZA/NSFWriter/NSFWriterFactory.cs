using System;

using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

using Domino;

namespace TORTEZA.NSFWriter
{
 /// <summary>
 /// Factory Class of NSF Writer
 /// </summary>
 public class NSFWriterFactory : IWriterFactory
 {
  /// <summary>
  /// Used to create NSF writer instance
  /// </summary>
  /// <param name="p_objCreateParam">CreateWriterParam object having Path, Name and Mail</param>
  /// <returns>returns instance of IWriter</returns>
  public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
  {
   NSFWriter l_objNSFWriter = null;
   try {
    // The Domino assembly must be loaded before building the writer.
    LN8_5Writer.loadDominoAssembly ();
    l_objNSFWriter = new LN8_5Writer(p_objCreateParam);
    // A writer with no mail database gives a null result.
    if (((LN8_5Writer)l_objNSFWriter).m_MailNotesDatabase == null)
    {
     return null;
    }
    // Passes the opened database's path back to the caller.
    p_objCreateParam.p_strPath = ((LN8_5Writer)l_objNSFWriter).m_MailNotesDatabase.FilePath;

   }

   catch (Exception)
   {
   }
   // Exceptions are swallowed: the result is null or a partly set-up writer.
   return l_objNSFWriter;
  }
 }
}
