/*
 * A single, lazily created instance that stores objects keyed by their hash code. AddObject keeps
 * the first object stored under a given hash code and ignores later objects with the same code.
 * GetObject returns the stored object whose hash code matches the argument, or null.
 */
using System;
using System.Collections.Generic;

namespace GALSANIX.Classes.Singletons
{
    public sealed class Singleton
    {
        private static readonly Lazy<Singleton> _lazy = new Lazy<Singleton>(() => new Singleton());
        private readonly Dictionary<int, object> _data = new Dictionary<int, object>();

        private Singleton()
        {
        }

        public static Singleton Instance => _lazy.Value;

        public void AddObject(object obj)
        {
            if (!_data.ContainsKey(obj.GetHashCode()))
            {
                _data.Add(obj.GetHashCode(), obj);
            }
        }

        public object GetObject(object obj)
        {
            return !_data.ContainsKey(obj.GetHashCode()) ? null : _data[obj.GetHashCode()];
        }
    }
}
