using System;
using System.Collections.Generic;
using System.Linq;

namespace Soft.Core
{
	/// <summary>
	/// 一个允许Key重复的字典
	/// </summary>
	public class GroupValueDictionary<TKey, TValue> : IEnumerable<IGrouping<TKey, TValue>>, ILookup<TKey, TValue>, ICollection<TKey>, System.Collections.IEnumerable, IEnumerable<TKey>
	{
		/// <summary>
		/// Maps each key to its own value list; a key added without values keeps an empty list, so
		/// ContainsKey can be true while the key has no values.
		/// </summary>
		private Dictionary<TKey, IList<TValue>> _Dictionary = null;

		/// <summary>
		/// 分组
		/// </summary>
		/// <typeparam name="T2">键类型</typeparam>
		/// <typeparam name="TElement">值类型</typeparam>
		public class Grouping<T2, TElement> : IGrouping<T2, TElement>
		{
			private readonly IEnumerable<TElement> _elements;
			private readonly T2 _key;

			public Grouping(T2 key, IEnumerable<TElement> elements)
			{
				this._key = key;
				this._elements = elements;
			}

			#region IGrouping<T2, TElement> 成员

			T2 IGrouping<T2, TElement>.Key
			{
				get { return _key; }
			}

			#endregion

			#region IEnumerable<TElement> 成员

			/// <summary>
			/// Returns null rather than an empty enumerator when built with null elements; foreach
			/// over such a grouping throws.
			/// </summary>
			public IEnumerator<TElement> GetEnumerator()
			{
				if (_elements == null)
					return null;
				return _elements.GetEnumerator();
			}

			#endregion

			#region IEnumerable 成员

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// 初始化 GroupValueDictionary 结构 
		/// </summary>
		public GroupValueDictionary()
		{
			this._Dictionary = new Dictionary<TKey, IList<TValue>>();
		}

		private System.Collections.ICollection InnerCollection
		{
			get { return this._Dictionary; }
		}

		/// <summary>
		/// 获取键的个数
		/// </summary>
		public int Count
		{
			get { return this._Dictionary.Count; }
		}

		/// <summary>
		/// 获取所有的键
		/// </summary>
		public IEnumerable<TKey> Keys
		{
			get { return this._Dictionary.Keys; }
		}

		/// <summary>
		/// 从 System.Collections.IList 缓存中获取或设置与指定的键关联的值
		/// </summary>
		/// <param name="key">要获取的键</param>
		/// <returns>与指定的键关联的值</returns>
		public IEnumerable<TValue> this[TKey key]
		{
			// Throws KeyNotFoundException for an absent key, unlike TryGetValue.
			get { return this._Dictionary[key]; }
		}

		#region Members

		/// <summary>
		/// 从 System.Collections.IList 缓存中移除所有的键和值
		/// </summary>
		public void Clear()
		{
			this._Dictionary.Clear();
		}

		/// <summary>
		/// 判断 System.Collections.IList 缓存中是否包含带有指定键的元素
		/// </summary>
		/// <param name="key">要在 System.Collections.IList 缓存中定位的键</param>
		/// <returns>返回 true 表示包含，否返回 false</returns>
		public bool ContainsKey(TKey key)
		{
			return this._Dictionary.ContainsKey(key);
		}

		/// <summary>
		/// 将带有指定键的值添加到 System.Collections.IList 缓存中
		/// </summary>
		/// <param name="key">添加到 System.Collections.IList 中的元素的键</param>
		public void Add(TKey key)
		{
			// Passes exists=false, so Dictionary.Add throws if the key is already present;
			// existing values are never cleared by this call.
			AddValue(key, default(TValue), null, false, true);
		}

		/// <summary>
		/// 将带有指定键的值添加到 System.Collections.IList 缓存中
		/// </summary>
		/// <param name="key">添加到 System.Collections.IList 中的元素的键</param>
		/// <param name="value">要添加到 System.Collections.IList 中的值</param>
		public void Add(TKey key, TValue value)
		{
			IList<TValue> predicates;
			bool b = _Dictionary.TryGetValue(key, out predicates);
			// When the key exists, the value is appended to the stored list in place and the
			// dictionary entry is not touched.
			AddValue(key, value, predicates, b, false);
		}

		/// <summary>
		/// 从 System.Collections.IList 缓存中移除带有指定值的对象
		/// </summary>
		/// <param name="key">要移除的 System.Collections.IList 缓存中的元素的键</param>
		/// <returns>返回 true 表示移除成功，否返回 false</returns>
		public bool Remove(TKey key)
		{
			IEnumerable<TValue> d;
			return this.Remove(key, out d);
		}

		/// <summary>
		/// 从 System.Collections.IList 缓存中移除带有指定值的对象
		/// </summary>
		/// <param name="key">要移除的 System.Collections.IList 缓存中的元素的键</param>
		/// <param name="values">要移除的 System.Collections.IList 缓存中带有指定键的概要委托列表</param>
		/// <returns>返回 true 表示移除成功，否返回 false</returns>
		public bool Remove(TKey key, out IEnumerable<TValue> values)
		{
			bool _Result = false;

			IList<TValue> predicates;
			// The removed list is handed back through the out parameter; it is null when the key
			// was absent.
			if (this._Dictionary.TryGetValue(key, out predicates))
			{
				_Result = this._Dictionary.Remove(key);
			}
			values = predicates;
			return _Result;
		}

