using System;
using log4net;

namespace SysLicensGeneration
{
    /// <summary>
    /// Log of the license code, through log4net
    /// </summary>
    internal static class ExceptionLogger
    {
        private static readonly ILog m_objLog = LogManager.GetLogger("SysLicensGeneration");

        public static void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_objLog.Error(p_strClassName + "." + p_strMethodName, p_objException);
        }

        public static void LogInformation(string p_strMessage)
        {
            m_objLog.Info(p_strMessage);
        }
    }
}
