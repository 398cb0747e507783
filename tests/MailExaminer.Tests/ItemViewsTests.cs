using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using MailExaminer;
using MimeKit;
using TORTEZA.SysMessagingItems;
using Xunit;

/// <summary>The list views of contacts, appointments, tasks, notes and journals, and the tab pages of the selected item.</summary>
public class ItemViewsTests
{
    /// <summary>Three Received lines (the newest on top, folded with spaces and tabs), the sender's client address in X-Originating-IP.</summary>
    const string HEADER =
        "Delivered-To: bob@example.com\r\n" +
        "Received: by 10.28.90.11 with SMTP id kj14csp1234567pxb;\r\n" +
        "        Tue, 05 Mar 2024 02:31:08 -0800 (PST)\r\n" +
        "Received: from relay.example.org (relay.example.org. [198.51.100.7])\r\n" +
        "        by mx.google.com with ESMTPS id y5-20020a05600c365500b00412c5f2a1b3si1234567wmq.321.2024.03.05.02.31.07\r\n" +
        "        for <bob@example.com>;\r\n" +
        "        Tue, 05 Mar 2024 02:31:07 -0800 (PST)\r\n" +
        "Received: from [192.168.1.23] (host-203-0-113-5.example.net [203.0.113.5])\r\n" +
        "\tby relay.example.org (Postfix) with ESMTPSA id 9C1F2A0B7\r\n" +
        "\tfor <bob@example.com>; Tue, 05 Mar 2024 10:31:03 +0000 (UTC)\r\n" +
        "X-Originating-IP: [203.0.113.5]\r\n" +
        "From: Ann Lee <ann@example.org>\r\n" +
        "To: bob@example.com\r\n" +
        "Subject: Plan\r\n";

    static GenericItemID Id(string p_strId) => new GenericItemID("r", "m", "f", p_strId);

    static Folder Folder(string p_strName) => new Folder { m_folderPath = "Box\\" + p_strName, m_strFolderName = p_strName, m_strMailboxName = "Box", m_objFolderID = new FolderID { m_strFolderID = p_strName }, m_parentFolderID = "root" };

    static IEnumerable<Control> AllControls(Control p_ctlParent) => p_ctlParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

    static T Find<T>(MainForm p_objForm, string p_strName) where T : Control => (T)p_objForm.Controls.Find(p_strName, true).Single();

