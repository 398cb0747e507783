using System;
using System.DirectoryServices;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.Writer.IMailboxWriter;

namespace TORTEZA.ExchangeWriter
{
    static internal class Constants
    {
        public class General
        {
            public static string MS_EXCHANGE_HOME_SERVER_NAME = "msExchHomeServerName"; // Contains the CN & DN of the Exchange server +  Administrative group distinguished name as part of the Legacy DN
            public static string MS_EXCHANGE_SAM_ACCOUNT_NAME = "samaccountname";
        }         
        public class ExchangeExceptions : Exception
        {
        }
    }
}
