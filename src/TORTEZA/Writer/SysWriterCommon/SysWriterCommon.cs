using System.Collections.Generic;
using System.Drawing;

namespace TORTEZA.Writer.SysWriterCommon
{
    public enum Mode { Create, Append, WriteStats, Overwrite = Create }

    /// <summary>The DOCX writer's output kinds.</summary>
    public enum WriterSubTypes { DOCUMNET_DOCX_Type, DOCUMNET_DOC_Type, DOCUMNET_RTF_Type }

    /// <summary>Where and how a writer writes.</summary>
    public class CreateWriterParams
    {
        public string p_strPath { get; set; }
        public Mode objMode { get; set; }
        /// <summary>Size limit of one output file, in MB.</summary>
        public long SizeLimit { get; set; }
        public bool IsHtml { get; set; }
        public WriterSubTypes objWriterSubTypes { get; set; }
        /// <summary>Key: item kind; value: its file name and the properties (name to header text) of its rows.</summary>
        public Dictionary<string, CSVParams> csv_headers { get; set; }
    }

    public class CSVParams
    {
        public string csv_file_name;
        public Dictionary<string, string> properties;
    }

    /// <summary>Where and how a live-mailbox writer writes.</summary>
    public class CreateMailboxWriterParams
    {
        public string tempPath;
        public object userInfo;
        public bool ISOffice365UserImpersonation;
    }

    public class Credentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        public Credentials()
        {
        }

        public Credentials(string p_strUserName, string p_strPassword)
        {
            UserName = p_strUserName;
            Password = p_strPassword;
        }
    }

    public enum ExchangeVersion { Exchange2010SP2, Exchange2010SP1, Exchange2010, Exchange2013, Exchange2016 }

    /// <summary>A mailbox user and the administrator who acts for it.</summary>
    public class ExchangeUserCredentials
    {
        public Credentials UserAdmin { get; set; }
        public bool UseImpersonation { get; set; }
        public bool SearchInSubDomain { get; set; }
        public string ExchangeServerIP { get; set; }
        public string ExchangeActDirIP { get; set; }
        public string SamAccountName { get; set; }
        public string UserSMTPAdd { get; set; }
        public ExchangeVersion ExchangeVersion { get; set; }
    }

    public enum Position { TopLeft, TopMiddle, TopRight, BottomLeft, BottomMiddle, BottomRight }

    /// <summary>Bates numbering and date stamp of PDF pages.</summary>
    public class PdfBatesNum
    {
        public string BatesStartNo;
        public string IncrementedBy;
        public string BatesNoOfDigit;
        public string PrefixText;
        public string SufixText;
        public string FontSize;
        public string _FontType;
        public string _DateTimeFormat;
        public bool BatesAcrossPDF;
        public bool ChkDateTime;
        public Color ColorSelected;
        public Position _BatesNumberPosition;
        public Position _DateStampPosition;
    }
}
