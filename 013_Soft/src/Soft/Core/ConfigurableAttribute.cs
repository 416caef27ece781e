/*
 * Marks a class as a configuration type and can name its file; without a name, ConfigName stays
 * null and the type name is used instead.
 */
using System;
using System.Xml.Serialization;
using Soft.Core;

namespace Soft.Core
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public class ConfigurableAttribute : Attribute
	{
		public ConfigurableAttribute()
		{
		}

		public ConfigurableAttribute(string configName)
		{
			this.configName = configName;
		}

		public string ConfigName
		{
			get
			{
				return this.configName;
			}
		}

		private string configName;
	}
}
