/*
 * Holds calendar item field names as static strings. They add to the shared names inherited from
 * CommonItemLiterals, so callers can reach both sets through this one class name. Each value is
 * the exact text of a name. The fields are static but not readonly, so a reassignment anywhere in
 * the assembly changes what every later reader sees.
 */
namespace TORTEZA.NSFWriter 
{
    internal class CommonCalLiterals : CommonItemLiterals
    {
        internal static string AltChair = "AltChair";
        internal static string Chair = "Chair";
        internal static string Owner = "Owner";
        /// <summary>
        /// CopyTo, BlindCopyTo and OrgConfidential have the same text as the like-named fields in
        /// CommonMailLiterals, but they are separate fields. Reassigning one leaves the other
        /// unchanged.
        /// </summary>
        internal static string CopyTo = "CopyTo";
        internal static string BlindCopyTo = "BlindCopyTo";
        internal static string OrgConfidential = "OrgConfidential";
        /// <summary>
        /// Values that start with a dollar sign, like this one, include it as part of the text, so
        /// it must be kept wherever the name is matched.
        /// </summary>
        internal static string PublicAccess = "$PublicAccess";
        internal static string BusyPriority = "$BusyPriority";
        internal static string AltFYINames = "AltFYINames";
        internal static string FYIAttendees = "FYIAttendees";
        internal static string INetFYINames = "INetFYINames";
        internal static string tmpFYIAttendees = "tmpFYIAttendees";
        internal static string RequiredAttendees = "RequiredAttendees";
        internal static string AltRequiredNames = "AltRequiredNames";
        internal static string INetRequiredNames = "INetRequiredNames";
        internal static string tmpRequiredAttendees = "tmpRequiredAttendees";
        internal static string AltOptionalNames = "AltOptionalNames";
        internal static string INetOptionalNames = "INetOptionalNames";
        internal static string tmpOptionalAttendees = "tmpOptionalAttendees";
        internal static string Location = "Location";
        internal static string Alarm = "$Alarm";
        internal static string AlarmOffset = "$AlarmOffset";
        internal static string AlarmUnit = "$AlarmUnit";
        internal static string Repeats = "Repeats";
        internal static string OrgRepeats = "OrgRepeats";
        internal static string RepeatForUnit = "RepeatForUnit";
        internal static string RepeatUnit = "RepeatUnit";
        internal static string RepeatInterval = "RepeatInterval";
        internal static string RepeatHow = "RepeatHow";
        /// <summary>
        /// RepeatHow_U, RepeatHow_F and RepeatsType_W hold one-letter values rather than field
        /// names, unlike the members around them.
        /// </summary>
        internal static string RepeatHow_U = "U";
        internal static string RepeatHow_F = "F";
        internal static string RepeatsType_W = "W";
        internal static string RepeatStartDate = "RepeatStartDate";
        internal static string RepeatEndDates = "RepeatEndDates";
        internal static string RepeatUntil = "RepeatUntil";
        internal static string RepeatFor = "RepeatFor";

        internal static string RepeatAdjust = "RepeatAdjust";
        internal static string RepeatWeekends = "RepeatWeekends";
        internal static string AppointmentType = "AppointmentType";
    }
}
