/*
 * Declares two three-level enums, Priority and Importance, each ordered Low, Medium, High.
 */
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using log4net;

namespace TxtWriter
{
    public enum Priority
    {
        Low,
        Medium,
        High

    }
    public enum Importance
    {
        Low,
        Medium,
        High
    }
}
