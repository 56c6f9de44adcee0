using System;
using System.Globalization;
using System.Text;

namespace GALSANIX.Converter
{
    /// <summary>
    /// The 7-bit German character set of the IBIS bus: Convert writes "Ä" as "[", "Ö" as "\", "Ü"
    /// as "]", "ä" as "{", "ö" as "|", "ü" as "}" and "ß" as "~". ConvertBack reads them back.
    /// </summary>
    public class StringToIbisStringConverter
    {
        private const string German = "ÄÖÜäöüß";
        private const string Ibis = "[\\]{|}~";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return StringToIbisStringConverter.Replace(value?.ToString(), German, Ibis);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return StringToIbisStringConverter.Replace(value?.ToString(), Ibis, German);
        }

        private static string Replace(string text, string from, string to)
        {
            if (text == null)
            {
                return null;
            }
            StringBuilder builder = new StringBuilder(text);
            for (int i = 0; i < from.Length; i++)
            {
                builder.Replace(from[i], to[i]);
            }
            return builder.ToString();
        }
    }
}
