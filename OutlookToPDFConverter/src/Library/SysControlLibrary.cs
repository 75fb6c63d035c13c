using System.Drawing;

namespace SysControlLibrary
{
    /// <summary>
    /// Colors of the controls
    /// </summary>
    public static class ClassUIConstants
    {
        public const string ButtonBackColor = "White";
        /// <summary>
        /// Form back color as "name|color"
        /// </summary>
        public const string FormBackColor = "FormBackColor|WhiteSmoke";
    }

    /// <summary>
    /// GetColor takes only a plain name or code, so the part of FormBackColor after '|' must be
    /// split off first.
    /// </summary>
    public static class ClassHelpers
    {
        /// <summary>
        /// The color of a name ("White") or an HTML code ("#FFFFFF"); empty for an empty name
        /// </summary>
        public static Color GetColor(string p_strColor)
        {
            // Null and empty both give Color.Empty without calling ColorTranslator.
            return string.IsNullOrEmpty(p_strColor) ? Color.Empty : ColorTranslator.FromHtml(p_strColor);
        }
    }
}
