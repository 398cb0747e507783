/*
 * Holds one static exception logger shared by all users of this class.
 */
namespace GalneVan.Tools.SysGridView2
{
    class MessageClass
    {
        public static Logger.ExceptionLogger _object_LogFile = new Logger.ExceptionLogger("");
    }
}
