using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// Reads the strings of a resource of an assembly in a given language
    /// </summary>
    public class ClassResourceManager
    {
        private readonly ResourceManager m_objResourceManager;

        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
        {
            // The resources are found only when a string is read, so a wrong base name fails in
            // GetString.
            m_objResourceManager = new ResourceManager(p_strBaseName, p_objAssembly);
        }

        /// <summary>
        /// The string of a key in a language such as "en-US"
        /// </summary>
        public string GetString(string p_strKey, string p_strLanguage)
        {
            // An unknown language name throws CultureNotFoundException here.
            return m_objResourceManager.GetString(p_strKey, new CultureInfo(p_strLanguage));
        }
    }
}
