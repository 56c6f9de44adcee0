using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows.Data;

namespace GALSANIX.Converter
{
    /// <summary>
    /// Gives the remembered values of one field for the form's input: from a data set's
    /// PredefinedValues, its Fields and the field, the values kept under the field's index. Further
    /// values only make the binding read again when the remembered values change.
    /// </summary>
    public class PredefinedValuesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ObservableConcurrentDictionary<int, string[]> predefined = values[0] as ObservableConcurrentDictionary<int, string[]>;
            IList fields = values[1] as IList;
            int index = fields?.IndexOf(values[2]) ?? -1;
            return predefined != null && predefined.ContainsKey(index) ? predefined[index] : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
