using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysRichTextBox;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using SysPreviewControls.UserControls;
using TORTEZA.SysMessagingItems;

namespace MailExaminer
{
    /// <summary>
    /// The list views of contacts, appointments, tasks, notes and journals in place of the mail list, and the
    /// tab pages on the right of the mail preview that show the selected item: the note (DetailNoteView), the appointment's body
    /// (NormalCalendarViewPresenter), the folder path (HierarchicalViewPresenter) and a mail's hops (EmailHopViewPresenter).
    /// </summary>
    public partial class MainForm
    {
        /// <summary>One kind's list view and how it is fed: its columns, an item's id and row, the view's own calls.</summary>
        private class ItemsList
        {
            public Control View;
            public DataTable Columns;
            public Func<GenericMessageItem, GenericItemID> ID;
            public Func<GenericMessageItem, object[]> Row;
            public Action<string, DataTable> Show;
        }

        private static readonly string[] RECURRENCE_NAMES = { "", "Daily", "Weekly", "Monthly", "Yearly", "Custom" };

        private readonly Dictionary<Type, ItemsList> m_dictItemsLists = new Dictionary<Type, ItemsList>();
        private readonly TabControl m_tabPreview = new TabControl { Name = "m_tabPreview", Dock = DockStyle.Right, Width = 320 };
        private readonly TabPage m_pageNote = new TabPage("Note");
        private readonly TabPage m_pageCalendar = new TabPage("Calendar");
        private readonly TabPage m_pageFolder = new TabPage("Folder");
        private readonly TabPage m_pageHops = new TabPage("Hops");
        private readonly DetailNoteView m_noteView = new DetailNoteView { Dock = DockStyle.Fill };
        private readonly WebBrowser m_webCalendarBody = new WebBrowser { Name = "m_webCalendarBody", Dock = DockStyle.Fill };
        private readonly SysRichTextBox m_rtbCalendarBody = new SysRichTextBox { Name = "m_rtbCalendarBody", Dock = DockStyle.Fill, ReadOnly = true };
        private readonly TextBox m_txtFolderPath = new TextBox { Name = "m_txtFolderPath", Dock = DockStyle.Top, ReadOnly = true };
        private readonly ListView m_lvHops = new ListView { Name = "m_lvHops", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        /// <summary>The appointment body as the calendar page shows it (NormalCalendarViewPresenter's result).</summary>
        public string CalendarBody { get; private set; }

        private void InitViews()
        {
            m_pageNote.Controls.Add(m_noteView);
            m_pageCalendar.Controls.Add(m_webCalendarBody);
            m_pageCalendar.Controls.Add(m_rtbCalendarBody);
            m_pageFolder.Controls.Add(m_txtFolderPath);
            m_lvHops.Columns.Add("Source IP", 120);
            m_lvHops.Columns.Add("Destination IP", 120);
            m_lvHops.Columns.Add("Time", 200);
            m_pageHops.Controls.Add(m_lvHops);
            m_split.Panel2.Controls.Add(new Splitter { Dock = DockStyle.Right });
            m_split.Panel2.Controls.Add(m_tabPreview);
            m_txtSearch.TextChanged += (sender, e) => ShowItemTabs(SelectedItem);
            //the list views not shown have no parent: they go with the form
            Disposed += (sender, e) =>
            {
                foreach (Control view in m_dictItemsLists.Values.Select(l => l.View).Concat(new Control[] { m_mailsView }).Where(v => v.Parent == null))
                    view.Dispose();
            };

            DataTable contacts = ListTable("Contacts", ("Full Name", typeof(string)), ("Company", typeof(string)), ("Job Title", typeof(string)),
                ("E-mail", typeof(string)), ("Business Phone", typeof(string)), ("Mobile Phone", typeof(string)));
            ContactsViewUserControl contactsView = new ContactsViewUserControl(contacts);
            contactsView.eGetContactObject += ItemsView_eGetObject;
            contactsView.evt_TopCkBoxChecked += contactsView.StoreCkBoxValue;
            contactsView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);
            AddItemsList(typeof(ContactItem), contactsView, contacts, i => ((ContactItem)i).Contact_ID, i =>
            {
                ContactItem c = (ContactItem)i;
                return new object[] { c.FullName, c.CompanyName, c.JobTitle, c.Email1Address, c.BusinessTelephoneNumber, c.MobileTelephoneNumber };
            }, (p_strName, p_dtRows) =>
            {
                contactsView.ClearContactsViewUserCtrl();
                contactsView.UpdateCurrentFolderName(p_strName);
                contactsView.AssignDataTable(p_dtRows);
                contactsView.UpdateContactsViewUserCtrl();
            });
            //Outlook keeps distribution lists in the contacts folder: they list with the contacts, the members' addresses as their e-mail
            AddItemsList(typeof(DistListItem), contactsView, contacts, i => ((DistListItem)i).DistList_ID, i =>
            {
                DistListItem d = (DistListItem)i;
                return new object[] { d.DLName, null, null, string.Join("; ", d.Members.Select(m => m.EmailID)), null, null };
            }, m_dictItemsLists[typeof(ContactItem)].Show);

            DataTable calendar = ListTable("Calendar", ("Subject", typeof(string)), ("Location", typeof(string)), ("Start", typeof(DateTime)),
                ("End", typeof(DateTime)), ("Organizer", typeof(string)), ("Recurrence", typeof(string)));
            CalendarsViewUserControl calendarView = new CalendarsViewUserControl(calendar);
            calendarView.eGetCalendarObject += ItemsView_eGetObject;
            calendarView.evt_TopCkBoxChecked += calendarView.StoreCkBoxValue;
            calendarView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);
            AddItemsList(typeof(AppointmentItem), calendarView, calendar, i => ((AppointmentItem)i).Appointment_ID, i =>
            {
                AppointmentItem a = (AppointmentItem)i;
                return new object[] { a.Subject, a.Location, Date(a.Start), Date(a.End), a.Organizer,
                    !a.IsRecurring ? "" : a.RecurrenceObject == null ? "Recurring" : RECURRENCE_NAMES[(int)a.RecurrenceObject.RecurrencePattern] };
            }, (p_strName, p_dtRows) =>
            {
                calendarView.ClearCalendarViewUserCtrl();
                calendarView.UpdateCurrentFolderName(p_strName);
                calendarView.AssignDataTable(p_dtRows);
                calendarView.UpdateCalendarsViewUserCtrl();
            });

