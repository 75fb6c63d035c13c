using System;
using System.IO;
using System.Text;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Reads the program's protected (Base64 encoded) XML files
    /// </summary>
    internal class FileProtection
    {
        /// <summary>
        /// The XML text of a protected file
        /// </summary>
        internal string DecryptXMLFile(string p_strFilePath)
        {
            // The file must hold Base64 text of UTF-8 bytes. A missing file, or text that is not
            // valid Base64 after trimming, throws to the caller.
            return Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(p_strFilePath).Trim()));
        }
    }
}
