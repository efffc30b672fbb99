/*
 * Generic two-way map between keys and values, kept as a pair of dictionaries that Register writes
 * together. Subclasses fill it from their own sources. Initialize carries the Inject attribute, so
 * Zenject calls it after injection, and it forwards to OnInitialize. Both lifecycle hooks do
 * nothing by default. Lookups that miss return default(TKey) or default(TValue), with no -1
 * sentinel.
 */
using System;
using System.Collections.Generic;
using Zenject;
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Mapping
{
    public abstract class Mapper<TKey, TValue> : IMapper<TKey, TValue>, IDisposable
    {
        private readonly Dictionary<TKey, TValue> _valueByKey;
        private readonly Dictionary<TValue, TKey> _keyByValue;

        protected Mapper()
        {
            _valueByKey = new Dictionary<TKey, TValue>(); 
            _keyByValue = new Dictionary<TValue, TKey>(); 
        }

        [Inject]
        public void Initialize()
        {
            OnInitialize();
        }

        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// A null value throws here, because Dictionary keys cannot be null.
        /// </summary>
        public TKey GetKey(TValue value)
        {
            _keyByValue.TryGetValue(value, out var id);
            return id;
        }

        public TValue GetValue(TKey key)
        {
            _valueByKey.TryGetValue(key, out var item);
            return item;
        }

        protected virtual void OnInitialize()
        {
        }
        protected virtual void OnDispose()
        {
        }

        protected void Register(TKey key, TValue value)
        {
            _keyByValue[value] = key;
            _valueByKey[key] = value;
        }

        protected void Unregister(TKey key)
        {
            _valueByKey.TryGetValue(key, out var item);
            Remove(key, item);
        }

        protected void Unregister(TValue item)
        {
            _keyByValue.TryGetValue(item, out var id);
            Remove(id, item);
        }

        private void Remove(TKey id, TValue item)
        {
            _valueByKey.Remove(id);
            _keyByValue.Remove(item);
        }
    }
}
