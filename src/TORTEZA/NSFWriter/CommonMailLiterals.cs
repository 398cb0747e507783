/*
 * Holds mail field names, a few one-letter values and two folder names, added to the shared item
 * names. CopyTo, BlindCopyTo and OrgConfidential repeat texts held in separate fields of
 * CommonCalLiterals.
 */
namespace TORTEZA.NSFWriter
{
    internal class CommonMailLiterals : CommonItemLiterals
    {
        internal static string SendTo = "SendTo";
        internal static string BlindCopyTo = "BlindCopyTo";
        internal static string CopyTo = "CopyTo";
        internal static string Memo = "Memo";
        internal static string DeliveryPriority = "DeliveryPriority";
        internal static string Importance = "Importance";
        /// <summary>
        /// Importance_L and Importance_H hold one-letter values rather than field names.
        /// </summary>
        internal static string Importance_L = "L";
        internal static string Importance_H = "H";
        internal static string KeepPrivate = "$KeepPrivate";
        internal static string OrgConfidential = "OrgConfidential";
        /// <summary>
        /// SENTITEMS holds text with a space, "SENT ITEMS", so its value does not equal its field
        /// name.
        /// </summary>
        internal static string SENTITEMS = "SENT ITEMS";
        internal static string PostedDate = "PostedDate";
        internal static string DRAFTS = "DRAFTS";
        internal static string DocCreatedDate = "DocCreatedDate";
        internal static string DisplayDate = "DisplayDate";
        internal static string DeliveredDate = "DeliveredDate";
    }
}
