using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>The error log of the list views.</summary>
    public static class MainUserControl
    {
        private static readonly Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("BriroNex");

        public static void LogError(string p_strClass, string p_strMethod, Exception p_objException)
        {
            m_objLogFile.LogError(p_strClass, p_strMethod, p_objException);
        }
    }

    /// <summary>The list views' shared resources: the keys of their shortcut commands.</summary>
    public class ResourceFetcher
    {
        public static readonly ResourceFetcher LocalManager = new ResourceFetcher();

        /// <summary>Key code (Keys value) to the list command it runs.</summary>
        public Dictionary<int, string> m_dictShortcutKeys = new Dictionary<int, string>
        {
            { (int)Keys.Down, "down" },
            { (int)Keys.Up, "up" },
            { (int)Keys.Space, "check" },
            { (int)(Keys.Control | Keys.A), "checkall" },
        };
    }
}

namespace TORTEZA.GalneVan.Widgets.MailHelper
{
    /// <summary>State a list view keeps for its shortcut keys.</summary>
    public class Common
    {
        public Dictionary<int, string> m_strShortcutKeys;
    }
}
