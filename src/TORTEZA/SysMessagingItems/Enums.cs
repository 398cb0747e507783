namespace TORTEZA.SysMessagingItems
{
    // The parts come from several versions and spell some members differently: each other spelling
    // is an alias of the one member.

    public enum IPMClassType { Mail, Appointment, Contact, Task, Journal, StickyNote, DistributionList, IPM_NOTE = Mail }

    public enum FolderType { Default, Inbox, Calendar, Contact, Journal, Notes, Tasks }

    public enum AppoinmentType { Appointment, Reminder, Anniversary, AlldayEvent, Meeting }

    public enum Status { NotStarted, InProgress, Completed, WaitingOnSomeoneElse, Deferred }

    /// <summary>Body formats as the mail's int BodyFormat holds them (1 plain, 2 HTML, 3 RTF).</summary>
    public static class BodyFormatType
    {
        public const int olFormatPlain = 1;
        public const int olFormatHTML = 2;
        public const int olFormatRichText = 3;
    }

    public enum RecType
    {
        NONE, RecDaily, RecWeekly, RecMonthly, RecYearly, CUSTOM,
        Daily = RecDaily, Weekly = RecWeekly, Monthly = RecMonthly, Yearly = RecYearly,
        RecursDaily = RecDaily, RecursWeekly = RecWeekly, RecursMonthly = RecMonthly, RecursYearly = RecYearly,
        DAILY = RecDaily, WEEKLY = RecWeekly, MONTHLY = RecMonthly, YEARLY = RecYearly
    }

    /// <summary>On a day number of the month, or on the n-th week day of the month.</summary>
    public enum RecSubType
    {
        RecurrenceOnMonthDay, SubTypeByDay,
        ABSOLUTE = RecurrenceOnMonthDay, RecursMthByDate = RecurrenceOnMonthDay, Type1 = RecurrenceOnMonthDay
    }

    public enum Weeks { First = 1, Second, Third, Fourth, Fifth, FIRST = First, SECOND = Second, THIRD = Third, FOURTH = Fourth, LAST = Fifth }

    public enum Months { January = 1, February, March, April, May, June, July, August, September, October, November, December }

    /// <summary>The day names have no alias: the MHT and Office 365 writers read them through ToString(), which prints an
    /// arbitrary one of several names of a value.</summary>
    public enum WeekDays
    {
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, WeekDays, WeekEndDays, EveryDay,
        WEEKDAYS = WeekDays, WeekDayEveryWeek = WeekDays, WEEKEND_DAYS = WeekEndDays, WeekEndDayEveryWeek = WeekEndDays, ANY_DAY = EveryDay
    }

    public enum MoveRecurrence { NoDate, Following, Modified, Preceding }
}
