using System.Globalization;
using System.Reflection;
using System.Resources;

namespace PelneFen
{
    /// <summary>
    /// Looks up localised strings in a resource of an assembly, by name and culture name (e.g. "en-US").
    /// </summary>
    public class ClassResourceManager
    {
        private readonly ResourceManager m_objResourceManager;

        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
        {
            m_objResourceManager = new ResourceManager(p_strBaseName, p_objAssembly);
        }

        /// <summary>
        /// The string p_strName in the culture p_strCulture (falling back to the neutral strings); null when there is none.
        /// </summary>
        public string GetString(string p_strName, string p_strCulture)
        {
            return m_objResourceManager.GetString(p_strName, CultureInfo.GetCultureInfo(p_strCulture));
        }
    }
}