		/// <summary>
		/// 获取与指定的键相关联的值
		/// </summary>
		/// <param name="key">要获取的值的键</param>
		/// <param name="results">键对应的值，如果没有与键对应的值.则返回的是null</param>
		/// <returns>表示键key对应的值是否存在的标识.返回true表示存在,否则不存在</returns>
		public bool TryGetValue(TKey key, out IEnumerable<TValue> results)
		{
			IList<TValue> predicates;
			{
				bool _Result = this._Dictionary.TryGetValue(key, out predicates);
				results = predicates;
				return _Result;
			}
		}

		/// <summary>
		/// 和添加有关的私有方法
		/// </summary>
		/// <param name="key">键</param>
		/// <param name="value">要添加的值</param>
		/// <param name="predicates">键已有的值列表</param>
		/// <param name="exists">键是否已存在</param>
		/// <param name="createEmpty">是否只创建空的值列表</param>
		internal void AddValue(TKey key, TValue value, IList<TValue> predicates, bool exists, bool createEmpty)
		{
			// createEmpty wins over everything else: value is ignored and a fresh empty list is
			// made.
			if (createEmpty)
				predicates = new List<TValue>();
			else if (predicates == null)
				predicates = new List<TValue>() { value };
			else
				predicates.Add(value);

			// Only new keys are inserted; for existing keys the Add on the shared list above
			// already updated the stored values.
			if (!exists)
				this._Dictionary.Add(key, predicates);
		}
		#endregion

		/// <summary>
		/// 获取该实例的枚举数
		/// </summary>
		/// <returns>该实例的枚举数</returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Yields one pair per stored value, so a key with an empty list produces nothing and a
			// key with three values produces three pairs.
			foreach (KeyValuePair<TKey, IList<TValue>> kvp in _Dictionary)
			{
				foreach (var item in kvp.Value)
				{
					yield return new KeyValuePair<TKey, TValue>(kvp.Key, item);
				}
			}
		}

		#region ILookup<TKey, TValue> 成员

		/// <summary>
		/// 判断对象是否包含了指定的键
		/// </summary>
		/// <param name="key">需要判断的键</param>
		/// <returns>返回true表示包含，否则返回false</returns>
		bool ILookup<TKey, TValue>.Contains(TKey key)
		{
			return _Dictionary.ContainsKey(key);
		}

		/// <summary>
		/// 获取键的总个数
		/// </summary>
		int ILookup<TKey, TValue>.Count
		{
			get { return _Dictionary.Count; }
		}

		/// <summary>
		/// 获取指定键对应的值
		/// </summary>
		IEnumerable<TValue> ILookup<TKey, TValue>.this[TKey key]
		{
			get
			{
				return this[key];
			}
		}

		/// <summary>
		/// 获取分组的枚举数
		/// </summary>
		IEnumerator<IGrouping<TKey, TValue>> IEnumerable<IGrouping<TKey, TValue>>.GetEnumerator()
		{
			foreach (KeyValuePair<TKey, IList<TValue>> kvp in _Dictionary)
			{
				yield return new Grouping<TKey, TValue>(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Non-generic enumeration yields KeyValuePair&lt;TKey, IList&lt;TValue&gt;&gt;, one entry
		/// per key, unlike the generic enumerators.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _Dictionary.GetEnumerator();
		}

		#endregion

		#region ICollection<TKey> 成员

		void ICollection<TKey>.Add(TKey item)
		{
			Add(item);
		}

		void ICollection<TKey>.Clear()
		{
			_Dictionary.Clear();
		}

		bool ICollection<TKey>.Contains(TKey item)
		{
			return _Dictionary.ContainsKey(item);
		}

		void ICollection<TKey>.CopyTo(TKey[] array, int arrayIndex)
		{
			_Dictionary.Keys.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// 获取字段中包含的键/值对的数目
		/// </summary>
		int ICollection<TKey>.Count
		{
			// Counts keys, the same number as Count.
			get { return InnerCollection.Count; }
		}

		/// <summary>
		/// 获取一个值，该值指示 System.Collections.IList 是否为只读
		/// </summary>
		bool ICollection<TKey>.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// 从字段中移除带有指定键的值
		/// </summary>
		/// <param name="item">要移除的键</param>
		/// <returns>返回true表示删除成功，返回false表示删除失败</returns>
		bool ICollection<TKey>.Remove(TKey item)
		{
			return this.Remove(item);
		}

		/// <summary>
		/// 获取该实例的枚举数
		/// </summary>
		/// <returns>该实例的枚举数</returns>
		IEnumerator<TKey> IEnumerable<TKey>.GetEnumerator()
		{
			return _Dictionary.Keys.GetEnumerator();
		}
		#endregion
	}

}
