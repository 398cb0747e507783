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
        public Dictionary<int, string> m_dictShortcutKeys = new Dictionary<int, string>();

        public ResourceFetcher()
        {
            Add();
        }

        /// <summary>Adds the list commands' shortcut keys (again where a view changed them).</summary>
        public void Add()
        {
            m_dictShortcutKeys[(int)Keys.Down] = "down";
            m_dictShortcutKeys[(int)Keys.Up] = "up";
            m_dictShortcutKeys[(int)Keys.Space] = "check";
            m_dictShortcutKeys[(int)(Keys.Control | Keys.A)] = "checkall";
        }
    }

    /// <summary>State a list view keeps for its shortcut keys.</summary>
    public class Common
    {
        public Dictionary<int, string> m_strShortcutKeys;
    }
}

namespace TORTEZA.GalneVan.Widgets.MailHelper
{
    /// <summary>The mail list's name for the list views' Common.</summary>
    public class Common : global::GalneVan.Widgets.BriroNex.Common
    {
    }
}