    static void ClickRow(DataGridView p_objGrid, int p_iRow, int p_iColumn = 1) =>
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p_objGrid, new object[] { new DataGridViewCellEventArgs(p_iColumn, p_iRow) });

    /// <summary>The check key (Space) pressed in the list view that holds the grid.</summary>
    static void CheckKey(SysDataGridView p_objGrid)
    {
        Control view = p_objGrid;
        while (!view.GetType().Name.EndsWith("ViewUserControl"))
            view = view.Parent;
        typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new Message(), Keys.Space });
    }

    static string[] Tabs(MainForm p_objForm) => Find<TabControl>(p_objForm, "m_tabPreview").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();

    [Fact]
    public void EachKindListsInItsOwnViewWithItsFieldsAndARowClickSelectsTheItem()
    {
        var kinds = new (string Grid, GenericMessageItem[] Items, object[] FirstRow)[]
        {
            ("sysDataGridViewContacts", new GenericMessageItem[] {
                new ContactItem { FullName = "Ann Lee", CompanyName = "Acme", JobTitle = "Engineer", Email1Address = "ann@example.org", BusinessTelephoneNumber = "+1 555 0101", MobileTelephoneNumber = "+1 555 0100", Contact_ID = Id("c1") },
                new ContactItem { FullName = "Bob Ray", Contact_ID = Id("c2") } },
                new object[] { "Ann Lee", "Acme", "Engineer", "ann@example.org", "+1 555 0101", "+1 555 0100" }),
            ("sysDataGridViewCalendar", new GenericMessageItem[] {
                new AppointmentItem { Subject = "Weekly sync", Location = "Online", Organizer = "bob@example.com", Start = new DateTime(2024, 3, 5, 14, 0, 0), End = new DateTime(2024, 3, 5, 14, 30, 0),
                    IsRecurring = true, RecurrenceObject = new Recurrence { RecurrencePattern = RecType.WEEKLY }, Appointment_ID = Id("a1") },
                new AppointmentItem { Subject = "Review", Appointment_ID = Id("a2") } },
                new object[] { "Weekly sync", "Online", new DateTime(2024, 3, 5, 14, 0, 0), new DateTime(2024, 3, 5, 14, 30, 0), "bob@example.com", "Weekly" }),
            ("sysDataGridViewTasks", new GenericMessageItem[] {
                new TaskItem { Subject = "File report", Status = Status.InProgress, PercentComplete = 50, StartDate = new DateTime(2024, 3, 1), DueDate = new DateTime(2024, 3, 8), Owner = "Ann Lee", Task_ID = Id("t1") },
                new TaskItem { Subject = "Book flights", Task_ID = Id("t2") } },
                new object[] { "File report", "InProgress", 50, new DateTime(2024, 3, 1), new DateTime(2024, 3, 8), "Ann Lee" }),
            ("sysDataGridViewNotes", new GenericMessageItem[] {
                new NoteItem { Subject = "Buy milk", CreationTime = new DateTime(2024, 3, 1, 8, 0, 0), LastModificationTime = new DateTime(2024, 3, 1, 9, 0, 0), Note_ID = Id("n1") },
                new NoteItem { Subject = "Door code", Note_ID = Id("n2") } },
                new object[] { "Buy milk", new DateTime(2024, 3, 1, 8, 0, 0), new DateTime(2024, 3, 1, 9, 0, 0) }),
            ("sysDataGridViewJournals", new GenericMessageItem[] {
                new JournalItem { Subject = "Call with Bob", Type = "Phone call", Start = new DateTime(2024, 3, 2, 14, 0, 0), End = new DateTime(2024, 3, 2, 14, 20, 0), Duration = 20, Companies = "Initech", Journal_ID = Id("j1") },
                new JournalItem { Subject = "Plan.docx", Journal_ID = Id("j2") } },
                new object[] { "Call with Bob", "Phone call", new DateTime(2024, 3, 2, 14, 0, 0), new DateTime(2024, 3, 2, 14, 20, 0), 20, "Initech" }),
        };
        using (MainForm form = new MainForm(null))
        {
            form.Show();
            foreach (var kind in kinds)
            {
                form.ShowFolderItems(Folder(kind.Grid), kind.Items);
                Application.DoEvents();

                SysDataGridView grid = (SysDataGridView)AllControls(form).OfType<SysDataGridView>().Single();
                Assert.Equal(kind.Grid, grid.Name);
                Assert.Equal(2, grid.RowCount);
                Assert.Equal(kind.FirstRow, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.Name != "Select All")
                    .Select(c => grid.m_dtCacheSource.Rows[0][c.Name]).ToArray());
                Assert.Same(kind.Items[0], form.SelectedItem);
                ClickRow(grid, 1);
                Assert.Same(kind.Items[1], form.SelectedItem);
            }
        }
    }

    [Fact]
    public void TheHeaderBoxTicksEveryRowTheCheckKeyTicksOneAndDeletedItemsAreRed()
    {
        TaskItem[] tasks = { new TaskItem { Subject = "A", Task_ID = Id("t1") }, new TaskItem { Subject = "B", Task_ID = Id("t2"), IsDeleted = true }, new TaskItem { Subject = "C", Task_ID = Id("t3") } };
        using (MainForm form = new MainForm(null))
        {
            form.Show();
            form.ShowFolderItems(Folder("Tasks"), tasks);
            Application.DoEvents();
            SysDataGridView grid = Find<SysDataGridView>(form, "sysDataGridViewTasks");

            Assert.Equal(new[] { Color.Empty, Color.Red, Color.Empty }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Subject"].Style.ForeColor));

            CheckBox header = grid.Controls.OfType<CheckBox>().Single();
            header.Checked = true;
            Assert.All(grid.m_dtCacheSource.Rows.Cast<DataRow>(), r => Assert.True((bool)r["Select All"]));

            grid.CurrentCell = grid[1, 2];
            CheckKey(grid);
            Assert.Equal(new[] { true, true, false }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (bool)r["Select All"]));
            Assert.Equal(CheckState.Indeterminate, header.CheckState);
            header.Checked = false;
            Assert.All(grid.m_dtCacheSource.Rows.Cast<DataRow>(), r => Assert.False((bool)r["Select All"]));

            CheckKey(grid);
            Assert.Equal(new[] { false, false, true }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (bool)r["Select All"]));
        }

        // The check key on the only row of the contact and journal lists: the header box follows all their rows.
        foreach (GenericMessageItem item in new GenericMessageItem[] { new ContactItem { FullName = "Ann Lee", Contact_ID = Id("c1") }, new JournalItem { Subject = "Call", Journal_ID = Id("j1") } })
            using (MainForm form = new MainForm(null))
            {
                form.Show();
                form.ShowFolderItems(Folder("Items"), new[] { item });
                Application.DoEvents();
                SysDataGridView grid = AllControls(form).OfType<SysDataGridView>().Single();
                CheckBox header = grid.Controls.OfType<CheckBox>().Single();
                grid.CurrentCell = grid[1, 0];
                CheckKey(grid);
                Assert.Equal(CheckState.Checked, header.CheckState);
                CheckKey(grid);
                Assert.Equal(CheckState.Unchecked, header.CheckState);
            }
    }

    /// <summary>A left click as the window system delivers it: button down and up at the control's middle.</summary>
    static void MouseClick(Control p_ctlControl)
    {
        MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        IntPtr middle = (IntPtr)((p_ctlControl.Height / 2 << 16) | p_ctlControl.Width / 2);
        wndProc.Invoke(p_ctlControl, new object[] { Message.Create(p_ctlControl.Handle, 0x201, (IntPtr)1, middle) });
        wndProc.Invoke(p_ctlControl, new object[] { Message.Create(p_ctlControl.Handle, 0x202, IntPtr.Zero, middle) });
    }

    [Fact]
    public void TheMailListsHeaderBoxTicksOrUnticksEveryRowAndUntickingTheLastRowSelectsIt()
    {
        string root = Path.Combine(Path.GetTempPath(), "ItemViewsTests-" + Guid.NewGuid().ToString("N"), "Box");
        Directory.CreateDirectory(Path.Combine(root, "Inbox"));
        for (int i = 0; i < 4; i++)
            File.WriteAllText(Path.Combine(root, "Inbox", i + ".eml"), "Subject: m" + i + "\r\n\r\nbody\r\n");
        try
        {
            using (MainForm form = new MainForm(root))
            {
                form.Show();
                Application.DoEvents();
                SysDataGridView grid = Find<SysDataGridView>(form, "sysDataGridViewMails");
                CheckBox header = grid.Controls.OfType<CheckBox>().Single();
                Func<bool[]> ticks = () => grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (bool)r["Select All"]).ToArray();

                Assert.True(header.Enabled);
                ClickRow(grid, 0, 0);
                Assert.Equal(CheckState.Indeterminate, header.CheckState);
                MouseClick(header);
                Assert.Equal(new[] { true, true, true, true }, ticks());
                MouseClick(header);
                Assert.Equal(new[] { false, false, false, false }, ticks());
                MouseClick(header);
                Assert.Equal(new[] { true, true, true, true }, ticks());
                MouseClick(header);

                ClickRow(grid, 0, 0);
                ClickRow(grid, 1);
                ClickRow(grid, 0, 0);
                Assert.Equal("m0", form.SelectedItem.Subject);
                Assert.Equal(CheckState.Unchecked, header.CheckState);
            }
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(root), true);
        }
    }

    [Fact]
    public void ExportSelectedInTheContactListExportsTheTickedContactsAndDistributionLists()
    {
        GenericMessageItem[] contacts = { new ContactItem { FullName = "Ann Lee", Contact_ID = Id("c1") }, new ContactItem { FullName = "Bob Ray", Contact_ID = Id("c2") }, new ContactItem { FullName = "Cid Moe", Contact_ID = Id("c3") }, WriterItems.List("Team") };
        string dest = Path.Combine(Path.GetTempPath(), "ItemViewsTests-" + Guid.NewGuid().ToString("N"));
        try
        {
            using (MainForm form = new MainForm(null))
            {
                form.Show();
                form.ShowFolderItems(Folder("Contacts"), contacts);
                Application.DoEvents();
                SysDataGridView grid = Find<SysDataGridView>(form, "sysDataGridViewContacts");
                grid.m_dtCacheSource.Rows[0]["Select All"] = true;
                grid.m_dtCacheSource.Rows[2]["Select All"] = true;
                grid.m_dtCacheSource.Rows[3]["Select All"] = true;
                Assert.Equal(new object[] { "Team", "ann@example.com; bob@example.com" }, new[] { grid.m_dtCacheSource.Rows[3]["Full Name"], grid.m_dtCacheSource.Rows[3]["E-mail"] });
                List<string> alerts = new List<string>();
                Dialogs.CloseEach(() => Find<Button>(form, "sysBtnExport").PerformClick(), dialog =>
                {
                    ExportModule.UserControls.ExportOptionView view = (ExportModule.UserControls.ExportOptionView)dialog;
                    view.sysCmbExportAs.SelectedItem = ExportModule.Settings.ExportAs.vCard;
                    view.sysTxtDestination.Text = dest;
                    alerts = Dialogs.CloseEach(() => view.sysBtnExport.PerformClick());
                });

                Assert.Contains(alerts, a => a.Contains("3 item(s) exported, 0 failed"));
            }
            Assert.Equal(new[] { "Ann Lee.vcf", "Cid Moe.vcf", "Team.vcf" }, Directory.GetFiles(dest, "*.vcf", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
        }
        finally
        {
            if (Directory.Exists(dest))
                Directory.Delete(dest, true);
        }
    }

    [Fact]
    public void ANoteShowsInTheNoteViewAndItsFolderPage()
    {
        NoteItem[] notes = { new NoteItem { Subject = "Buy milk", Body = "Buy milk and bread", Note_ID = Id("n1") },
            new NoteItem { Subject = "Door", RTFBody = @"{\rtf1\ansi Door code: {\b 4711}\par}", Note_ID = Id("n2") } };
        using (MainForm form = new MainForm(null))
        {
            form.Show();
            form.ShowFolderItems(Folder("Notes"), notes);
            Application.DoEvents();
            RichTextBox note = Find<RichTextBox>(form, "sysrichTextBox_Note");

            Assert.Equal(new[] { "Note", "Folder" }, Tabs(form));
            Assert.Equal("Buy milk and bread", note.Text);
            ClickRow(Find<SysDataGridView>(form, "sysDataGridViewNotes"), 1);
            Assert.Equal("Door code: 4711", note.Text.Trim());
        }
    }

    [Fact]
    public void AnAppointmentsBodyShowsWithTheSearchWordsHighlightedAndTheItemKeepsItsOwnBody()
    {
        const string BODY = "<html><body><p>Review the <b>Plan</b> for Q2.</p></body></html>";
        AppointmentItem[] appointments = { new AppointmentItem { Subject = "Review", HTMLBody = BODY, Appointment_ID = Id("a1") },
            new AppointmentItem { Subject = "Sync", Body = "Plan of the week", Appointment_ID = Id("a2") } };
        using (MainForm form = new MainForm(null))
        {
            form.Show();
            form.ShowFolderItems(Folder("Calendar"), appointments);
            Application.DoEvents();

            Assert.Equal(new[] { "Calendar", "Folder" }, Tabs(form));
            Assert.Equal(BODY, form.CalendarBody);
            form.SearchText = "plan";
            Assert.Equal("<html><body><p>Review the <b><span style=\"background-color:yellow\">Plan</span></b> for Q2.</p></body></html>", form.CalendarBody);
            form.SearchText = "plan ";
            Assert.Equal(1, form.CalendarBody.Split(new[] { "<span" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(BODY, appointments[0].HTMLBody);

            ClickRow(Find<SysDataGridView>(form, "sysDataGridViewCalendar"), 1);
            Assert.Equal("Plan of the week", form.CalendarBody);
            Assert.Equal("Plan of the week", Find<RichTextBox>(form, "m_rtbCalendarBody").Text);
        }
    }

    [Fact]
    public void ALoadedMailShowsItsHopsFromItsReceivedHeadersAndItsFolderPath()
    {
        string root = Path.Combine(Path.GetTempPath(), "ItemViewsTests-" + Guid.NewGuid().ToString("N"), "Box");
        Directory.CreateDirectory(Path.Combine(root, "Inbox"));
        try
        {
            File.WriteAllText(Path.Combine(root, "Inbox", "plan.eml"), HEADER + "Date: Tue, 05 Mar 2024 10:31:00 +0000\r\nMIME-Version: 1.0\r\nContent-Type: text/plain\r\n\r\nThe plan.\r\n");
            using (MainForm form = new MainForm(root))
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal(new[] { "Hops", "Folder" }, Tabs(form));
                Assert.Equal(new[]
                {
                    "203.0.113.5 > 192.168.1.23 @ ",
                    "192.168.1.23 > 198.51.100.7 @ TUE, 05 MAR 2024 02:31:07 -0800",
                    "198.51.100.7 > 10.28.90.11 @ TUE, 05 MAR 2024 02:31:08 -0800",
                }, Find<ListView>(form, "m_lvHops").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " > " + i.SubItems[1].Text + " @ " + i.SubItems[2].Text));
                Assert.Equal("\\Box\\Inbox", Find<TextBox>(form, "m_txtFolderPath").Text);
            }
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(root), true);
        }
    }

    [Fact]
    public void TheHopsAreReadFromReceivedLinesBottomUpWithTheOriginatingAddressFirst()
    {
        EmailHopViewPresenter presenter = new EmailHopViewPresenter();
        string destination;

        ArrayList ips = presenter.GetIP(HEADER, out destination);
        Assert.Equal(new object[] { "10.28.90.11__tue, 05 mar 2024 02:31:08 -0800", "198.51.100.7__tue, 05 mar 2024 02:31:07 -0800", "192.168.1.23__tue, 05 mar 2024 10:31:03 +0000" }, ips.ToArray());

        ArrayList hops;
        presenter.GetData(ips, destination, out hops);
        presenter.GetOriginatingEntry(HEADER, ref hops);
        Assert.Equal(new[] { "203.0.113.5>192.168.1.23", "192.168.1.23>198.51.100.7", "198.51.100.7>10.28.90.11" },
            hops.Cast<EmailHopViewPresenter.EmailHopDetails>().Select(h => h.SourceIP + ">" + h.DestinationIP));

        // one Received line: a direct hop from the sender to the receiving domain
        const string DIRECT = "Received: from client.example.net (client.example.net [198.51.100.9]) by mail.example.com with SMTP; Tue, 05 Mar 2024 10:00:00 +0000\r\nSubject: x\r\n";
        presenter.GetData(presenter.GetIP(DIRECT, out destination), destination, out hops);
        EmailHopViewPresenter.EmailHopDetails hop = (EmailHopViewPresenter.EmailHopDetails)hops.Cast<object>().Single();
        Assert.Equal("198.51.100.9>MAIL.EXAMPLE.COM@TUE, 05 MAR 2024 10:00:00 +0000", hop.SourceIP + ">" + hop.DestinationIP + "@" + hop.Time);

        // no Received line, no X-Originating-IP hop
        presenter.GetData(presenter.GetIP("Subject: x\r\nX-Originating-IP: [203.0.113.5]\r\n", out destination), destination, out hops);
        presenter.GetOriginatingEntry("Subject: x\r\nX-Originating-IP: [203.0.113.5]\r\n", ref hops);
        Assert.Empty(hops);
    }

    [Theory]
    [InlineData("<p class=\"plan\">A plan, a PLAN.</p>", "plan",
        "<p class=\"plan\">A <span style=\"background-color:yellow\">plan</span>, a <span style=\"background-color:yellow\">PLAN</span>.</p>")]
    [InlineData("<style>.amp{color:red}</style><p>R&amp;D amp</p><!-- amp -->", "amp",
        "<style>.amp{color:red}</style><p>R&amp;D <span style=\"background-color:yellow\">amp</span></p><!-- amp -->")]
    [InlineData("<p>Budget and plan</p>", "plan budget",
        "<p><span style=\"background-color:lightgreen\">Budget</span> and <span style=\"background-color:yellow\">plan</span></p>")]
    [InlineData("<p>a+b (c)</p>", "a+b (c)", "<p><span style=\"background-color:yellow\">a+b</span> <span style=\"background-color:lightgreen\">(c)</span></p>")]
    public void TheCalendarBodyHighlightsTheWordsInTheTextOnly(string p_strHtml, string p_strWords, string p_strExpected)
    {
        AppointmentItem appointment = new AppointmentItem { HTMLBody = p_strHtml };
        new NormalCalendarViewPresenter { m_arrHighlightWords = p_strWords.Split(' ') }.InitViewDetails(appointment);
        Assert.Equal(p_strExpected, appointment.HTMLBody);
    }

    [Fact]
    public void WithoutAnHtmlBodyOrWordsTheCalendarBodyStaysAsItIs()
    {
        AppointmentItem plain = new AppointmentItem { Body = "plan" };
        new NormalCalendarViewPresenter { m_arrHighlightWords = new[] { "plan" } }.InitViewDetails(plain);
        Assert.Null(plain.HTMLBody);
        AppointmentItem html = new AppointmentItem { HTMLBody = "<p>plan</p>" };
        new NormalCalendarViewPresenter().InitViewDetails(html);
        Assert.Equal("<p>plan</p>", html.HTMLBody);
    }
}
