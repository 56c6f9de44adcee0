using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALSANIX.MVVM
{
    /// <summary>
    /// Base of every bindable model: data sets, fields, flows, triggers, sender and templates.
    /// It has no public property, so XmlSerializer writes nothing of its own.
    /// </summary>
    [Serializable]
    public abstract class BindableBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with a property name, or with none from inside a property setter.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
