/*
 * Turns HTML and RTF message bodies into plain text with CRLF line breaks. HtmlToText is a fixed
 * chain of regular-expression passes whose order matters. RtfToText reads the RTF once, character
 * by character, and keeps a stack of group states so that text inside non-text destinations is
 * dropped. GetEncoding turns a code page number into an Encoding without throwing; RtfToText uses
 * it for its starting encoding and again whenever \ansicpg appears.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Readable plain text from an HTML or RTF message body
    /// </summary>
    internal static class BodyText
    {
        #region Constants
        /// <summary>
        /// RTF destinations whose content is not text
        /// </summary>
        private static readonly HashSet<string> SKIPPED_DESTINATIONS = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer",
            "headerl", "headerr", "footerl", "footerr", "listtable", "listoverridetable",
            "rsidtbl", "generator", "themedata", "colorschememapping", "datastore", "latentstyles", "xmlnstbl"
        };
        #endregion

        #region Encoding
        /// <summary>
        /// The encoding of a Windows code page, p_objDefault when the code page is unknown
        /// </summary>
        internal static Encoding GetEncoding(int p_iCodePage, Encoding p_objDefault)
        {
            try
            {
                // A code page of zero or below goes straight to the default; a positive one the
                // platform does not know makes Encoding.GetEncoding throw, and the catch returns
                // the default instead.
                return p_iCodePage > 0 ? Encoding.GetEncoding(p_iCodePage) : p_objDefault;
            }
            catch (Exception)
            {
                return p_objDefault;
            }
        }
        #endregion

        #region HtmlToText
        /// <summary>
        /// The text of an HTML document: scripts, styles and tags removed, entities decoded
        /// </summary>
        internal static string HtmlToText(string p_strHtml)
        {
            // The backreference makes the closing tag match the opening name, so whole head, style
            // and script elements go with their content, even across lines.
            string l_strText = Regex.Replace(p_strHtml, @"<!--.*?-->|<(head|style|script)\b.*?</\1\s*>", string.Empty,
                RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // All whitespace, including the source's own line breaks, becomes single spaces first,
            // so only markup decides where lines break. Example: '<p>Hi</p>\n<p>there</p>' becomes
            // '<p>Hi</p> <p>there</p>', then '<p>Hi\n <p>there\n', then 'Hi\n there\n'.
            l_strText = Regex.Replace(l_strText, @"\s+", " ");
            l_strText = Regex.Replace(l_strText, @"<br\s*/?>|</(p|div|tr|li|h\d|table)\s*>", "\n", RegexOptions.IgnoreCase);
            l_strText = Regex.Replace(l_strText, @"<[^>]*>", string.Empty);
            // Entities are decoded only after the tags are gone, so a decoded '<' is never taken
            // for a tag; &nbsp; decodes to U+00A0, which is mapped to a space here so the next
            // pass can trim it.
            l_strText = WebUtility.HtmlDecode(l_strText).Replace('\u00a0', ' ');
            // In the example, 'Hi\n there\n' becomes 'Hi\nthere\n', and the trim and CRLF steps
            // below give 'Hi\r\nthere'.
            l_strText = Regex.Replace(l_strText, @" *\n *", "\n");
            l_strText = Regex.Replace(l_strText, @"\n{3,}", "\n\n");
            return l_strText.Trim().Replace("\n", "\r\n");
        }
        #endregion

        #region RtfToText
        /// <summary>
        /// The text of an RTF document: control words, groups of non-text destinations and
        /// the HTML tags of HTML encapsulated in RTF left out
        /// </summary>
        internal static string RtfToText(string p_strRtf)
        {
            StringBuilder l_objText = new StringBuilder();
            // Holds the skip state of each enclosing group, so skipping that starts inside a group
            // lasts only until that group closes.
            Stack<bool> l_objGroups = new Stack<bool>();
            Encoding l_objEncoding = GetEncoding(1252, Encoding.GetEncoding(28591));
            bool l_bSkip = false;
            int l_iFallbackChars = 0;
            int l_iPos = 0;

            while (l_iPos < p_strRtf.Length)
            {
                char l_cChar = p_strRtf[l_iPos++];
                if (l_cChar == '{')
                {
                    l_objGroups.Push(l_bSkip);
                }
                else if (l_cChar == '}')
                {
                    // A closing brace with no open group finds the stack empty and turns skipping
                    // off instead of throwing.
                    l_bSkip = l_objGroups.Count > 0 && l_objGroups.Pop();
                }
                else if (l_cChar == '\r' || l_cChar == '\n')
                {
                }
                else if (l_cChar != '\\' || l_iPos >= p_strRtf.Length)
                {
                    // A backslash that is the last character of the input is kept as text.
                    Append(l_objText, l_cChar.ToString(), l_bSkip, ref l_iFallbackChars);
                }
                else if (p_strRtf[l_iPos] == '\'' && l_iPos + 2 < p_strRtf.Length)
                {
                    byte l_byValue;
                    // The two hex digits after \' form one byte in the current encoding. All three
                    // characters are passed over even if they are not valid hex, and then nothing
                    // is appended.
                    if (byte.TryParse(p_strRtf.Substring(l_iPos + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out l_byValue))
                        Append(l_objText, l_objEncoding.GetString(new[] { l_byValue }), l_bSkip, ref l_iFallbackChars);
                    l_iPos += 3;
                }
                else if (!char.IsLetter(p_strRtf[l_iPos]))
                {
                    // \* makes the current group skipped and \~ becomes a space. Any other symbol
                    // is dropped, including a \' too close to the end to hold two digits.
                    char l_cSymbol = p_strRtf[l_iPos++];
                    if (l_cSymbol == '*')
                        l_bSkip = true;
                    else if (l_cSymbol == '~')
                        Append(l_objText, " ", l_bSkip, ref l_iFallbackChars);
                    else if (l_cSymbol == '\\' || l_cSymbol == '{' || l_cSymbol == '}')
                        Append(l_objText, l_cSymbol.ToString(), l_bSkip, ref l_iFallbackChars);
                }
                else
                {
                    // Letters, an optional signed number and one delimiting space are consumed
                    // together; only the next 40 characters are searched.
                    Match l_objWord = Regex.Match(p_strRtf.Substring(l_iPos, Math.Min(40, p_strRtf.Length - l_iPos)), @"^([a-zA-Z]+)(-?\d+)? ?");
                    l_iPos += l_objWord.Length;
                    string l_strWord = l_objWord.Groups[1].Value;
                    int l_iParam = l_objWord.Groups[2].Success ? int.Parse(l_objWord.Groups[2].Value) : -1;

                    if (SKIPPED_DESTINATIONS.Contains(l_strWord))
                        l_bSkip = true;
                    else if (l_strWord == "ansicpg")
                        l_objEncoding = GetEncoding(l_iParam, l_objEncoding);
                    else if (l_strWord == "par" || l_strWord == "line")
                        Append(l_objText, "\r\n", l_bSkip, ref l_iFallbackChars);
                    else if (l_strWord == "tab")
                        Append(l_objText, "\t", l_bSkip, ref l_iFallbackChars);
                    else if (l_strWord == "u" && l_objWord.Groups[2].Success)
                    {
                        Append(l_objText, ((char)(l_iParam < 0 ? l_iParam + 65536 : l_iParam)).ToString(), l_bSkip, ref l_iFallbackChars);
                        l_iFallbackChars = 1;
                    }
                }
            }
            return l_objText.ToString().Trim();
        }

        /// <summary>
        /// Appends text unless it is skipped or is the fallback character of a \u character
        /// </summary>
        private static void Append(StringBuilder p_objText, string p_strText, bool p_bSkip, ref int p_iFallbackChars)
        {
            // A pending fallback consumes exactly one piece, even a \'hh byte or one inside a
            // skipped group.
            if (p_iFallbackChars > 0)
            {
                p_iFallbackChars--;
                return;
            }
            if (!p_bSkip)
                p_objText.Append(p_strText);
        }
        #endregion
    }
}
