using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Layout;

namespace Logger
{
    /// <summary>The program's log: one log4net logger per name, written to MailExaminer.log in the
    /// user's local application data folder.</summary>
    public class ExceptionLogger
    {
        private readonly ILog m_objLog;

        static ExceptionLogger()
        {
            if (LogManager.GetRepository().Configured)
                return;
            string l_strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailExaminer");
            Directory.CreateDirectory(l_strFolder);
            PatternLayout l_objLayout = new PatternLayout("%date %-5level %logger - %message%newline");
            l_objLayout.ActivateOptions();
            FileAppender l_objAppender = new FileAppender { File = Path.Combine(l_strFolder, "MailExaminer.log"), AppendToFile = true, Layout = l_objLayout };
            l_objAppender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(l_objAppender);
        }

        public ExceptionLogger(string p_strName)
        {
            m_objLog = LogManager.GetLogger(p_strName);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage)
        {
            m_objLog.Error(p_strClass + "." + p_strMethod + ": " + p_strMessage);
        }

        public void LogError(string p_strClass, string p_strMethod, Exception p_objException)
        {
            m_objLog.Error(p_strClass + "." + p_strMethod, p_objException);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage, Exception p_objException)
        {
            m_objLog.Error(p_strClass + "." + p_strMethod + ": " + p_strMessage, p_objException);
        }

        public void LogDebug(string p_strMessage)
        {
            m_objLog.Debug(p_strMessage);
        }

        public void LogDebug(string p_strClass, string p_strMethod, Exception p_objException)
        {
            m_objLog.Debug(p_strClass + "." + p_strMethod, p_objException);
        }

        public void LogInformation(string p_strMessage)
        {
            m_objLog.Info(p_strMessage);
        }
    }
}
