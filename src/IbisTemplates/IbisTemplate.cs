/*
 * A named, serializable list of data sets that a flow step hands to the sender. IsStartupData
 * raises a change notice only when its value really changes. Both constructors start with an empty
 * collection, so IbisDatasets is null only if a caller replaces it with null.
 */
using GALSANIX.MVVM;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using GALSANIX.Classes.IbisDataSets;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisTemplates
{
    [Serializable]
    public class IbisTemplate : BindableBase
    {
        private bool _isStartupData;

        public string Name { get; set; }

        public bool IsStartupData
        {
            get => _isStartupData;
            set
            {
                if (_isStartupData.Equals(value))
                {
                    return;
                }

                _isStartupData = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<IbisDataSetAbstract> IbisDatasets { get; set; }

        public IbisTemplate()
        {
            IbisDatasets = new ObservableCollection<IbisDataSetAbstract>();
        }

        public IbisTemplate(string name) : this()
        {
            Name = name;
        }
    }
}
