/*
 * Builds TxtWriter instances for callers that hold only the IWriterFactory interface. A
 * construction failure is logged, message first and then stack trace, and reported by returning
 * null instead of throwing, so callers must check the result.
 */
using System;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.Writer;
using System.Runtime.CompilerServices;

namespace TxtWriter
{
    public class TxtWriterFactory : IWriterFactory
    {
        /// <summary>
        /// Prefix for log lines, joined as class-&gt;function::message.
        /// </summary>
        public const string CLASS_NAME = "TxtWriterFactory";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            const string FUNCTION_NAME = "CreateInstance";

            TxtWriter objTxtWriter = null;
            try
            {
                objTxtWriter = new TxtWriter(p_objCreateParam);
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->" + FUNCTION_NAME + "::" + ex.Message);
                Message.m_objLogger.Error(CLASS_NAME + "->" + FUNCTION_NAME + "::" + ex.StackTrace);
            }
            return objTxtWriter;
        }
    }
}
