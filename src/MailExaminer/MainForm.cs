using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ExportModule.UserControls;
using GalneVan.Widgets.BriroNex;
using TORTEZA.SysMessagingItems;

namespace MailExaminer
{
    /// <summary>The main window: the loaded folders, the list of the selected folder's items and the preview.</summary>
    public partial class MainForm : Form
    {
        private readonly TreeView m_treeFolders = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly SplitContainer m_split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
        private readonly MailsViewUserControl m_mailsView = new MailsViewUserControl(MailTable()) { Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel m_lblStatus = new ToolStripStatusLabel();
        private readonly Dictionary<string, GenericMessageItem> m_dictShownItems = new Dictionary<string, GenericMessageItem>();

        private Folder m_objShownFolder;
        private DataTable m_dtShown;

        /// <summary>The item last selected in the list (for the preview).</summary>
        public GenericMessageItem SelectedItem { get; private set; }

        public MainForm(string p_strFolder)
        {
            Text = "MailExaminer - " + Path.GetFileName((p_strFolder ?? "").TrimEnd('/', '\\'));
            Width = 1400;
            Height = 800;

            m_split.Panel1.Controls.Add(m_treeFolders);
            m_split.Panel2.Controls.Add(m_mailsView);
            Controls.Add(m_split);
            StatusStrip status = new StatusStrip();
            status.Items.Add(m_lblStatus);
            Controls.Add(status);
            InitPreview();
            InitViews();

            m_treeFolders.AfterSelect += (sender, e) => ShowLoadedFolder(e.Node.Tag as LoadedFolder);
            m_mailsView.eGetMailObject += MailsView_eGetMailObject;
            m_mailsView.evt_TopCkBoxChecked += m_mailsView.StoreCkBoxValue;
            m_mailsView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);

            if (!string.IsNullOrEmpty(p_strFolder) && Directory.Exists(p_strFolder))
                AddLoadedFolder(MailFolderLoader.Load(p_strFolder), m_treeFolders.Nodes);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //the first folder is shown once the list views are loaded: their header box is made at their load
            if (m_treeFolders.Nodes.Count > 0)
            {
                m_treeFolders.ExpandAll();
                m_treeFolders.SelectedNode = FirstNodeWithItems(m_treeFolders.Nodes) ?? m_treeFolders.Nodes[0];
                ShowLoadedFolder((LoadedFolder)m_treeFolders.SelectedNode.Tag);
            }
            m_split.SplitterDistance = 250;
            m_splitPreview.SplitterDistance = m_splitPreview.Width / 2;
        }

        private static TreeNode FirstNodeWithItems(TreeNodeCollection p_objNodes)
        {
            foreach (TreeNode node in p_objNodes)
            {
                if (((LoadedFolder)node.Tag).Mails.Count > 0)
                    return node;
                TreeNode found = FirstNodeWithItems(node.Nodes);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void AddLoadedFolder(LoadedFolder p_objLoaded, TreeNodeCollection p_objNodes)
        {
            TreeNode node = p_objNodes.Add(p_objLoaded.Folder.m_strFolderName + " (" + p_objLoaded.Mails.Count + ")");
            node.Tag = p_objLoaded;
            foreach (LoadedFolder sub in p_objLoaded.SubFolders)
                AddLoadedFolder(sub, node.Nodes);
        }

        private void ShowLoadedFolder(LoadedFolder p_objLoaded)
        {
            if (p_objLoaded != null && p_objLoaded.Folder != m_objShownFolder)
                ShowFolderItems(p_objLoaded.Folder, p_objLoaded.Mails);
        }

        /// <summary>Lists a folder's items in the list view of their kind (mails in MailsViewUserControl, the others in MainForm.Views).</summary>
        public void ShowFolderItems(Folder p_objFolder, IEnumerable p_objItems)
        {
            if (ShowItemsOfTheirKind(p_objFolder, p_objItems))
                return;
            m_objShownFolder = p_objFolder;
            m_dictShownItems.Clear();
            DataTable table = MailTable();
            foreach (object item in p_objItems)
            {
                Mail mail = item as Mail;
                if (mail == null)
                    continue;
                string strKey = mail.m_objMailID.m_strGenericID;
                m_dictShownItems[strKey] = mail;
                table.Rows.Add(false, mail.m_objMailID, mail.IsDeleted, mail.Subject, string.IsNullOrEmpty(mail.SenderName) ? mail.SenderEmailAddress : mail.SenderName,
                    mail.To, Date(mail.SentOn), Date(mail.ReceivedDateTime), mail.AttachmentCount, mail.Size, mail.MD5, mail.SHA1);
            }
            m_mailsView.ClearMailsViewUserCtrl();
            m_mailsView.UpdateCurrentFolderName(p_objFolder.m_strFolderName);
            m_dtShown = table;
            m_mailsView.AssignDataTable(table);
            m_mailsView.UpdateMailsViewUserCtrl();
            if (table.Rows.Count > 0)
                m_mailsView.SelectRow(0);
            SelectItem(table.Rows.Count > 0 ? ShownItem(table.Rows[0]["Tag"]) : null);
            m_lblStatus.Text = p_objFolder.m_folderPath + ": " + table.Rows.Count + " item(s)";
        }

        /// <summary>"Export Selected": opens the export form on the ticked items, or on the current one when none is ticked.</summary>
        private void ExportSelected(DataTable p_dtItems, object p_objCurrentID)
        {
            List<GenericMessageItem> items = new List<GenericMessageItem>();
            foreach (DataRow row in p_dtItems.Rows)
                if (row["Select All"] is bool && (bool)row["Select All"])
                    items.Add(ShownItem(row["Tag"]));
            if (items.Count == 0 && ShownItem(p_objCurrentID) != null)
                items.Add(ShownItem(p_objCurrentID));
            if (items.Count > 0)
                new ExportOptionView(m_objShownFolder, items).ShowDialog(this);
        }

        private GenericMessageItem ShownItem(object p_objID)
        {
            GenericMessageItem item;
            GenericItemID id = p_objID as GenericItemID;
            return id != null && m_dictShownItems.TryGetValue(id.m_strGenericID, out item) ? item : null;
        }

        private static object Date(DateTime p_dtValue) => p_dtValue == DateTime.MinValue ? (object)DBNull.Value : p_dtValue;

        /// <summary>The columns of the mail list; Tag holds the mail's id, Select All and Deleted are the view's own.</summary>
        private static DataTable MailTable()
        {
            DataTable table = new DataTable("Mails");
            table.Columns.Add("Select All", typeof(bool));
            table.Columns.Add("Tag", typeof(object)).ExtendedProperties["Hidden"] = true;
            table.Columns.Add("Deleted", typeof(bool)).ExtendedProperties["Hidden"] = true;
            table.Columns.Add("Subject", typeof(string));
            table.Columns.Add("From", typeof(string));
            table.Columns.Add("To", typeof(string));
            table.Columns.Add("Sent", typeof(DateTime));
            table.Columns.Add("Received", typeof(DateTime));
            table.Columns.Add("Attachments", typeof(int));
            table.Columns.Add("Size", typeof(int));
            table.Columns.Add("MD5", typeof(string));
            table.Columns.Add("SHA1", typeof(string));
            return table;
        }

        private void MailsView_eGetMailObject(object p_objMailID)
        {
            GenericMessageItem item = ShownItem(p_objMailID);
            if (item != null)
            {
                SelectItem(item);
                Mail mail = item as Mail;
                if (mail != null)
                    m_lblStatus.Text = "Selected: " + mail.Subject + " (" + mail.FileName + ")";
            }
        }
    }
}
