using System;
using System.Globalization;

namespace GALSANIX.Converter
{
    /// <summary>
    /// Writes a number in IBIS hexadecimal, whose digits are the characters 0x30 to 0x3F: "0" to
    /// "9", then ":" (10), ";" (11), "&lt;" (12), "=" (13), "&gt;" (14) and "?" (15). An int gives as
    /// many digits as it needs, e.g. 40 gives "28" and 10 gives ":". A decimal text keeps its
    /// width, e.g. "0042" gives "002:". Anything that isn't a number gives null.
    /// </summary>
    public class NumberToIbisHexConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int number)
            {
                return NumberToIbisHexConverter.ToIbisHex(number, 0);
            }
            string text = value as string;
            if (text != null && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                return NumberToIbisHexConverter.ToIbisHex(number, text.Length);
            }
            return null;
        }

        private static string ToIbisHex(int number, int width)
        {
            char[] digits = number.ToString("X", CultureInfo.InvariantCulture).PadLeft(width, '0').ToCharArray();
            for (int i = 0; i < digits.Length; i++)
            {
                // 'A' to 'F' follow '9' directly in the IBIS digits: 'A' becomes ':' and so on.
                if (digits[i] >= 'A')
                {
                    digits[i] = (char)(digits[i] - 'A' + ':');
                }
            }
            return new string(digits);
        }
    }
}
