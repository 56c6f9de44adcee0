namespace GALSANIX.Classes.Extensions
{
    using System.Text;


    /// <summary>
    /// Extension helpers that strip characters XML 1.0 does not allow.
    /// </summary>
    internal static class ValidateXmlStringExtension
    {
        /// <summary>
        /// See <a href="http://www.w3.org/TR/xml/#charsets">XML CHARACTER SET</a> the constructed string 
        /// </summary>
        /// <param name="s">the string to test</param>
        /// <param name="startIndex">the start index to start checking from</param>
        /// <remarks>
        /// Implementation source <a href="http://stackoverflow.com/a/961504">Stackoverflow</a> XmlSanitizeString() method
        /// </remarks>
        public static string ToValidXmlString(this string s, int startIndex = 0)
        {
            int index = IndexOfFirstInvalidXmlChar(s, startIndex);  
            // Fast path: when nothing is invalid, the same string instance is returned and no
            // builder is allocated. Null or empty input comes back unchanged.
            if (index < 0) return s;                                

            startIndex = index;                                    
            int len = s.Length;
            // looks like this string contains invalid chars, brace for impact
            var sb = new StringBuilder(len);
            // Copies the clean prefix in one append before scanning the rest character by
            // character.
            if (startIndex > 0) sb.Append(s, 0, startIndex);        

            for (var i = startIndex; i < len; i++)
            {
                // Illegal characters are dropped, not replaced, so the result can be shorter than
                // the input. A surrogate pair is one legal character above 0xFFFF and stays whole.
                if (char.IsSurrogatePair(s, i)) sb.Append(s[i]).Append(s[++i]);
                else if (IsLegalXmlChar(s[i])) sb.Append(s[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks the passed in s string and returns the first invalid character index, 
        /// if there are no invalid string then -1 is returned
        /// </summary>
        /// <param name="s">the string to test</param>
        /// <param name="startIndex">the start index to start checking from</param>
        /// <returns>the first invalid character or -1 if none found</returns>
        /// <remarks>
        /// Implementation source <a href="http://stackoverflow.com/a/961504">Stackoverflow</a> SanitizeXmlString() method
        /// </remarks>
        public static int IndexOfFirstInvalidXmlChar(string s, int startIndex = 0)
        {
            // Null, empty or a start at or past the end all report -1, meaning nothing was found.
            if (string.IsNullOrEmpty(s) || startIndex >= s.Length) return -1;
            // A negative start is clamped to 0 rather than throwing.
            if (startIndex < 0) startIndex = 0;

            int len = s.Length;
            for (var i = startIndex; i < len; i++)
            {
                if (char.IsSurrogatePair(s, i)) i++;
                else if (!IsLegalXmlChar(s[i])) return i;
            }

            return -1;
        }

        /// <summary>
        /// Determines whether a character is a legal XML character.
        /// </summary>
        /// <param name="c">The character.</param>
        /// <returns>
        ///   <c>true</c> if the character is legal XML character, otherwise <c>false</c>.
        /// </returns>
        /// <remarks>
        /// Implementation source <a href="http://stackoverflow.com/a/961504">Stackoverflow</a> IsLegalXmlChar() method
        /// </remarks>
        public static bool IsLegalXmlChar(char c)
        {
            // Covers most of the Basic Multilingual Plane below the surrogate range.
            if (c >= 0x20 && c <= 0xD7FF) return true;
            // Below 0x20, only tab, line feed and carriage return are allowed.
            if (c < 0x20) return c == 0x9 || c == 0xA || c == 0xD;
            // A surrogate half alone is illegal; the callers keep a whole pair.
            return c >= 0xE000 && c <= 0xFFFD || c > 0xFFFF;
        }
    }
}
