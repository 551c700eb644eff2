using System;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Collections
{
    /// <summary>
    /// A cache that produces missing values with a value factory
    /// </summary>
    internal class LazyCache<TKey, TValue>
    {
        Func<TKey, TValue> _valueFactory;

        Dictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();

        object _lock = new object();

        public LazyCache(Func<TKey, TValue> valueFactory)
        {
            _valueFactory = valueFactory;
        }

        /// <summary>
        /// Get a value with the specified key, or produce it
        /// with the value factory
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TValue GetValue(TKey key)
        {
            TValue val;
            // Read and check under the lock so that only one thread runs the
            // factory for a missing key.
            lock (_lock)
            {
                if (!_dict.TryGetValue(key, out val))
                {
                    // The factory runs inside the lock, so a slow factory holds up every other
                    // miss.
                    val = MakeValue(key);
                }
            }
            return val;
        }

        /// <summary>
        /// Directly set a value with a key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetValue(TKey key, TValue value)
        {
            lock (_lock)
            {
                _dict[key] = value;
            }
        }

        /// <summary>
        /// Look up a value with a key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TValue this[TKey key]
        {
            get { return GetValue(key); }
            set { SetValue(key, value); }
        }

        /// <summary>
        /// Remove a given value from the store 
        /// </summary>
        /// <param name="key"></param>
        public void Remove(TKey key)
        {
            // Runs under the lock, like SetValue.
            lock (_lock)
            {
                _dict.Remove(key);
            }
        }

        /// <summary>
        /// Clear the store
        /// </summary>
        public void Clear()
        {
            lock (_lock)
            {
                _dict.Clear();
            }
        }
        
        TValue MakeValue(TKey key)
        {
            var newValue = _valueFactory(key);
            _dict[key] = newValue;
            return newValue;
        }
    }
}
