using System;
using System.Globalization;

namespace GALSANIX.Converter
{
    /// <summary>
    /// Text conversion of DS021neu. Its hints (IBIS_DATASET_HINT_DS021NEU_*) have font and size
    /// codes typed into the text with "0x" standing for the escape byte, e.g. "0xPZ" for the bytes
    /// 0x1B 0x50 0x5A. So every "0x" becomes the escape character (0x1B), and the rest goes through
    /// the IBIS character set of StringToIbisStringConverter.
    /// </summary>
    public class StringToDS021NeuConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new StringToIbisStringConverter().Convert(value, targetType, parameter, culture)?.ToString().Replace("0x", "\x1B");
        }
    }
}
