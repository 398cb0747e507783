using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>The recurrence of an appointment or a task.</summary>
    [Serializable]
    public class Recurrence
    {
        public RecType RecurrencePattern { get; set; }
        /// <summary>The pattern under the spelling some parts use.</summary>
        public RecType m_RecurrencePattern { get { return RecurrencePattern; } set { RecurrencePattern = value; } }
        public DateTime RecurrenceStartDate { get; set; }
        public DateTime RecurrenceEndDate { get; set; }
        public string Duration { get; set; }
        public string RepeatDates { get; set; }
        public MoveRecurrence MoveRecurrence { get; set; }
        public Daily DailyRecurrence { get; set; }
        public Weekly WeeklyRecurrence { get; set; }
        public Monthly MonthlyRecurrence { get; set; }
        public Yearly YearlyRecurrence { get; set; }
        public Custom CustomRecurrence { get; set; }
    }

    /// <summary>What every recurrence kind has: its interval and how it ends.</summary>
    [Serializable]
    public class RecurrenceRange
    {
        public int Interval { get; set; }
        public int Occurrence { get; set; }
        public bool NoEndDate { get; set; }
        public bool EndAfter { get; set; }
        public bool EndBy { get; set; }
        public string RepeatforUnit { get; set; }
    }

    [Serializable]
    public class Daily : RecurrenceRange
    {
        public bool EveryWeekDay { get; set; }
    }

    [Serializable]
    public class Weekly : RecurrenceRange
    {
        /// <summary>';'-separated day numbers, 0 = Sunday .. 6 = Saturday.</summary>
        public string WeekDays { get; set; }
        public int WeekDaysInNumber { get; set; }
    }

    [Serializable]
    public class Monthly : RecurrenceRange
    {
        public RecSubType RecSubType { get; set; }
        public string DayOfMonth { get; set; }
        /// <summary>';'-separated "week.day" pairs, day 1 = Monday .. 7 = Sunday.</summary>
        public string Week_Day { get; set; }
        public int Week { get; set; }
        public int WeekDaysInNumber { get; set; }
    }

    [Serializable]
    public class Yearly : RecurrenceRange
    {
        public RecSubType RecSubType { get; set; }
        public Months MonthOfYearEnum { get; set; }
        public Weeks WeekEnum { get; set; }
        public WeekDays WeekDaysEnum { get; set; }
        public string DayOfMonth { get; set; }
    }

    [Serializable]
    public class Custom
    {
        public string Duration { get; set; }
        public string RepeatStartDates { get; set; }
        public string RepeatEndDates { get; set; }
    }
}
