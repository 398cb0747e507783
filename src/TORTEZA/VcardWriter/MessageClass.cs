/*
 * Holds one log4net logger that the static constructor creates before first use and shares through
 * an internal static field.
 */
using log4net;

namespace TORTEZA.VcardWriter
{
    class MessageClass
    {
        #region global va
        
        internal static ILog m_ObjLogger;
        #endregion
        public MessageClass()
        {
         
        }

        static MessageClass()
        {
            m_ObjLogger = LogManager.GetLogger("");
        }
    }
}
