/*
 * Keeps cached values reachable only through weak references, so the garbage collector may reclaim
 * a value while its key is still stored. Each key maps to a WeakReference in an inner Dictionary.
 * Add and a non-null indexer set first purge entries whose targets are gone, then insert. Lookups,
 * Contains and enumeration treat a collected target as absent, but Count, Keys and ContainsKey
 * read the inner dictionary directly, so they still see dead entries until the next purge. Values
 * returns a read-only view that reads the same inner dictionary whenever it is enumerated.
 */
namespace Caching
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The class constraint on TValue lets "as TValue" work and lets null stand for "missing or
    /// collected".
    /// </summary>
    internal sealed class WeakReferenceDictionary<TKey, TValue> : ICollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>, IEnumerable, IEnumerable<KeyValuePair<TKey, TValue>> where TValue: class
    {
        /// <summary>
        /// An entry can outlive its target, so every read must check the WeakReference's Target.
        /// </summary>
        private IDictionary<TKey, WeakReference> dictionary;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WeakReferenceDictionary()
        {
            this.dictionary = new Dictionary<TKey, WeakReference>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(TKey key, TValue value)
        {
            // Purging first lets a key whose value was collected be added again; otherwise
            // Dictionary.Add would throw on the dead entry. A key whose value is still alive still
            // throws ArgumentException.
            this.PurgeDeadEntries();
            this.dictionary.Add(key, new WeakReference(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            this.PurgeDeadEntries();
            this.dictionary.Add(item.Key, new WeakReference(item.Value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            this.dictionary.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            TValue target;
            // A key whose value was collected gives false, the same as a missing key; a live value
            // is matched with the default equality comparer.
            if (!this.dictionary.ContainsKey(item.Key)) return false;

            target = this.dictionary[item.Key].Target as TValue;
            return (target != null) && EqualityComparer<TValue>.Default.Equals(target, item.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsKey(TKey key) { return this.dictionary.ContainsKey(key); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // Copies only live pairs, so fewer items than Count may be written; an array that is
            // too short throws IndexOutOfRangeException partway through.
            int c = 0;
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                array[arrayIndex + c] = pair;
                c++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(TKey key) { return this.dictionary.Remove(key); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(KeyValuePair<TKey, TValue> item) { return false; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryGetValue(TKey key, out TValue value)
        {
            value = default(TValue);
            // Both a missing key and a collected value give false with value null; a dead entry is
            // left in place.
            if (!this.dictionary.ContainsKey(key)) return false;

            value = this.dictionary[key].Target as TValue;
            return (value != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Copying Target into a local keeps the value alive while it is yielded. An Add during
            // enumeration purges the inner dictionary and makes its enumerator throw
            // InvalidOperationException.
            foreach (KeyValuePair<TKey, WeakReference> entry in this.dictionary)
            {
                TValue value = entry.Value.Target as TValue;
                if (value != null)
                {
                    yield return new KeyValuePair<TKey, TValue>(entry.Key, value);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PurgeDeadEntries()
        {
            // Keys are gathered first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws. Each purge walks every entry.
            List<TKey> list = new List<TKey>();
            foreach (KeyValuePair<TKey, WeakReference> pair in this.dictionary)
            {
                if (!pair.Value.IsAlive) list.Add(pair.Key);
            }

            foreach (TKey key in list)
            {
                this.dictionary.Remove(key);
            }
        }

        /// <summary>
        /// Counts dead entries too, so it can be larger than the number of pairs enumerated.
        /// </summary>
        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.dictionary.Count; } }
        public bool IsReadOnly { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.dictionary.IsReadOnly; } }
        public System.Collections.Generic.ICollection<TKey> Keys { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.dictionary.Keys; } }

        public TValue this[TKey key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                TValue target;
                // Unlike Dictionary, a missing or collected key gives null and never throws
                // KeyNotFoundException.
                if (!this.dictionary.ContainsKey(key)) return null;

                target = this.dictionary[key].Target as TValue;
                if (target != null) return target;

                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning null removes the key rather than storing a null target; a non-null
                // value replaces any existing entry.
                if (value != null)
                {
                    this.PurgeDeadEntries();
                    this.dictionary[key] = new WeakReference(value);
                }
                else
                {
                    this.dictionary.Remove(key);
                }
            }
        }

        public System.Collections.Generic.ICollection<TValue> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new view is built on every call; it holds no values and reads the owner's
                // entries each time it is enumerated.
                WeakValueCollection tf = new WeakValueCollection(this);
                return tf;
            }
        }

        private sealed class WeakValueCollection : ICollection<TValue>, IEnumerable<TValue>, IEnumerable
        {
            private WeakReferenceDictionary<TKey, TValue> owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WeakValueCollection(WeakReferenceDictionary<TKey, TValue> parent)
            {
                this.owner = parent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Add(TValue item)
            {
                // The view is read-only, so Add, Clear and Remove each throw instead of changing
                // the owner.
                throw new Exception(Strings.StringTable.W7wsSjZ3Zq(1674));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Clear()
            {
                throw new Exception(Strings.StringTable.W7wsSjZ3Zq(1764));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Contains(TValue item)
            {
                foreach (TValue value in this)
                {
                    // Matches by reference identity, not by Equals as the dictionary's Contains
                    // does.
                    if ((object) value == (object) item) return true;
                }
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CopyTo(TValue[] array, int arrayIndex)
            {
                int c = 0;
                foreach (TValue value in this)
                {
                    array[arrayIndex + c] = value;
                    c++;
                }
            }

            /// <summary>
            /// Counts every weak reference, dead ones included, so it can exceed the number of
            /// values enumerated.
            /// </summary>
            public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.owner.dictionary.Values.Count; } }
            public bool IsReadOnly { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Remove(TValue item)
            {
                throw new Exception(Strings.StringTable.W7wsSjZ3Zq(1854));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerator<TValue> GetEnumerator()
            {
                foreach (WeakReference reference in this.owner.dictionary.Values)
                {
                    TValue target = reference.Target as TValue;
                    if (target != null)
                    {
                        yield return target;
                    }
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
        }
    }
}
