// Stand-in for ObservableConcurrentDictionary<TKey,TValue> of ParallelExtensionsExtras, which no
// package registry serves here. Written from the program's callers: Add, the indexer, ContainsKey
// and enumeration, with collection and property change notifications for WPF bindings.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace System.Collections.Concurrent
{
    /// <summary>
    /// A thread-safe dictionary that reports every change. Collection changes are reported as a
    /// reset, since a dictionary has no item order that a view could follow by index.
    /// </summary>
    public class ObservableConcurrentDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly ConcurrentDictionary<TKey, TValue> _dictionary = new ConcurrentDictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get { return this._dictionary[key]; }
            set
            {
                this._dictionary[key] = value;
                this.OnChanged();
            }
        }

        public int Count => this._dictionary.Count;

        /// <summary>
        /// Adds a new key, or replaces the value of a key already held.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            this._dictionary[key] = value;
            this.OnChanged();
        }

        public bool ContainsKey(TKey key)
        {
            return this._dictionary.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return this._dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void OnChanged()
        {
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Count)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
