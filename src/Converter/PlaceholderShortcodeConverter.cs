using GALSANIX.Classes.Placeholder;
using System;
using System.Globalization;

namespace GALSANIX.Converter
{
    /// <summary>
    /// Writes the name of a placeholder shortcode as its class is named, so "&lt;date=HH:mm&gt;"
    /// gives "&lt;Date=HH:mm&gt;" for PlaceholderDate. A name without a placeholder class stays as
    /// typed.
    /// </summary>
    public class PlaceholderShortcodeConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string shortcode = value?.ToString() ?? "";
            if (shortcode.Length < 2)
            {
                return shortcode;
            }
            // The name runs from after '<' up to the first '=' or the closing '>'.
            int end = shortcode.IndexOf('=');
            end = end < 0 ? shortcode.Length - 1 : end;
            string name = shortcode.Substring(1, end - 1);
            Type type = Type.GetType($"{typeof(PlaceholderAbstract).Namespace}.Placeholder{name}", false, true);
            if (type == null)
            {
                return shortcode;
            }
            return shortcode.Substring(0, 1) + type.Name.Substring("Placeholder".Length) + shortcode.Substring(end);
        }
    }
}
