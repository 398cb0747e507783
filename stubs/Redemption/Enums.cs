// Stands in for Outlook Redemption's enumerations (rdoItemType, rdoDefaultFolders, rdoAttachmentType,
// rdoRecurrenceType ...): only the members the project names. Enums it only casts integers to have none.
using System;

namespace Redemption
{
    public enum rdoItemType
    {
        olMail = 0,
        olAppointment = 1,
        olAppointmentItem = olAppointment,
        olContact = 2,
        olTask = 3,
        olJournal = 4,
        olNote = 5,
        olDistributionList = 7,
    }

    public enum rdoDefaultFolders
    {
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
    }

    public enum rdoAttachmentType { olByValue = 1, olEmbeddeditem = 5, olOLE = 6 }

    public enum rdoRecurrenceType { rptDaily = 0, rptWeekly = 1, rptMonthly = 2, rptMonthNth = 3, rptYearly = 5, rptYearNth = 6 }

    public enum rdoRecurrenceEndKind { endkindAfterNOccurrences = 1, endkindNoEndDate = 2 }

    [Flags]
    public enum rdoDaysOfWeek
    {
        dowSunday = 1, dowMonday = 2, dowTuesday = 4, dowWednesday = 8, dowThursday = 16, dowFriday = 32, dowSaturday = 64,
    }

    public enum rdoBodyFormat { olFormatPlain = 1, olFormatHTML = 2 }

    public enum rdoMailRecipientType { olOriginator = 0 }

    public enum redDeleteFlags { dfHardDelete = 2 }

    public enum rdoBusyStatus { }
    public enum rdoMeetingStatus { }
    public enum rdoNetMeetingType { }
    public enum rdoFileUnderId { }
    public enum rdoGender { }
    public enum rdoMailingAddress { }
    public enum rdoNoteColor { }
    public enum rdoTaskDelegationState { }
}
