// Stand-in for the EWS Managed API's recurrence patterns (Microsoft.Exchange.WebServices.dll). A recurrence is kept
// with its item as <Recurrence Pattern="WeeklyPattern" StartDate=".." Interval=".." DaysOfTheWeek=".." ...>, ending
// at EndDate, after NumberOfOccurrences, or never when it has neither.
using System;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum DayOfTheWeek { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }
    public enum DayOfTheWeekIndex { First, Second, Third, Fourth, Last }
    public enum Month { January = 1, February, March, April, May, June, July, August, September, October, November, December }

    public abstract class Recurrence : IXmlValue
    {
        readonly XAttribute[] pattern;
        DateTime? endDate;
        int? numberOfOccurrences;

        Recurrence(DateTime startDate, params XAttribute[] pattern)
        {
            StartDate = startDate;
            this.pattern = pattern;
        }

        public DateTime StartDate { get; set; }

        // One end at a time: an end date, a number of occurrences, or neither (NeverEnds).
        public DateTime? EndDate
        {
            get => endDate;
            set { endDate = value; numberOfOccurrences = null; }
        }

        public int? NumberOfOccurrences
        {
            get => numberOfOccurrences;
            set { numberOfOccurrences = value; endDate = null; }
        }

        public void NeverEnds()
        {
            endDate = null;
            numberOfOccurrences = null;
        }

        XElement IXmlValue.ToXml(string name) => new XElement(name, new XAttribute("Pattern", GetType().Name), new XAttribute("StartDate", StartDate),
            Store.Attr("EndDate", EndDate), Store.Attr("NumberOfOccurrences", NumberOfOccurrences), pattern);

        public sealed class DailyPattern : Recurrence
        {
            public DailyPattern() : this(default(DateTime), 1) { }

            public DailyPattern(DateTime startDate, int interval) : base(startDate, new XAttribute("Interval", interval)) { }
        }

        public sealed class WeeklyPattern : Recurrence
        {
            public WeeklyPattern(DateTime startDate, int interval, params DayOfTheWeek[] daysOfTheWeek)
                : base(startDate, new XAttribute("Interval", interval), new XAttribute("DaysOfTheWeek", string.Join(" ", daysOfTheWeek ?? new DayOfTheWeek[0]))) { }
        }

        public sealed class MonthlyPattern : Recurrence
        {
            public MonthlyPattern(DateTime startDate, int interval, int dayOfMonth)
                : base(startDate, new XAttribute("Interval", interval), new XAttribute("DayOfMonth", dayOfMonth)) { }
        }

        public sealed class RelativeMonthlyPattern : Recurrence
        {
            public RelativeMonthlyPattern(DateTime startDate, int interval, DayOfTheWeek dayOfTheWeek, DayOfTheWeekIndex dayOfTheWeekIndex)
                : base(startDate, new XAttribute("Interval", interval), new XAttribute("DayOfTheWeek", dayOfTheWeek), new XAttribute("DayOfTheWeekIndex", dayOfTheWeekIndex)) { }
        }

        public sealed class YearlyPattern : Recurrence
        {
            public YearlyPattern(DateTime startDate, Month month, int dayOfMonth)
                : base(startDate, new XAttribute("Month", month), new XAttribute("DayOfMonth", dayOfMonth)) { }
        }

        public sealed class RelativeYearlyPattern : Recurrence
        {
            public RelativeYearlyPattern(DateTime startDate, Month month, DayOfTheWeek dayOfTheWeek, DayOfTheWeekIndex dayOfTheWeekIndex)
                : base(startDate, new XAttribute("Month", month), new XAttribute("DayOfTheWeek", dayOfTheWeek), new XAttribute("DayOfTheWeekIndex", dayOfTheWeekIndex)) { }
        }
    }
}
