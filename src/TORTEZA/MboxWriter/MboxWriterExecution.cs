namespace TORTEZA.MboxWriter
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using TORTEZA.SysMessagingItems;
	using TORTEZA.Writer;
	using TORTEZA.Writer.SysWriterCommon;
	using log4net;

	/// <summary>
	/// MBOX writer: the mails of a folder go, one after another, into one .mbox file named after the folder.
	/// Each mail is its MIME (its EML) after a "From " line; lines of the
	/// mail that begin with "From " (after any '>') get one more '>' (mboxrd quoting).
	/// </summary>
	class MboxWriterExecution : WriterBase
	{
		static readonly ILog m_objLogger = LogManager.GetLogger("MboxWriter");
		/// <summary>Bytes and chars one to one, so a mail's bytes pass unchanged through the line quoting.</summary>
		static readonly Encoding s_objLatin1 = Encoding.GetEncoding(28591);
		static readonly Regex s_objFromLine = new Regex("^(>*From )", RegexOptions.Multiline);

		readonly CreateWriterParams m_objCreateParam;
		/// <summary>The .mbox file of each folder path written in this export.</summary>
		readonly Dictionary<string, string> m_dictMboxFiles = new Dictionary<string, string>();

		public MboxWriterExecution(CreateWriterParams p_objCreateParam)
		{
			m_objCreateParam = p_objCreateParam;
		}

		public override bool AddFolder(Folder p_objFolder)
		{
			return GetMboxFile(p_objFolder) != null;
		}

		/// <summary>The folder's .mbox file: "&lt;destination&gt;\&lt;folder path&gt;.mbox"; in Create mode a file left
		/// by an earlier export is kept and the new one numbered.</summary>
		string GetMboxFile(Folder p_objFolder)
		{
			string l_strFolderPath = (p_objFolder.m_folderPath ?? "").Trim('\\');
			string l_strFile;
			if (m_dictMboxFiles.TryGetValue(l_strFolderPath, out l_strFile))
				return l_strFile;
			string l_strPath = m_objCreateParam.p_strPath;
			foreach (string l_strPart in (l_strFolderPath.Length == 0 ? p_objFolder.m_strFolderName ?? "Mails" : l_strFolderPath).Split('\\'))
				l_strPath = Path.Combine(l_strPath, string.Join("_", l_strPart.Split(Path.GetInvalidFileNameChars())));
			Directory.CreateDirectory(Path.GetDirectoryName(l_strPath));
			l_strFile = l_strPath + ".mbox";
			for (int i = 1; m_objCreateParam.objMode != Mode.Append && File.Exists(l_strFile); i++)
				l_strFile = l_strPath + "(" + i + ").mbox";
			m_dictMboxFiles[l_strFolderPath] = l_strFile;
			return l_strFile;
		}

		public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
		{
			Mail l_objMail = p_objParams.objGenericMsgItem as Mail;
			ItemInfo l_objInfo = new ItemInfo { Type = ItemType.Mail, FolderPath = p_objFolder.m_folderPath };
			try
			{
				l_objInfo.Subject = l_objMail.Subject;
				l_objInfo.MD5 = l_objMail.MD5;
				l_objInfo.SHA1 = l_objMail.SHA1;
				l_objInfo.EmlPath = l_objMail.m_strEMLFilePath;
				l_objInfo.SavedFilePath = GetMboxFile(p_objFolder);
				File.AppendAllText(l_objInfo.SavedFilePath, ToMboxEntry(File.ReadAllBytes(l_objMail.m_strEMLFilePath), l_objMail), s_objLatin1);
				RaiseOnExportSuccess(l_objInfo);
				return true;
			}
			catch (Exception ex)
			{
				m_objLogger.Error("MboxWriterExecution->AddItem :: ", ex);
				l_objInfo.ErrorMsg = ex.Message;
				RaiseOnExportFailure(l_objInfo);
				return false;
			}
		}

		/// <summary>"From sender date", the quoted lines of the mail (LF line ends), and an empty line.</summary>
		static string ToMboxEntry(byte[] p_bytMime, Mail p_objMail)
		{
			string l_strSender = string.IsNullOrEmpty(p_objMail.SenderEmailAddress) ? "MAILER-DAEMON" : Regex.Replace(p_objMail.SenderEmailAddress, @"\s", "");
			DateTime l_dtDate = p_objMail.SentOn != DateTime.MinValue ? p_objMail.SentOn : p_objMail.ReceivedDateTime != DateTime.MinValue ? p_objMail.ReceivedDateTime : DateTime.Now;
			string l_strMime = s_objFromLine.Replace(s_objLatin1.GetString(p_bytMime).Replace("\r\n", "\n"), ">$1").TrimEnd('\n');
			return "From " + l_strSender + " " + l_dtDate.ToString("ddd MMM d HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\n" + l_strMime + "\n\n";
		}

		public override void Release()
		{
		}
	}
}