            DataTable tasks = ListTable("Tasks", ("Subject", typeof(string)), ("Status", typeof(string)), ("% Complete", typeof(int)),
                ("Start Date", typeof(DateTime)), ("Due Date", typeof(DateTime)), ("Owner", typeof(string)));
            TasksViewUserControl tasksView = new TasksViewUserControl(tasks);
            tasksView.eGetTaskObject += ItemsView_eGetObject;
            tasksView.evt_TopCkBoxChecked += tasksView.StoreCkBoxValue;
            tasksView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);
            AddItemsList(typeof(TaskItem), tasksView, tasks, i => ((TaskItem)i).Task_ID, i =>
            {
                TaskItem t = (TaskItem)i;
                return new object[] { t.Subject, t.Status.ToString(), t.PercentComplete, Date(t.StartDate), Date(t.DueDate), t.Owner };
            }, (p_strName, p_dtRows) =>
            {
                tasksView.ClearTasksViewUserCtrl();
                tasksView.UpdateCurrentFolderName(p_strName);
                tasksView.AssignDataTable(p_dtRows);
                tasksView.UpdateTasksViewUserCtrl();
            });

            DataTable notes = ListTable("Notes", ("Subject", typeof(string)), ("Created", typeof(DateTime)), ("Modified", typeof(DateTime)));
            NotesViewUserControl notesView = new NotesViewUserControl(notes);
            notesView.eGetNoteObject += ItemsView_eGetObject;
            notesView.evt_TopCkBoxChecked += notesView.StoreCkBoxValue;
            notesView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);
            AddItemsList(typeof(NoteItem), notesView, notes, i => ((NoteItem)i).Note_ID, i =>
            {
                NoteItem n = (NoteItem)i;
                return new object[] { n.Subject, Date(n.CreationTime), Date(n.LastModificationTime) };
            }, (p_strName, p_dtRows) =>
            {
                notesView.ClearNotesViewUserCtrl();
                notesView.UpdateCurrentFolderName(p_strName);
                notesView.AssignDataTable(p_dtRows);
                notesView.UpdateNotesViewUserCtrl();
            });

            DataTable journals = ListTable("Journals", ("Subject", typeof(string)), ("Type", typeof(string)), ("Start", typeof(DateTime)),
                ("End", typeof(DateTime)), ("Duration", typeof(int)), ("Companies", typeof(string)));
            JournalsViewUserControl journalsView = new JournalsViewUserControl(journals);
            journalsView.eGetJournalObject += ItemsView_eGetObject;
            journalsView.evt_TopCkBoxChecked += journalsView.StoreCkBoxValue;
            journalsView.eve_del_Export_From_Grid += (p_objID, p_intRow, p_intColumn) => ExportSelected(m_dtShown, p_objID);
            AddItemsList(typeof(JournalItem), journalsView, journals, i => ((JournalItem)i).Journal_ID, i =>
            {
                JournalItem j = (JournalItem)i;
                return new object[] { j.Subject, j.Type, Date(j.Start), Date(j.End), j.Duration, j.Companies };
            }, (p_strName, p_dtRows) =>
            {
                journalsView.ClearJournalsViewUserCtrl();
                journalsView.UpdateCurrentFolderName(p_strName);
                journalsView.AssignDataTable(p_dtRows);
                journalsView.UpdateJournalsViewUserCtrl();
            });
        }

        private void AddItemsList(Type p_objType, Control p_ctlView, DataTable p_dtColumns, Func<GenericMessageItem, GenericItemID> p_fnID,
            Func<GenericMessageItem, object[]> p_fnRow, Action<string, DataTable> p_fnShow)
        {
            p_ctlView.Dock = DockStyle.Fill;
            m_dictItemsLists[p_objType] = new ItemsList { View = p_ctlView, Columns = p_dtColumns, ID = p_fnID, Row = p_fnRow, Show = p_fnShow };
        }

        /// <summary>The columns of a list: Select All, Tag (the item's id) and Deleted are the views' own.</summary>
        private static DataTable ListTable(string p_strName, params (string Name, Type Type)[] p_arrColumns)
        {
            DataTable table = new DataTable(p_strName);
            table.Columns.Add("Select All", typeof(bool));
            table.Columns.Add("Tag", typeof(object)).ExtendedProperties["Hidden"] = true;
            table.Columns.Add("Deleted", typeof(bool)).ExtendedProperties["Hidden"] = true;
            foreach ((string Name, Type Type) column in p_arrColumns)
                table.Columns.Add(column.Name, column.Type);
            return table;
        }

        /// <summary>
        /// Lists items that are not mails in the list view of their kind (the first item's, with the items it also lists) in place of the mail list;
        /// false, with the mail list in place, when the items are mails (or there are none).
        /// </summary>
        private bool ShowItemsOfTheirKind(Folder p_objFolder, IEnumerable p_objItems)
        {
            GenericMessageItem first = p_objItems.OfType<GenericMessageItem>().FirstOrDefault();
            ItemsList list;
            if (first == null || !m_dictItemsLists.TryGetValue(first.GetType(), out list))
            {
                ShowListView(m_mailsView);
                SelectItem(null);
                return false;
            }

            m_objShownFolder = p_objFolder;
            m_dictShownItems.Clear();
            DataTable table = list.Columns.Clone();
            foreach (GenericMessageItem item in p_objItems.OfType<GenericMessageItem>())
            {
                ItemsList itemList;
                if (!m_dictItemsLists.TryGetValue(item.GetType(), out itemList) || itemList.View != list.View)
                    continue;
                GenericItemID id = itemList.ID(item);
                m_dictShownItems[id.m_strGenericID] = item;
                table.Rows.Add(new object[] { false, id, item.IsDeleted }.Concat(itemList.Row(item)).ToArray());
            }
            m_dtShown = table;
            SelectItem(null);
            ShowListView(list.View);
            list.Show(p_objFolder.m_strFolderName, table);
            m_lblStatus.Text = p_objFolder.m_folderPath + ": " + table.Rows.Count + " item(s)";
            return true;
        }

        /// <summary>Puts a list view where the mail list is (the mail list's place) in place of the one shown.</summary>
        private void ShowListView(Control p_ctlView)
        {
            Control shown = m_dictItemsLists.Values.Select(l => l.View).Concat(new Control[] { m_mailsView }).First(v => v.Parent != null);
            if (shown == p_ctlView)
                return;
            Control parent = shown.Parent;
            parent.Controls.Add(p_ctlView);
            parent.Controls.SetChildIndex(p_ctlView, parent.Controls.GetChildIndex(shown));
            parent.Controls.Remove(shown);
        }

        /// <summary>A list view's row was selected: its item becomes the selected one.</summary>
        private void ItemsView_eGetObject(object p_objID)
        {
            GenericMessageItem item = ShownItem(p_objID);
            if (item != null)
                SelectItem(item);
        }

        private void SelectItem(GenericMessageItem p_objItem)
        {
            SelectedItem = p_objItem;
            ShowPreview();
            ShowItemTabs(p_objItem);
        }

        /// <summary>Shows the tab pages of an item: a note, an appointment's body (the search box's words highlighted), its folder path, a mail's hops.</summary>
        private void ShowItemTabs(GenericMessageItem p_objItem)
        {
            m_tabPreview.TabPages.Clear();
            if (p_objItem == null)
                return;

            if (p_objItem is NoteItem)
            {
                m_noteView.AssignValues(p_objItem);
                m_tabPreview.TabPages.Add(m_pageNote);
            }

            AppointmentItem appointment = p_objItem as AppointmentItem;
            if (appointment != null)
            {
                //the presenter writes the highlighted body into the item it gets: it gets a copy of the bodies
                AppointmentItem shown = new AppointmentItem { HTMLBody = appointment.HTMLBody, RTFBody = appointment.RTFBody, Body = appointment.Body, InternetCodepage = appointment.InternetCodepage };
                new NormalCalendarViewPresenter { m_arrHighlightWords = SearchText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) }.InitViewDetails(shown);
                CalendarBody = !string.IsNullOrEmpty(shown.HTMLBody) ? shown.HTMLBody : !string.IsNullOrEmpty(shown.RTFBody) ? shown.RTFBody : shown.Body;
                bool bHtml = !string.IsNullOrEmpty(shown.HTMLBody);
                m_webCalendarBody.Visible = bHtml;
                m_rtbCalendarBody.Visible = !bHtml;
                m_rtbCalendarBody.Clear();
                if (bHtml)
                    m_webCalendarBody.DocumentText = shown.HTMLBody;
                else if (!string.IsNullOrEmpty(shown.RTFBody))
                    m_rtbCalendarBody.Rtf = shown.RTFBody;
                else
                    m_rtbCalendarBody.Text = shown.Body ?? "";
                m_tabPreview.TabPages.Add(m_pageCalendar);
            }

            Mail mail = p_objItem as Mail;
            if (mail != null)
            {
                EmailHopViewPresenter hopPresenter = new EmailHopViewPresenter();
                string strHeader = mail.TransportMessageHeader ?? "";
                string strDestination;
                ArrayList hops;
                hopPresenter.GetData(hopPresenter.GetIP(strHeader, out strDestination), strDestination, out hops);
                hopPresenter.GetOriginatingEntry(strHeader, ref hops);
                m_lvHops.Items.Clear();
                foreach (EmailHopViewPresenter.EmailHopDetails hop in hops)
                    m_lvHops.Items.Add(new ListViewItem(new[] { hop.SourceIP ?? "", hop.DestinationIP ?? "", hop.Time ?? "" }));
                m_tabPreview.TabPages.Add(m_pageHops);
            }

            m_txtFolderPath.Text = Convert.ToString(new HierarchicalViewPresenter().InitViewDetails(p_objItem));
            m_tabPreview.TabPages.Add(m_pageFolder);
        }
    }
}
