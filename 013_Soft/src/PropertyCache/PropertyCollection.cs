/*
 * Holds the per-type reflection results that TypeDescriptorCache.ForType builds: the property
 * list, the matching descriptors, and reader and writer accessors keyed by PropertyInfo. The
 * getters hand out the live collections, so callers fill them in place rather than through methods
 * of this class.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace PropertyCache
{
	internal sealed class PropertyCollection
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public List<PropertyInfo> GetProperties()
		{
			return properties;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public Dictionary<PropertyInfo, ValueGetters.IValueGetter> GetReaders()
		{
			return readers;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public Dictionary<PropertyInfo, ValueSetters.IValueSetter> GetWriters()
		{
			return writers;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public List<PropertyDescriptor> GetDescriptors()
		{
			return descriptors;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyCollection()
		{
			properties = new List<PropertyInfo>();
			descriptors = new List<PropertyDescriptor>();
			readers = new Dictionary<PropertyInfo, ValueGetters.IValueGetter>();
			writers = new Dictionary<PropertyInfo, ValueSetters.IValueSetter>();
		}

		/// <summary>
		/// Kept in the same order as descriptors, because ForType appends to both together, so
		/// index i in each list refers to the same property.
		/// </summary>
		private List<PropertyInfo> properties;

		private List<PropertyDescriptor> descriptors;

		private Dictionary<PropertyInfo, ValueGetters.IValueGetter> readers;

		private Dictionary<PropertyInfo, ValueSetters.IValueSetter> writers;
	}
}
