using System.Collections;
using System.Runtime.CompilerServices;

namespace ICommon
{
    /// <summary>
    /// Process-wide cache keyed by string; entries are never removed.
    /// </summary>
    internal class DataCache
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetCache(string key)
        {
            // Hashtable returns null for a missing key instead of throwing, so null means "not
            // cached" or "cached as null".
            return _cacheItems[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCache(string key, object obj)
        {
            // A key stored with a null value also reads as null, so presence is tested by key
            // before Add.
            if (!_cacheItems.ContainsKey(key))
            {
                _cacheItems.Add(key, obj);
                return;
            }
            _cacheItems[key] = obj;
        }

        private static Hashtable _cacheItems = new Hashtable();
    }
}
