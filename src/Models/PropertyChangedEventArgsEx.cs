using System.ComponentModel;

namespace GALSANIX.Models
{
    /// <summary>
    /// PropertyChanged arguments that also carry the new value, e.g. the text a serial port has
    /// received for the property "Received".
    /// </summary>
    public class PropertyChangedEventArgsEx : PropertyChangedEventArgs
    {
        public object NewValue { get; }

        public PropertyChangedEventArgsEx(string propertyName, object newValue) : base(propertyName)
        {
            this.NewValue = newValue;
        }
    }
}
