using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExportModule.Presenter;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysComboBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule.UserControls
{
    /// <summary>
    /// The export form: the selected items of a folder go, in the chosen format, to the chosen destination folder.
    /// "Settings" opens the export settings of the format; "Export" runs the export engine and tells how many items were exported and how many failed.
    /// Into a live mailbox (Exchange, Office 365) the destination is the mailbox, which must pass the user check first.
    /// </summary>
    public class ExportOptionView : Form
    {
        /// <summary>The format of the export (or of the user check) running or last run.</summary>
        public static Settings.ExportAs ExpAs;

        private readonly Folder m_objFolder;
        private readonly IList<GenericMessageItem> m_lstItems;

        public SysComboBox sysCmbExportAs = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 47), Width = 180 };
        public SysTextBox sysTxtDestination = new SysTextBox { Location = new Point(110, 82), Width = 330, CueText = "Folder the files go to (Live Exchange: the mailbox)" };
        public SysButton sysBtnBrowse = new SysButton { Text = "Browse...", Location = new Point(450, 80), Size = new Size(80, 25) };
        /// <summary>The DOC writer's output: DOCX, DOC or RTF.</summary>
        public SysComboBox sysCmbSubType = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(390, 47), Width = 70 };
        public SysButton sysBtnSettings = new SysButton { Text = "Settings", Location = new Point(300, 45), Size = new Size(80, 25) };
        public SysButton sysBtnExport = new SysButton { Text = "Export", Location = new Point(360, 160), Size = new Size(80, 27) };
        public SysButton sysBtnClose = new SysButton { Text = "Close", Location = new Point(450, 160), Size = new Size(80, 27), DialogResult = DialogResult.Cancel };
        public SysLabel sysLblResult = new SysLabel { Location = new Point(15, 122), Size = new Size(515, 20) };

        public ExportOptionView(Folder p_objFolder, IList<GenericMessageItem> p_lstItems)
        {
            m_objFolder = p_objFolder;
            m_lstItems = p_lstItems;
            Text = "PrinoVex  Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            BackColor = Color.White;
            ClientSize = new Size(545, 200);
            Controls.AddRange(new Control[] { new SysLabel { Text = "Export " + p_lstItems.Count + " selected item(s) of " + (p_objFolder.m_strFolderName ?? p_objFolder.m_folderPath), Location = new Point(15, 15), AutoSize = true, Font = new Font(Font, FontStyle.Bold) },
                new SysLabel { Text = "Export as", Location = new Point(15, 50), AutoSize = true }, sysCmbExportAs, sysBtnSettings, sysCmbSubType,
                new SysLabel { Text = "Destination", Location = new Point(15, 85), AutoSize = true }, sysTxtDestination, sysBtnBrowse, sysLblResult, sysBtnExport, sysBtnClose });
            CancelButton = sysBtnClose;
            foreach (Settings.ExportAs l_Format in ExportEngine.Writers.Keys.OrderBy(f => f.ToString()))
                sysCmbExportAs.Items.Add(l_Format);
            sysCmbExportAs.SelectedItem = Enum.IsDefined(typeof(Settings.ExportAs), Settings.GeneralSettings.m_strSelectedExportType) ? Enum.Parse(typeof(Settings.ExportAs), Settings.GeneralSettings.m_strSelectedExportType) : null;
            if (sysCmbExportAs.SelectedIndex < 0 && sysCmbExportAs.Items.Count > 0)
                sysCmbExportAs.SelectedIndex = 0;
            sysTxtDestination.Text = Settings.GeneralSettings.m_strDestinationFolderPath;
            sysCmbSubType.Items.AddRange(new object[] { "DOCX", "DOC", "RTF" });
            sysCmbSubType.SelectedItem = Settings.GeneralSettings.m_strExpAsSubType ?? "DOCX";
            sysCmbSubType.Visible = Settings.ExportAs.DOC.Equals(sysCmbExportAs.SelectedItem);
            sysCmbExportAs.SelectedIndexChanged += (s, e) => sysCmbSubType.Visible = Settings.ExportAs.DOC.Equals(sysCmbExportAs.SelectedItem);
            sysBtnBrowse.Click += sysBtnBrowse_Click;
            sysBtnSettings.Click += sysBtnSettings_Click;
            sysBtnExport.Click += sysBtnExport_Click;
        }

        private void sysBtnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog l_objDialog = new FolderBrowserDialog { SelectedPath = sysTxtDestination.Text })
                if (l_objDialog.ShowDialog(this) == DialogResult.OK)
                    sysTxtDestination.Text = l_objDialog.SelectedPath;
        }

        private void sysBtnSettings_Click(object sender, EventArgs e)
        {
            new ExportSettings(false, sysCmbExportAs.SelectedItem.ToString()).ShowDialog(this);
        }

        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            if (sysCmbExportAs.SelectedItem == null || string.IsNullOrWhiteSpace(sysTxtDestination.Text))
            {
                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Choose the format and the destination folder.", Choice.OK);
                return;
            }
            ExpAs = (Settings.ExportAs)sysCmbExportAs.SelectedItem;
            Settings.GeneralSettings.m_strSelectedExportType = ExpAs.ToString();
            Settings.GeneralSettings.m_strDestinationFolderPath = sysTxtDestination.Text;
            Settings.GeneralSettings.m_strExpAsSubType = (string)sysCmbSubType.SelectedItem;
            try
            {
                Cursor = Cursors.WaitCursor;
                //The export runs with the saved settings of its format: the settings form, built from the XML, hands them to GeneralSettings
                Settings.GeneralSettings.m_bApplyDateFilter = Settings.GeneralSettings.m_bApplyCategories = false;
                Settings.GeneralSettings.m_strNamingConvention = string.Empty;
                using (ExportSettings l_objSettings = new ExportSettings(false, ExpAs.ToString()))
                {
                    l_objSettings.ExportBtnClicked();
                    l_objSettings.ReadAllExportSettings(ExpAs);
                }
                if (ExportEngine.MailboxFormats.Contains(ExpAs) && !MailboxValid(sysTxtDestination.Text))
                    throw new InvalidOperationException(Settings.Message.m_InvalidUser);
                ExportEngine l_objEngine = new ExportEngine(ExpAs, sysTxtDestination.Text);
                l_objEngine.Export(m_objFolder, m_lstItems);
                sysLblResult.Text = l_objEngine.Exported + " item(s) exported, " + l_objEngine.Failed + " failed.";
                Cursor = Cursors.Default;
                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, sysLblResult.Text, Choice.OK, l_objEngine.Failed == 0 ? IconType.Green : IconType.INFORMATION);
            }
            catch (Exception l_objEx)
            {
                Cursor = Cursors.Default;
                sysLblResult.Text = "The export stopped: " + l_objEx.Message;
                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, sysLblResult.Text, Choice.OK);
            }
        }

        /// <summary>The user check of the mailbox (UserValidationControlPresenter) with the administrator of the saved settings;
        /// the mailbox is row 0 of Settings.GeneralSettings.m_dtMailboxInfo, where the check puts the SMTP address it finds.</summary>
        private static bool MailboxValid(string p_strMailbox)
        {
            DataTable l_dtInfo = Settings.GeneralSettings.m_dtMailboxInfo;
            if (!l_dtInfo.Columns.Contains("User SMTP Address"))
                l_dtInfo.Columns.Add("User SMTP Address");
            l_dtInfo.Rows.Clear();
            l_dtInfo.Rows.Add();
            ExchangeUserCredentials l_objUser = (ExpAs == Settings.ExportAs.EXCHANGE ? Settings.GeneralSettings.m_objExchangeUserCredentials : Settings.GeneralSettings.m_objO365UserCredentials) ?? new ExchangeUserCredentials();
            l_objUser.SamAccountName = p_strMailbox;
            ValidateUserParam l_objParam = new ValidateUserParam();
            new UserValidationControlPresenter(l_objUser, ExpAs).ValidateUser(l_objParam);
            return l_objParam.m_blResult;
        }
    }
}
