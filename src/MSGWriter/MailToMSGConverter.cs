/*
 * Converts one mail item into an Outlook MSG file on disk, by one of two routes.
 * SaveMailUsingAspose loads the item's EML file with Aspose.Email, overwrites its recipients,
 * body, flags and MAPI properties from the Mail object in SetProperties, and saves a Unicode MSG.
 * SaveMail hands the conversion to the Methods helper instead. Both routes validate the
 * parameters, clean the file name and may shorten an over-long path, and they raise
 * eOnLongPathToExport when the saved name differs from the requested one. The helper's drive-full
 * signal is relayed through eDriveFullInfo, and the Aspose save paths pick a free file name and
 * write under one shared lock.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using TORTEZA.SysMessagingItems;
using MailBee.Mime;
using MailBee.Outlook;
using MSGWriter;

namespace MSGWriter
{
  internal class MailToMSGConverter
  {
    /// <summary>
    /// Takes no arguments. Raised when the helper reports a full drive, and when the Aspose route
    /// catches an IOException with one of its drive-full codes.
    /// </summary>
    public delegate void ExportDriveFullInfo();

    /// <summary>
    /// Holds the subscribers and is null when there are none, so each call site checks it for null
    /// before invoking it.
    /// </summary>
    private ExportDriveFullInfo m_DriveFullInfoHandler;

    /// <summary>
    /// The add and remove accessors update the handler list without a lock. Each reads the current
    /// delegate, builds the new combined list, and publishes it with Interlocked.CompareExchange
    /// only if the field still holds what was read. If another thread changed it in between, the
    /// loop retries with the newer value, so no concurrent subscribe or unsubscribe is lost.
    /// </summary>
    public event ExportDriveFullInfo eDriveFullInfo
    {
      add
      {
        ExportDriveFullInfo exportDriveFullInfo = this.m_DriveFullInfoHandler;
        ExportDriveFullInfo exportDriveFullInfo2;
        do
        {
          exportDriveFullInfo2 = exportDriveFullInfo;
          ExportDriveFullInfo value2 = (ExportDriveFullInfo) Delegate.Combine(exportDriveFullInfo2, value);
          exportDriveFullInfo = System.Threading.Interlocked.CompareExchange(ref this.m_DriveFullInfoHandler, value2, exportDriveFullInfo2);
        }
        while (exportDriveFullInfo != exportDriveFullInfo2);
      }
      remove
      {
        ExportDriveFullInfo exportDriveFullInfo = this.m_DriveFullInfoHandler;
        ExportDriveFullInfo exportDriveFullInfo2;
        do
        {
          exportDriveFullInfo2 = exportDriveFullInfo;
          // Delegate.Remove leaves the list unchanged when the handler is not in it, and returns
          // null when the last handler is removed.
          ExportDriveFullInfo value2 = (ExportDriveFullInfo) Delegate.Remove(exportDriveFullInfo2, value);
          exportDriveFullInfo = System.Threading.Interlocked.CompareExchange(ref this.m_DriveFullInfoHandler, value2, exportDriveFullInfo2);
        }
        while (exportDriveFullInfo != exportDriveFullInfo2);
      }
    }

    /// <summary>
    /// Receives an ExportFileInfo that pairs the requested path (OriginalFileName) with the path
    /// actually written (ChangedFileName).
    /// </summary>
    public delegate void ExportFileNameChanged(TORTEZA.Writer.ExportFileInfo p_objEptFileInfo);

    private ExportFileNameChanged m_LongPathHandler;

    /// <summary>
    /// Raised only after a successful save whose path was shortened by
    /// GetShortFilePathIfExceedsLongPath. It uses the same compare-and-swap accessors as
    /// eDriveFullInfo.
    /// </summary>
    public event ExportFileNameChanged eOnLongPathToExport
    {
      add
      {
        ExportFileNameChanged eOnLongPathToExport = this.m_LongPathHandler;
        ExportFileNameChanged eOnLongPathToExport2;
        do
        {
          eOnLongPathToExport2 = eOnLongPathToExport;
          ExportFileNameChanged value2 = (ExportFileNameChanged) Delegate.Combine(eOnLongPathToExport2, value);
          eOnLongPathToExport = System.Threading.Interlocked.CompareExchange(ref this.m_LongPathHandler, value2, eOnLongPathToExport2);
        }
        while (eOnLongPathToExport != eOnLongPathToExport2);
      }
      remove
      {
        ExportFileNameChanged eOnLongPathToExport = this.m_LongPathHandler;
        ExportFileNameChanged eOnLongPathToExport2;
        do
        {
          eOnLongPathToExport2 = eOnLongPathToExport;
          ExportFileNameChanged value2 = (ExportFileNameChanged) Delegate.Remove(eOnLongPathToExport2, value);
          eOnLongPathToExport = System.Threading.Interlocked.CompareExchange(ref this.m_LongPathHandler, value2, eOnLongPathToExport2);
        }
        while (eOnLongPathToExport != eOnLongPathToExport2);
      }
    }

    /// <summary>
    /// The constructor sets this to true, and SaveMail overwrites it with the caller's value on
    /// every call before passing it to the helper.
    /// </summary>
    public bool m_diskFullInfo;

    /// <summary>
    /// Guards both the choice of a non-colliding file name and the write, so that two saves on this
    /// instance cannot pick the same path between the existence check and the save. It belongs to
    /// the instance, so separate converter instances do not share it.
    /// </summary>
    private object _LockExport;

    internal static string m_CreateParam_DestPath;

    /// <summary>
    /// Stays null if the constructor fails. Later save calls then throw inside their own try
    /// blocks, and the error is logged and false returned.
    /// </summary>
    private Methods objMethods;

    /// <summary>
    /// Static, so it is shared by every instance. When it is set, SaveMailUsingAspose skips one
    /// conversion and clears it again.
    /// </summary>
    internal static bool m_ExportFaildDueToDriveFullError;

    /// <summary>
    /// Any failure here is logged and not thrown, so construction always completes, although
    /// objMethods may be left null.
    /// </summary>
    public MailToMSGConverter()
    {
      this.m_diskFullInfo = true;
      this._LockExport = new object();
      this.objMethods = (Methods) null;
      try
      {
        log4net.Config.XmlConfigurator.Configure();
        this.objMethods = new Methods();
        // Subscribing here relays the helper's drive-full notification to this class's own
        // subscribers.
        this.objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(this.objMethods_eDriveFullInfo);
        // The MailBee license key is required by MsgConvert, which ModifyMSGProperties uses.
        MsgConvert.LicenseKey = MessageClass.RegKey;
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->MailToMSGConverter :: ", ex);
        MessageClass.ObjLogger.Error((object) " StackTrace:: " + ex.StackTrace);
      }
    }

    /// <summary>
    /// Exceptions thrown by subscribers are logged and swallowed, so they never travel back into
    /// the helper that raised the notification.
    /// </summary>
    private void objMethods_eDriveFullInfo()
    {
      try
      {
        if (this.m_DriveFullInfoHandler == null)
          return;
        this.m_DriveFullInfoHandler();
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
        MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
      }
    }

    /// <summary>
    /// Returns true only when convertMailToMSG_2 saved a file. The out values stay null when the
    /// space check throws or the drive-full flag is set, because conversion is then skipped. Any
    /// exception is logged and gives false.
    /// </summary>
    internal bool SaveMailUsingAspose(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, bool p_DiskFullInfo, out string OriginalPath)
    {
      bool flag = false;
      FileNameChanged = false;
      p_DiskFullInfo = false;
      SavedFilePath = (string) null;
      OriginalPath = (string) null;
      try
      {
        // The mail's Size is passed as the space needed. The cast to Mail throws
        // InvalidCastException for any other item type, which ends in the catch below with false.
        this.objMethods.checkIfMinimumSpaceAvailableAtDestination(ObjParams.DestinationFolderPath, ((Mail) ObjParams.objGenericMsgItem).Size);
        if (!MailToMSGConverter.m_ExportFaildDueToDriveFullError)
          flag = this.convertMailToMSG_2(ObjParams, out SavedFilePath, out FileNameChanged, out OriginalPath);
        // The flag is cleared whether or not conversion ran, so a drive-full flag blocks at most
        // one attempt.
        MailToMSGConverter.m_ExportFaildDueToDriveFullError = false;
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->SaveMailUsingAspose :: ", ex);
        MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
      }
      return flag;
    }

    /// <summary>
    /// Builds the target path, shortens it if needed, makes it unique, loads the EML, applies
    /// SetProperties and saves a Unicode MSG. A drive-full IOException waits 30 seconds and calls
    /// this method again with the same parameters. Any other IOException goes to RetryIfIOError. A
    /// Win32-device exception falls back to a numbered file name. The finally block disposes both
    /// Aspose objects on every path, the early return included.
    /// </summary>
    private bool convertMailToMSG_2(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, out string OriginalPath)
    {
      bool result = false;
      string destinationFilePath = null;
      SavedFilePath = (string) null;
      bool flag = false;
      FileNameChanged = false;
      Aspose.Email.MailMessage mailMessage = (Aspose.Email.MailMessage) null;
      OriginalPath = (string) null;
      Aspose.Email.Mapi.MapiMessage mapiMessage = (Aspose.Email.Mapi.MapiMessage) null;
      try
      {
        try
        {
          if (!this.objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem))
            return result;
          // The cleaned name is written back into ObjParams, so the recursive retry and the
          // OriginalFileName built later both use the cleaned name.
          ObjParams.DestinationFileNameWithoutExtension = this.objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
          // The demo settings are static on MessageClass, so they stay in force for all later
          // exports in the process.
          if (ObjParams.demoLimitationDetails != null)
          {
            MessageClass.DEMO_HTML_TEXT = ObjParams.demoLimitationDetails.HTMLDEMOTEXT;
            MessageClass.IsDemoVersion = ObjParams.demoLimitationDetails.IS_DEMO_VERSION;
          }
          string path1 = ObjParams.DestinationFolderPath;
          char[] trimChars = new char[1]{ '\\' };
          // Trailing backslashes are trimmed so that exactly one separator joins folder and name;
          // for example, folder "D:\Out\" and name "Report" give "D:\Out\Report" followed by
          // MessageClass.FileExtension.
          destinationFilePath = path1.TrimEnd(trimChars) + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
          // OriginalPath keeps the path as it was before shortening or de-duplication.
          OriginalPath = destinationFilePath;
          // flag comes back true when the path was replaced by a shorter one. It feeds
          // FileNameChanged and decides whether the long-path event is raised.
          destinationFilePath = this.objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, destinationFilePath, false, out flag);
          FileNameChanged = flag;
          bool lockTaken = false;
          try
          {
            // lockTaken is set true only once the lock is held, so the finally block releases it
            // only when it was actually acquired.
            Monitor.Enter(this._LockExport, ref lockTaken);
            // The uniqueness check runs inside the lock together with the save that follows, so no
            // other save on this instance can take the same name in between.
            destinationFilePath = this.objMethods.GetNewFilePathIfFileAlreadyExists(destinationFilePath);
            // The content comes from the Mail's EML file. SetProperties then replaces chosen
            // fields with values from the Mail object.
            mailMessage = Aspose.Email.MailMessage.Load(((Mail) ObjParams.objGenericMsgItem).m_strEMLFilePath, (Aspose.Email.LoadOptions) new Aspose.Email.EmlLoadOptions());
            mapiMessage = this.SetProperties(ref mailMessage, ObjParams.objGenericMsgItem);
            mapiMessage.Save(destinationFilePath, Aspose.Email.SaveOptions.DefaultMsgUnicode);
            SavedFilePath = destinationFilePath;
            result = true;
          }
          finally
          {
            if (lockTaken)
              Monitor.Exit(this._LockExport);
          }
          // The non-short-circuit & evaluates both operands. The event fires only when the path
          // was shortened and the save succeeded, and OriginalFileName is rebuilt with the same
          // formula used for OriginalPath.
          if (flag & result)
          {
            TORTEZA.Writer.ExportFileInfo pObjFileInfo = new TORTEZA.Writer.ExportFileInfo();
            pObjFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
            pObjFileInfo.ChangedFileName = destinationFilePath;
            if (this.m_LongPathHandler != null)
              this.m_LongPathHandler(pObjFileInfo);
          }
        }
        catch (IOException ex1)
        {
          bool flag1 = true;
          // Masking with 0xFFFF keeps the low 16 bits of the HRESULT, where a Win32-derived
          // HRESULT carries its Win32 error code. The two values tested next are the ones this
          // method handles as a full drive.
          int num = Marshal.GetHRForException((Exception) ex1) & (int) ushort.MaxValue;
          if (num == 39 || num == 112)
          {
            if (this.m_DriveFullInfoHandler != null)
              this.m_DriveFullInfoHandler();
            // After raising the drive-full event, the method waits 30 seconds and repeats the
            // whole conversion. This repeats for as long as each attempt fails with one of these
            // codes, and the recursive call's results replace every out value.
            Thread.Sleep(30000);
            result = this.convertMailToMSG_2(ObjParams, out SavedFilePath, out FileNameChanged, out OriginalPath);
            flag1 = false;
          }
          // Any other IOException is handed to RetryIfIOError. That method reloads the EML and
          // saves it without the SetProperties changes.
          if (flag1)
            result = this.RetryIfIOError(destinationFilePath, (Mail) ObjParams.objGenericMsgItem, out SavedFilePath);
        }
        catch (Exception ex)
        {
          int num = 1;
          // Only this exact exception message triggers the numbered-name fallback. Every other
          // exception is logged and leaves result false.
          if (ex.Message.Contains("FileStream will not open Win32 devices such as disk partitions and tape drives. Avoid use of"))
          {
            // Tries "Report(1)", then "Report(2)" and so on, each with the extension, until no
            // file exists at that path. The folder is not trimmed here and the path is not
            // shortened.
            do
            {
              destinationFilePath = ObjParams.DestinationFolderPath + "\\" + ObjParams.DestinationFileNameWithoutExtension + "(" + (object) num + ")" + MessageClass.FileExtension;
              ++num;
            }
            while (System.IO.File.Exists(destinationFilePath));
            try
            {
              // The MapiMessage built before the failure is saved again under the new name. Any
              // exception here is logged and leaves result false.
              mapiMessage.Save(destinationFilePath, Aspose.Email.SaveOptions.DefaultMsgUnicode);
              SavedFilePath = destinationFilePath;
              result = true;
            }
            catch (Exception ex1)
            {
              MessageClass.ObjLogger.Error((object) "MailToMSGConverter->convertMailToMSG_2 :: ", ex1);
            }
          }
          else
          {
            MessageClass.ObjLogger.Error((object) "MailToMSGConverter->convertMailToMSG_2 :: ", ex);
            MessageClass.ObjLogger.Error((object) ("Stack Strace :: " + ex.StackTrace));
          }
        }
        return result;
      }
      finally
      {
        if (mailMessage != null)
          mailMessage.Dispose();
        if (mapiMessage != null)
          ((Aspose.Email.Mapi.MapiMessageItemBase) mapiMessage).Dispose();
      }
    }

    /// <summary>
    /// Reloads the EML and makes up to 10 save attempts, each one under the export lock with a
    /// freshly de-duplicated name. An IOException is retried silently and other exceptions are
    /// logged, but both use up an attempt, and there is no delay between tries. On failure pPath
    /// stays "" and false is returned.
    /// </summary>
    internal bool RetryIfIOError(string DestinationFilePath, Mail pGenericMsgItem, out string pPath)
    {
      bool flag = false;
      pPath = "";
      try
      {
        Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(pGenericMsgItem.m_strEMLFilePath, (Aspose.Email.LoadOptions) new Aspose.Email.EmlLoadOptions());
        int num = 0;
        // For example, if the first three saves throw IOException and the fourth succeeds, num is
        // 3 when the loop breaks and the method returns true.
        while (num < 10)
        {
          try
          {
            bool lockTaken = false;
            try
            {
              Monitor.Enter(this._LockExport, ref lockTaken);
              DestinationFilePath = this.objMethods.GetNewFilePathIfFileAlreadyExists(DestinationFilePath);
              mailMessage.Save(DestinationFilePath, Aspose.Email.SaveOptions.DefaultMsgUnicode);
              pPath = DestinationFilePath;
              flag = true;
              // The break leaves from inside the try, and the finally block still releases the
              // lock before the loop exits.
              break;
            }
            finally
            {
              if (lockTaken)
                Monitor.Exit(this._LockExport);
            }
          }
          catch (IOException)
          {
          }
          catch (Exception ex)
          {
            MessageClass.ObjLogger.Error((object) "MailToMSGConverter->RetryIfIOError :: ", ex);
            MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
          }
          ++num;
        }
        // The logged path is the last one attempted, after any de-duplication.
        if (!flag)
          MessageClass.ObjLogger.Error((object) ("*** Failed Export : Mail***** " + DestinationFilePath));
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->RetryIfIOError :: ", ex);
        MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
      }
      return flag;
    }

    /// <summary>
    /// Copies values from the Mail onto the loaded MailMessage, converts it to a MapiMessage, and
    /// then sets MAPI-only properties. Recipient, importance, sensitivity, sender, body, Reply-To
    /// and each attachment have their own try, so one failure does not stop the rest. A failure in
    /// the unguarded steps jumps to the outer catch, and the method returns whatever mapiMessage
    /// holds then, which is null if the conversion had not run.
    /// </summary>
    private Aspose.Email.Mapi.MapiMessage SetProperties(ref Aspose.Email.MailMessage mailMsg, GenericMessageItem genericMessageItem)
    {
      string[] strArray1 = new string[1]{ ";" };
      Aspose.Email.Mapi.MapiMessage mapiMessage = (Aspose.Email.Mapi.MapiMessage) null;
      Aspose.Email.Mapi.MapiProperty mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
      Aspose.Email.MailAddress mailAddress = (Aspose.Email.MailAddress) null;
      try
      {
        try
        {
          ((Collection<Aspose.Email.MailAddress>) mailMsg.To).Clear();
          // The To list loaded from the EML is cleared and rebuilt from the Mail; a single-space
          // entry is added when the Mail has no To. An exception part-way through leaves the
          // addresses added so far and is ignored.
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).To))
          {
            foreach (string address in ((Mail) genericMessageItem).To.Split(strArray1, StringSplitOptions.RemoveEmptyEntries))
              mailMsg.To.Add(new Aspose.Email.MailAddress(address, true));
          }
          else
            mailMsg.To.Add(" ");
        }
        catch (Exception)
        {
        }
        // CC and BCC follow the same clear-and-rebuild rule as To.
        try
        {
          ((Collection<Aspose.Email.MailAddress>) mailMsg.CC).Clear();
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).CC))
          {
            foreach (string address in ((Mail) genericMessageItem).CC.Split(strArray1, StringSplitOptions.RemoveEmptyEntries))
              mailMsg.CC.Add(new Aspose.Email.MailAddress(address, true));
          }
          else
            mailMsg.CC.Add(" ");
        }
        catch (Exception)
        {
        }
        try
        {
          ((Collection<Aspose.Email.MailAddress>) mailMsg.Bcc).Clear();
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).BCC))
          {
            foreach (string address in ((Mail) genericMessageItem).BCC.Split(strArray1, StringSplitOptions.RemoveEmptyEntries))
              mailMsg.Bcc.Add(new Aspose.Email.MailAddress(address, true));
          }
          else
            mailMsg.Bcc.Add(" ");
        }
        catch (Exception)
        {
        }
        try
        {
          // An Importance value outside these three cases leaves the priority loaded from the EML
          // unchanged.
          switch (((Mail) genericMessageItem).Importance)
          {
            case Importance.Low:
              mailMsg.Priority = Aspose.Email.MailPriority.Low;
              break;
            case Importance.Normal:
              mailMsg.Priority = Aspose.Email.MailPriority.Normal;
              break;
            case Importance.High:
              mailMsg.Priority = Aspose.Email.MailPriority.High;
              break;
          }
        }
        catch (Exception ex)
        {
          MessageClass.ObjLogger.Error((object) "MailToMSGConverter->set Importance  :: ", ex);
        }
        try
        {
          // Confidential maps to CompanyConfidential. Any other value leaves the sensitivity from
          // the EML unchanged.
          switch (((Mail) genericMessageItem).Sensitivity)
          {
            case Sensitivity.Normal:
              mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Normal;
              break;
            case Sensitivity.Personal:
              mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Personal;
              break;
            case Sensitivity.Private:
              mailMsg.Sensitivity = Aspose.Email.MailSensitivity.Private;
              break;
            case Sensitivity.Confidential:
              mailMsg.Sensitivity = Aspose.Email.MailSensitivity.CompanyConfidential;
              break;
          }
        }
        catch (Exception ex)
        {
          MessageClass.ObjLogger.Error((object) "MailToMSGConverter->set Importance  :: ", ex);
        }
        try
        {
          // The sender address is used only when it contains "@", paired with the display name
          // when that name is not empty. Otherwise a non-null SenderName is itself parsed as the
          // address. If neither case applies, From keeps the value from the EML.
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).SenderEmailAddress) && ((Mail) genericMessageItem).SenderEmailAddress.Contains("@"))
          {
            if (((Mail) genericMessageItem).SenderName != "" && ((Mail) genericMessageItem).SenderEmailAddress != "")
              mailAddress = new Aspose.Email.MailAddress(((Mail) genericMessageItem).SenderEmailAddress, ((Mail) genericMessageItem).SenderName);
            else
              mailAddress = new Aspose.Email.MailAddress(((Mail) genericMessageItem).SenderEmailAddress);
          }
          else if (((Mail) genericMessageItem).SenderName != null)
            mailAddress = new Aspose.Email.MailAddress(((Mail) genericMessageItem).SenderName, true);
          if (mailAddress != null)
            mailMsg.From = mailAddress;
        }
        catch (Exception ex)
        {
          MessageClass.ObjLogger.Error((object) ((object) ex + "Problem while setting FROM in Messaging Helper"));
        }
        try
        {
          // The HTML body takes priority over the plain body, and both fields are cleared first so
          // no EML content stays behind. In the HTML case Body receives the HTML text as well. If
          // both are empty, the EML body is kept.
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).HTMLBody))
          {
            mailMsg.Body = string.Empty;
            mailMsg.HtmlBody = string.Empty;
            mailMsg.IsBodyHtml = true;
            mailMsg.HtmlBody = ((Mail) genericMessageItem).HTMLBody;
            mailMsg.Body = ((Mail) genericMessageItem).HTMLBody;
          }
          else if (!string.IsNullOrEmpty(((Mail) genericMessageItem).Body))
          {
            mailMsg.Body = string.Empty;
            mailMsg.HtmlBody = string.Empty;
            mailMsg.IsBodyHtml = false;
            mailMsg.Body = ((Mail) genericMessageItem).Body;
          }
        }
        catch (Exception ex)
        {
          MessageClass.ObjLogger.Error((object) "MailToMSGConverter-> SetProperties  :: ", ex);
          MessageClass.ObjLogger.Error((object) ("Stack Strace :: " + ex.StackTrace));
        }
        // Unlike the recipients, the subject from the EML wins; the Mail's subject is used only
        // when the EML has none.
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).Subject) && string.IsNullOrEmpty(mailMsg.Subject))
          mailMsg.Subject = ((Mail) genericMessageItem).Subject;
        try
        {
          // The header text is split on CR and LF separately, with empty entries removed, so a
          // CRLF pair gives no blank lines. Each line containing "reply-to:" in any case, but not
          // "in-reply-to:", replaces the whole ReplyToList with that full line, label included.
          // The last matching line therefore wins.
          string str1 = "\r\n";
          string str2 = "Reply-To:";
          string str3 = "In-Reply-To:";
          char[] chArray = str1.ToCharArray();
          if (!string.IsNullOrEmpty(((Mail) genericMessageItem).TransportMessageHeader))
          {
            foreach (string str4 in ((Mail) genericMessageItem).TransportMessageHeader.Split(chArray, StringSplitOptions.RemoveEmptyEntries))
            {
              if (!string.IsNullOrEmpty(str4) && str4.ToLower().Contains(str2.ToLower()) && !str4.ToLower().Contains(str3.ToLower()))
              {
                ((Collection<Aspose.Email.MailAddress>) mailMsg.ReplyToList).Clear();
                mailMsg.ReplyToList.Add(str4);
              }
            }
          }
        }
        catch (Exception)
        {
        }
        // For each hidden attachment that is not embedded, the first linked resource whose
        // content-type name equals the attachment's file name is found. Occurrences of the
        // attachment's ContentID in HtmlBody are then replaced with that resource's ContentId.
        // Because this runs after the body was set, it rewrites the Mail's HTML, and a failure on
        // one attachment is ignored.
        if (((GenericMessageItem) (Mail) genericMessageItem).Attachments != null && ((GenericMessageItem) (Mail) genericMessageItem).Attachments.Count > 0)
        {
          for (int index = 0; index < ((GenericMessageItem) (Mail) genericMessageItem).Attachments.Count; ++index)
          {
            try
            {
              TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment) ((GenericMessageItem) (Mail) genericMessageItem).Attachments[index];
              if (attachment.Hidden && !attachment.IsEmbeded)
              {
                for (int index1 = 0; index1 < ((Collection<Aspose.Email.LinkedResource>) mailMsg.LinkedResources).Count; ++index1)
                {
                  Aspose.Email.LinkedResource linkedResource = ((Collection<Aspose.Email.LinkedResource>) mailMsg.LinkedResources)[index1];
                  if (attachment.FileName.Equals(((Aspose.Email.AttachmentBase) linkedResource).ContentType.Name))
                  {
                    ((Aspose.Email.AttachmentBase) ((Collection<Aspose.Email.LinkedResource>) mailMsg.LinkedResources)[index1]).ContentId = ((Aspose.Email.AttachmentBase) linkedResource).ContentId;
                    mailMsg.HtmlBody = mailMsg.HtmlBody.Replace(attachment.ContentID, ((Aspose.Email.AttachmentBase) ((Collection<Aspose.Email.LinkedResource>) mailMsg.LinkedResources)[index1]).ContentId);
                    break;
                  }
                }
              }
            }
            catch (Exception)
            {
            }
          }
        }
        // Every MailMessage edit has to come before this conversion; the properties below are set
        // directly on the MAPI object.
        mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMsg, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).TransportMessageHeader))
        {
          // The transport headers are stored as UTF-16 bytes.
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).TransportMessageHeader));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
        }
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).SentOnBehalfOfEmailAddress))
          mapiMessage.SentRepresentingEmailAddress = ((Mail) genericMessageItem).SentOnBehalfOfEmailAddress;
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).SentOnBehalfOfName))
          mapiMessage.SentRepresentingName = ((Mail) genericMessageItem).SentOnBehalfOfName;
        // DateTime.MinValue and MaxValue are treated as meaning no time was set, and the property
        // is skipped.
        if (((Mail) genericMessageItem).CreationTime != DateTime.MinValue && ((Mail) genericMessageItem).CreationTime != DateTime.MaxValue)
        {
          // The value is stored as the 8-byte FILETIME that convertDateTime produces.
          Aspose.Email.Mapi.MapiProperty mapiProperty1 = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, MailToMSGConverter.convertDateTime(((Mail) genericMessageItem).CreationTime));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty1);
          mapiProperty1 = (Aspose.Email.Mapi.MapiProperty) null;
        }
        if (((Mail) genericMessageItem).LastModificationTime != DateTime.MinValue && ((Mail) genericMessageItem).LastModificationTime != DateTime.MaxValue)
        {
          Aspose.Email.Mapi.MapiProperty mapiProperty1 = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, MailToMSGConverter.convertDateTime(((Mail) genericMessageItem).LastModificationTime));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty1);
          mapiProperty1 = (Aspose.Email.Mapi.MapiProperty) null;
        }
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).Categories))
        {
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).Categories));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
        }
        // The categories are also written as a multi-valued Unicode named property called
        // "Keywords" under the given GUID, split on ";". For example "Red;Blue" gives
        // ["Red","Blue"]. Because empty entries are kept, "Red;" gives a second, empty value.
        if (!string.IsNullOrEmpty(((Mail) genericMessageItem).Categories))
        {
          Aspose.Email.Mapi.MapiNamedPropertyMappingStorage mappingStorage = ((Aspose.Email.Mapi.MapiMessageItemBase) mapiMessage).NamedPropertyMapping;
          Guid guid = new Guid("00020329-0000-0000-C000-000000000046");
          // Asks the message's mapping storage for a property id that is not yet in use, so the
          // new named property does not collide with existing ones.
          long availablePropertyId = mappingStorage.GetNextAvailablePropertyId(Aspose.Email.Mapi.MapiPropertyType.PT_MV_UNICODE);
          string categories = ((Mail) genericMessageItem).Categories;
          char[] chArray = new char[1]{ ';' };
          string[] strArray2 = categories.Split(chArray);
          Aspose.Email.Mapi.MapiProperty mapiProperty1 = new Aspose.Email.Mapi.MapiProperty(availablePropertyId, (System.Collections.IList) strArray2);
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty1);
          mappingStorage.AddNamedPropertyMapping(mapiProperty1, "Keywords", guid);
          mapiProperty1 = (Aspose.Email.Mapi.MapiProperty) null;
          mappingStorage = (Aspose.Email.Mapi.MapiNamedPropertyMappingStorage) null;
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).Categories));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).Categories));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).Categories));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
          // The same UTF-16 bytes are also written under PR_KEYWORD_W.
          mapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD_W, System.Text.Encoding.Unicode.GetBytes(((Mail) genericMessageItem).Categories));
          ((Aspose.Email.Mapi.MapiPropertyContainer) mapiMessage).SetProperty(mapiProperty);
          mapiProperty = (Aspose.Email.Mapi.MapiProperty) null;
        }
        // A follow-up flag is written only when FlagRequest is non-null. The start date stays
        // default(DateTime), that is DateTime.MinValue, when FlagStartBy has no value, and the due
        // date is passed as it is.
        if (((Mail) genericMessageItem).FlagRequest != null)
        {
          DateTime dateTime1 = new DateTime();
          DateTime dateTime2 = new DateTime();
          if (((Mail) genericMessageItem).FlagStartBy.HasValue)
            dateTime1 = ((Mail) genericMessageItem).FlagStartBy.Value;
          dateTime2 = ((Mail) genericMessageItem).FlagDueBy;
          Aspose.Email.Mapi.FollowUpOptions FollowUpOptions = new Aspose.Email.Mapi.FollowUpOptions(((Mail) genericMessageItem).FlagRequest, dateTime1, dateTime2);
          Aspose.Email.Mapi.FollowUpManager.SetOptions(mapiMessage, FollowUpOptions);
        }
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter-> SetProperties  :: ", ex);
        MessageClass.ObjLogger.Error((object) ("Stack Strace :: " + ex.StackTrace));
      }
      return mapiMessage;
    }

    /// <summary>
    /// ToFileTime treats Local and Unspecified values as local time and converts them to UTC
    /// 100-nanosecond ticks. Each mask then picks out one byte and shifts it down, least
    /// significant byte first. For example, 0x0102 becomes {0x02, 0x01, 0, 0, 0, 0, 0, 0}. The top
    /// byte uses an unsigned shift so that no sign bits are carried in, and dates that cannot be
    /// shown as a file time make ToFileTime throw ArgumentOutOfRangeException.
    /// </summary>
    private static byte[] convertDateTime(DateTime dateTime)
    {
      long num = dateTime.ToFileTime();
      return new byte[8]{ (byte) (num & (long) byte.MaxValue), (byte) ((num & 65280L) >> 8), (byte) ((num & 16711680L) >> 16), (byte) ((num & 4278190080L) >> 24), (byte) ((num & 1095216660480L) >> 32), (byte) ((num & 280375465082880L) >> 40), (byte) ((num & 71776119061217280L) >> 48), (byte) ((ulong) num >> 56) };
    }

    /// <summary>
    /// The helper-based route. The caller's disk-full setting is stored in m_diskFullInfo before
    /// conversion so that convertMailToMSG can pass it on. Any exception is logged and gives false.
    /// </summary>
    internal bool SaveMail(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, bool p_DiskFullInfo)
    {
      bool result = false;
      SavedFilePath = (string) null;
      FileNameChanged = false;
      this.m_diskFullInfo = p_DiskFullInfo;
      try
      {
        result = this.convertMailToMSG(ObjParams, out SavedFilePath, out FileNameChanged);
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->SaveMail :: ", ex);
        MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
      }
      finally
      {
        ObjParams = (TORTEZA.Writer.CreateParams) null;
      }
      return result;
    }

    /// <summary>
    /// Rewrites an existing MSG through MailBee. It reads the file into a MailMessage, sets the
    /// Received header to ReceivedDateTime formatted with Convert.ToString under the current
    /// culture, and sets DateSent to SentOn. The file is deleted before it is written again, so if
    /// the write fails no file is left at that path. Errors are logged, not thrown.
    /// </summary>
    private void ModifyMSGProperties(string SavedFilePath, TORTEZA.Writer.CreateParams ObjParams)
    {
      MailMessage mailMessage = new MailMessage();
      Mail mail = (Mail) null;
      MsgConvert msgConvert = new MsgConvert();
      try
      {
        mail = (Mail) ObjParams.objGenericMsgItem;
        mailMessage = msgConvert.MsgToMailMessage(SavedFilePath);
        mailMessage.Headers["Received"] = Convert.ToString(mail.ReceivedDateTime);
        mailMessage.DateSent = mail.SentOn;
        if (System.IO.File.Exists(SavedFilePath))
          System.IO.File.Delete(SavedFilePath);
        msgConvert.MailMessageToMsg(mailMessage, SavedFilePath);
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter-> == ModifyMSGProperties  :: ", ex);
        MessageClass.ObjLogger.Error((object) (" StackTrace:: " + ex.StackTrace));
      }
    }

    /// <summary>
    /// Builds and may shorten the path just as convertMailToMSG_2 does, then tries
    /// CheckEmbededAttachment first and treats a true result as success. Otherwise ConvertEmlToMSG
    /// runs and may change emlFilePath through ref. SavedFilePath receives the final path whether
    /// or not conversion succeeded, and stays null only when an exception escapes.
    /// </summary>
    private bool convertMailToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged)
    {
      bool flag = false;
      string emlFilePath = null;
      SavedFilePath = (string) null;
      bool SkipLongPath = false;
      FileNameChanged = false;
      try
      {
        if (!this.objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem))
          return false;
        ObjParams.DestinationFileNameWithoutExtension = this.objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
        if (ObjParams.demoLimitationDetails != null)
        {
          MessageClass.DEMO_HTML_TEXT = ObjParams.demoLimitationDetails.HTMLDEMOTEXT;
          MessageClass.IsDemoVersion = ObjParams.demoLimitationDetails.IS_DEMO_VERSION;
        }
        string path1 = ObjParams.DestinationFolderPath;
        char[] trimChars = new char[1]{ '\\' };
        emlFilePath = path1.TrimEnd(trimChars) + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
        emlFilePath = this.objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, emlFilePath, false, out SkipLongPath);
        FileNameChanged = SkipLongPath;
        if (this.objMethods.CheckEmbededAttachment(((Mail) ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, emlFilePath, this.m_diskFullInfo))
          flag = true;
        else
          flag = this.objMethods.ConvertEmlToMSG(((Mail) ObjParams.objGenericMsgItem).m_strEMLFilePath, ref emlFilePath, this.m_diskFullInfo);
        // A single second attempt is made only when the first failed, the path is still long, and
        // a short folder is available. The true third argument asks the helper to shorten the path
        // this time.
        if (!flag && this.objMethods.IsLongFilePath(emlFilePath) && !string.IsNullOrEmpty(ObjParams.ShortFolderPath))
        {
          emlFilePath = this.objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, emlFilePath, true, out SkipLongPath);
          FileNameChanged = SkipLongPath;
          flag = this.objMethods.CheckEmbededAttachment(((Mail) ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, emlFilePath, this.m_diskFullInfo) ? true : this.objMethods.ConvertEmlToMSG(((Mail) ObjParams.objGenericMsgItem).m_strEMLFilePath, ref emlFilePath, this.m_diskFullInfo);
        }
        // SkipLongPath reflects the last shortening call, so the event reports the path that was
        // shortened on either attempt.
        if (SkipLongPath & flag)
        {
          TORTEZA.Writer.ExportFileInfo pObjFileInfo = new TORTEZA.Writer.ExportFileInfo();
          pObjFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
          pObjFileInfo.ChangedFileName = emlFilePath;
          if (this.m_LongPathHandler != null)
            this.m_LongPathHandler(pObjFileInfo);
        }
        SavedFilePath = emlFilePath;
        return flag;
      }
      catch (Exception ex)
      {
        MessageClass.ObjLogger.Error((object) "MailToMSGConverter->convertMailToMSG :: ", ex);
        MessageClass.ObjLogger.Error((object) ("Stack Strace :: " + ex.StackTrace));
      }
      finally
      {
        ObjParams = (TORTEZA.Writer.CreateParams) null;
        emlFilePath = (string) null;
      }
      return flag;
    }
  }
}
