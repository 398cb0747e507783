using System;
using TORTEZA.SysMessagingItems;

/// <summary>Items of each kind as a reader gives them to the export.</summary>
static class WriterItems
{
    public static Folder Folder(string p_strPath)
    {
        return new Folder { m_folderPath = p_strPath, m_strFolderName = p_strPath, m_strMailboxName = "Box", m_objFolderID = new FolderID { m_strFolderID = p_strPath }, m_parentFolderID = "root" };
    }

    public static string NewDestination()
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "writers", Guid.NewGuid().ToString());
        return dir;
    }

    static GenericItemID Id(string p_strId) { return new GenericItemID("r", "m", "f", p_strId); }

    public static Mail Mail(string p_strSubject)
    {
        Mail mail = new Mail { Subject = p_strSubject, SenderName = "Ann Lee", SenderEmailAddress = "ann@example.com", To = "bob@example.com", CC = "cid@example.com", HTMLBody = "<html><body><p>Hello <b>Bob</b>, see the plan.</p></body></html>", SentOn = new DateTime(2024, 3, 5, 10, 30, 0), Importance = 2, m_objMailID = new MailID("r", "m", "f", p_strSubject) };
        mail.Attachments.Add(new Attachment { FileName = "plan.txt", DisplayName = "plan.txt", Extension = ".txt", AsArray = System.Text.Encoding.UTF8.GetBytes("the plan") });
        return mail;
    }

    public static ContactItem Contact(string p_strFirst, string p_strLast)
    {
        return new ContactItem { FirstName = p_strFirst, LastName = p_strLast, FullName = p_strFirst + " " + p_strLast, FileAs = p_strLast + ", " + p_strFirst, CompanyName = "Acme", JobTitle = "Engineer", Email1Address = p_strFirst.ToLower() + "@example.com", MobileTelephoneNumber = "+1 555 0100", BusinessAddressStreet = "1 Main St", BusinessAddressCity = "Springfield", Birthday = new DateTime(1980, 5, 17), Body = "Met at the fair", Contact_ID = Id(p_strFirst) };
    }

    public static DistListItem List(string p_strName)
    {
        DistListItem list = new DistListItem { Subject = p_strName, DLName = p_strName, FileAs = p_strName, DistList_ID = Id(p_strName) };
        list.Members.Add(new DistListEntry { Name = "Ann Lee", EmailID = "ann@example.com" });
        list.Members.Add(new DistListEntry { Name = "Bob Ray", EmailID = "bob@example.com" });
        return list;
    }

    public static AppointmentItem Appointment(string p_strSubject, Recurrence p_objRecurrence = null)
    {
        return new AppointmentItem { Subject = p_strSubject, Location = "Room 4", Organizer = "ann@example.com", To = "bob@example.com", Body = "Agenda", Start = new DateTime(2024, 3, 4, 9, 0, 0, DateTimeKind.Utc), End = new DateTime(2024, 3, 4, 10, 0, 0, DateTimeKind.Utc), TimeZone = "UTC", StartTimeZone = "UTC", EndTimeZone = "UTC", StartTimeZoneOffset = "+0000", EndTimeZoneOffset = "+0000", ReminderMinutesBeforeStart = 15, BusyStatus = 2, IsRecurring = p_objRecurrence != null, RecurrenceObject = p_objRecurrence, Appointment_ID = Id(p_strSubject) };
    }

    public static TaskItem Task() { return new TaskItem { Subject = "File report", Body = "Due soon", StartDate = new DateTime(2024, 3, 1), DueDate = new DateTime(2024, 3, 8), PercentComplete = 50, Task_ID = Id("t") }; }

    public static JournalItem Journal() { return new JournalItem { Subject = "Call with Bob", Type = "Phone call", Body = "Talked about the plan", Start = new DateTime(2024, 3, 2, 14, 0, 0), Journal_ID = Id("j") }; }

    public static NoteItem Note() { return new NoteItem { Subject = "Buy milk", Body = "Buy milk and bread", Note_ID = Id("n") }; }
}
