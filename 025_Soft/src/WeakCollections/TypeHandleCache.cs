using System;
using System.Collections.Generic;
using System.Linq;

namespace WeakCollections
{
    /// <summary>
    ///     Dictionary with WeakReferences
    /// </summary>
    /// <typeparam name="TKey">The Dictionary Key, should not be weak referenced.</typeparam>
    /// <typeparam name="TValue">The Dictionary Value, should be weak referenced. Unreferenced objects will be removed by the framework at any time.</typeparam>
    internal sealed class TypeHandleCache<TKey, TValue> : IDictionary<TKey, TValue>
        where TValue : class
    {
        /// <summary>
        /// Values are held through WeakReference so the dictionary never keeps them alive; a key
        /// stays until Purge, Remove or Clear drops it, even after its value is collected.
        /// </summary>
        private IDictionary<TKey, WeakReference> dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeHandleCache{TKey, TValue}"/> class.
        /// </summary>
        public TypeHandleCache()
        {
            dictionary = new Dictionary<TKey, WeakReference>();
        }

        /// <summary>
        /// Adds a key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key to add.</param>
        /// <param name="value">The value to add.</param>
        public void Add(TKey key, TValue value)
        {
            // Purging first drops keys whose values were collected, so Add only throws for a
            // duplicate key whose value is still alive.
            Purge();
            // A null value becomes a reference with no target; lookups then report it missing,
            // while ContainsKey and Count still see the key.
            dictionary.Add(key, new WeakReference(value));
        }

        /// <summary>
        /// Determines whether the dictionary contains the specified key/
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <returns>True if the specified key is in the dictionary; False otherwise.</returns>
        public bool ContainsKey(TKey key)
        {
            // Also true for a key whose value has been collected; TryGetValue is the check that a
            // live value exists.
            return dictionary.ContainsKey(key);
        }

        /// <summary>
        /// All keys in the dictionary.
        /// </summary>
        public ICollection<TKey> Keys
        {
            // Includes keys whose values have already been collected.
            get { return dictionary.Keys; }
        }

        /// <summary>
        /// Removes the specified key, and its value from the dictionary.
        /// </summary>
        /// <param name="key">The key to remove.</param>
        /// <returns>True if the key was removed, False otherwise.</returns>
        public bool Remove(TKey key)
        {
            return dictionary.Remove(key);
        }

        /// <summary>
        /// Gets the value associated with the specifed key.
        /// </summary>
        /// <param name="key">The key to find.</param>
        /// <param name="value">Wwhen this method returns, contains the value assoociated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter.</param>
        /// <returns>True if the key is found in the dictionary; False otherwise.</returns>
        /// <remarks>
        ///     I made this method match the Dictionary.TryGetValue method. I know this is not
        ///     a FXCop approved coding style.
        /// </remarks>
        public bool TryGetValue(TKey key, out TValue value)
        {
            value = default(TValue);
            if (dictionary.ContainsKey(key))
            {
                // The target is read once into a local, so the value cannot be collected between
                // the null check and the return.
                value = dictionary[key].Target as TValue;
                // A collected value gives false even though the key is still stored.
                if (value != null) return true;
            }
            return false;
        }

        /// <summary>
        /// A collection of  values in the dictionary.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                // A read-only view over the backing dictionary, not a snapshot; later changes show
                // through it.
                return new WeakValueCollection(this);
            }
        }

        /// <summary>
        /// Gets or sets a specific value in the dictionary.
        /// </summary>
        /// <param name="key">The key of the pair.</param>
        /// <returns>The value associated with the specified key.</returns>
        public TValue this[TKey key]
        {
            get
            {
                if (dictionary.ContainsKey(key))
                {
                    TValue r = dictionary[key].Target as TValue;
                    if (r != null) return r;
                }
                // Unlike Dictionary, a missing or collected key yields null here instead of
                // KeyNotFoundException.
                return default(TValue);
            }
            set
            {
                // Assigning null removes the key, and assigning to an existing key replaces it
                // rather than throwing as Add does.
                if (value != null)
                {
                    Purge();
                    dictionary[key] = new WeakReference(value);
                }
                else dictionary.Remove(key);

            }
        }

        /// <summary>
        /// Adds the specified value to dictionary.
        /// </summary>
        /// <param name="item">The key value pair to add.</param>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Purge();
            // A null item.Value is stored the same way as in Add(key, value).
            dictionary.Add(item.Key, new WeakReference(item.Value));
        }

        /// <summary>
        /// Clears this dictionary.
        /// </summary>
        public void Clear()
        {
            dictionary.Clear();
        }

        /// <summary>
        /// Determines whether the dictionary contains the specified pair with a live value.
        /// </summary>
        /// <param name="item">The pair to check.</param>
        /// <returns>True if the key is present and its value is alive and equal to the pair's, False otherwise.</returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            if (dictionary.ContainsKey(item.Key))
            {
                TValue target = dictionary[item.Key].Target as TValue;
                if (target != null && EqualityComparer<TValue>.Default.Equals(target, item.Value))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the values to an array.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="arrayIndex">The starting index.</param>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            int offset = 0;

            // Only pairs with live values are copied, so fewer items than Count may be written; an
            // array that is too short throws IndexOutOfRangeException.
            foreach (var i in this)
            {
                array[arrayIndex + offset] = i;
                offset++;
            }
        }

        /// <summary>
        /// Counts the number of references.
        /// </summary>
        public int Count
        {
            // Counts every stored reference, including ones whose values were collected, so it can
            // exceed the number of pairs enumerated.
            get { return dictionary.Count; }
        }

        /// <summary>
        /// Returns whether the underlying dictionary is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return dictionary.IsReadOnly; }
        }

        /// <summary>
        /// Removes the specified key/value pair.
        /// </summary>
        /// <param name="item">This parameter is ignored.</param>
        /// <returns>Always False.</returns>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return false;
        }

        /// <summary>
        /// Gets the strongly typed enumerator.
        /// </summary>
        /// <returns>The strongly typed enumerator</returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Collected values are skipped. Adding or setting a value during enumeration changes
            // the backing Dictionary, and its enumerator then throws InvalidOperationException.
            foreach (var i in dictionary)
            {
                TValue value = i.Value.Target as TValue;
                if (value != null)
                    yield return new KeyValuePair<TKey, TValue>(i.Key, value);
            }
        }

        /// <summary>
        /// Gets the enumerator for this dictionary.
        /// </summary>
        /// <returns>Enumerator for this dictionary.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Purges the unreferenced entries in this dictionary.
        /// </summary>
        /// <remarks>
        /// This method should always be called before adding anything to the list.
        ///     This works because the calls flow through the public interface of this class.
        /// </remarks>
        private void Purge()
        {
            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            List<TKey> deadKeys = new List<TKey>();
            foreach (KeyValuePair<TKey, WeakReference> i in dictionary)
            {
                // A reference created for a null value is never alive, so such entries are purged
                // too.
                if (!i.Value.IsAlive)
                    deadKeys.Add(i.Key);
            }

            foreach (TKey key in deadKeys)
                dictionary.Remove(key);
        }

        private sealed class WeakValueCollection : ICollection<TValue>
        {
            private TypeHandleCache<TKey, TValue> parent;

            public WeakValueCollection(TypeHandleCache<TKey, TValue> parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Throws an exception, the collection is read only.
            /// </summary>
            public void Add(TValue item)
            {
                // The view only reads the parent, so every mutating member throws.
                throw new Exception("随便删除集合数据，这是不对哒！");
            }

            /// <summary>
            /// Throws an exception, the collection is read only.
            /// </summary>
            public void Clear()
            {
                throw new Exception("随便删除集合数据，这是不对哒！");
            }

            /// <summary>
            /// Verifies that te specfied value exists in the collection. Uses a linear
            /// search.
            /// </summary>
            /// <param name="item">The item to query.</param>
            /// <returns>True if the item is in the collection, False otherwise.</returns>
            public bool Contains(TValue item)
            {
                // With TValue constrained to class, == here compares references, not Equals.
                foreach (TValue value in this)
                    if (value == item)
                        return true;

                return false;
            }

            /// <summary>
            /// Copies the value collection to an array.
            /// </summary>
            /// <param name="array">The array to copy to.</param>
            /// <param name="arrayIndex">The starting index.</param>
            public void CopyTo(TValue[] array, int arrayIndex)
            {
                int offset = 0;

                foreach (TValue i in this)
                {
                    array[arrayIndex + offset] = i;
                    offset++;
                }
            }

            /// <summary>
            /// Count of all the entries.
            /// </summary>
            public int Count
            {
                // Counts dead references as well, so it can exceed the number of values
                // enumerated.
                get { return parent.dictionary.Values.Count; }
            }

            /// <summary>
            /// Returns True.
            /// </summary>
            public bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// Throws an exception, the collection is read-only.
            /// </summary>
            /// <param name="item">This parameter is ignored.</param>
            /// <returns>Throws an exception</returns>
            public bool Remove(TValue item)
            {
                throw new Exception("随便删除集合数据，这是不对哒！");
            }

            /// <summary>
            /// Strongly typed enumerator.
            /// </summary>
            /// <returns>Strongly typed enumerator.</returns>
            public IEnumerator<TValue> GetEnumerator()
            {
                foreach (WeakReference reference in parent.dictionary.Values)
                {
                    TValue value = reference.Target as TValue;
                    if (value != null)
                        yield return value;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
