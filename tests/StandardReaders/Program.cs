using System;
using System.Linq;
using FolkerKinzel.VCards;
using Ical.Net.DataTypes;

// Prints what a standard reader finds in each .vcf or .ics file named: one line per card or event,
// "ERROR <message>" when the file does not parse.
foreach (string file in args)
{
    try
    {
        if (file.EndsWith(".ics", StringComparison.OrdinalIgnoreCase))
        {
            foreach (var ev in Ical.Net.Calendar.Load(System.IO.File.ReadAllText(file)).Events)
                Console.WriteLine(string.Join("|",
                    "SUMMARY=" + ev.Summary, "LOCATION=" + ev.Location, "START=" + ev.DtStart?.Value.ToString("s"), "END=" + ev.DtEnd?.Value.ToString("s"),
                    "ORGANIZER=" + ev.Organizer?.Value, "ATTENDEES=" + string.Join(",", ev.Attendees.Select(a => a.Value)),
                    "RRULE=" + string.Join(",", ev.RecurrenceRules), "ALARMS=" + ev.Alarms.Count,
                    "OCCURRENCES=" + string.Join(",", ev.GetOccurrences(ev.DtStart).Take(6).Select(o => o.Period.StartTime.Value.ToString("yyyy-MM-dd")))));
        }
        else
        {
            foreach (VCard card in Vcf.Load(file))
                Console.WriteLine(string.Join("|",
                    "VERSION=" + card.Version, "FN=" + card.DisplayNames?.FirstOrDefault()?.Value,
                    "N=" + string.Join(",", card.NameViews?.FirstOrDefault()?.Value.Surnames ?? []) + ";" + string.Join(",", card.NameViews?.FirstOrDefault()?.Value.Given ?? []),
                    "EMAIL=" + string.Join(",", card.EMails?.Select(e => e?.Value) ?? []), "TEL=" + string.Join(",", card.Phones?.Select(p => p?.Value) ?? []),
                    "ORG=" + card.Organizations?.FirstOrDefault()?.Value.Name, "BDAY=" + card.BirthDayViews?.FirstOrDefault()?.Value));
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("ERROR " + e.Message);
    }
}
