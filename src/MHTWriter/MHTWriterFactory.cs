/*
 * Creates an MHTManager for the requested destination path and returns it as an IWriter; if
 * construction throws, the error is logged and null is returned.
 */
using System;
using TORTEZA.Writer.SysWriterCommon;

namespace MHTWriter
{
    public class MHTWriterFactory: TORTEZA.Writer.IWriterFactory
    {
        public override TORTEZA.Writer.IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            string strFunName = "CreateInstance";
            MHTWriter objWriter = null;
            try
            {
                // p_strPath becomes the root folder for every exported folder and item.
                objWriter = new MHTManager(p_objCreateParam.p_strPath);
            }
            catch(Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTWriterFactory->" + strFunName + " :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                p_objCreateParam = null;
            }

            return objWriter;
        }
    }
}
