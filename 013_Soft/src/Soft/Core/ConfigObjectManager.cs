/*
 * Loads and saves configuration objects as files, one file per type, with a process-wide cache so
 * each type is read from disk once. GetConfig resolves the directory and creates it if needed. It
 * then deserializes the file named by GetConfigFileName, falls back to a default instance, caches
 * the result, and rewrites the file when it was missing or its element layout differs from the
 * default's. SaveConfig reuses the cached file name for a known type and writes the object through
 * Serializer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Soft.Core;

namespace Soft.Core
{
	public class ConfigObjectManager
	{
		public static T GetConfig<T>() where T : class, new()
		{
			// An empty relative directory resolves to the application base directory itself.
			return ConfigObjectManager.GetConfig<T>(default(T), "", false);
		}

		public static T GetConfig<T>(string directory) where T : class, new()
		{
			// A directory passed without the flag is treated as absolute, unlike the parameterless
			// overload.
			return ConfigObjectManager.GetConfig<T>(default(T), directory, true);
		}

		public static T GetConfig<T>(string directory, bool absolutePath) where T : class, new()
		{
			return ConfigObjectManager.GetConfig<T>(default(T), directory, absolutePath);
		}

		public static T GetConfig<T>(T defaultT) where T : class, new()
		{
			return ConfigObjectManager.GetConfig<T>(defaultT, "", false);
		}

		public static T GetConfig<T>(T defaultT, string directory) where T : class, new()
		{
			return ConfigObjectManager.GetConfig<T>(defaultT, directory, true);
		}

		public static T GetConfig<T>(T defaultT, string directory, bool absolutePath) where T : class, new()
		{
			if (!absolutePath)
			{
				directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directory);
			}
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
			Type typeFromHandle = typeof(T);
			// The cache is keyed by type alone, so once a type is loaded, later calls return that
			// object whatever directory they name.
			ConfigHolder<T> wrapper = ConfigObjectManager.configCache[typeFromHandle] as ConfigHolder<T>;
			if (wrapper == null)
			{
				string fileName = ConfigObjectManager.GetConfigFileName(typeFromHandle);
				string text = Path.Combine(directory, fileName);
				T t = Serializer.UnpackFullPathFile(text, typeFromHandle) as T;
				if (defaultT == null)
				{
					defaultT = Activator.CreateInstance<T>();
				}
				string fileName2 = fileName;
				T target;
				// The loaded object wins; the default is used only when nothing of type T came
				// back from the file.
				if ((target = t) == null)
				{
					target = defaultT;
				}
				wrapper = new ConfigHolder<T>(fileName2, target);
				ConfigObjectManager.configCache[typeFromHandle] = wrapper;
				// Layout is compared against the default instance, not the loaded one. For
				// example, a class that gained a property serializes an extra element, so the
				// names diverge and the file is rewritten with the loaded values in the new
				// layout.
				if (t == null || !ConfigObjectManager.IsLayoutUnchanged<T>(text, defaultT))
				{
					ConfigObjectManager.SaveConfig<T>(wrapper.GetConfigValue(), directory);
				}
			}
			return wrapper.GetConfigValue();
		}

		public static void SaveConfig<T>(T target)
		{
			ConfigObjectManager.SaveConfig<T>(target, "", false);
		}

		public static void SaveConfig<T>(T target, string directory)
		{
			ConfigObjectManager.SaveConfig<T>(target, directory, true);
		}

		public static void SaveConfig<T>(T target, string directory, bool absolutePath)
		{
			if (target == null)
			{
				throw new ArgumentNullException(StringTable.Strings.xYnkN0vvKj(21678));
			}
			if (!absolutePath)
			{
				directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directory);
			}
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
			string text = null;
			Type type = typeof(T);
			if (type == typeof(object))
			{
				type = target.GetType();
			}
			// An existing cache entry keeps its held object and only its file name is reused, so a
			// cached GetConfig result is not replaced here.
			if (ConfigObjectManager.configCache.ContainsKey(type))
			{
				text = ((ConfigHolder<T>)ConfigObjectManager.configCache[type]).GetFileName();
			}
			else
			{
				text = ConfigObjectManager.GetConfigFileName(type);
				ConfigObjectManager.configCache[type] = new ConfigHolder<T>(text, target);
			}
			string fullPathFile = Path.Combine(directory, text);
			Serializer.PackFullPathFile(fullPathFile, target);
		}

		private static string GetConfigFileName(Type type)
		{
			string text = null;
			Attribute customAttribute = Attribute.GetCustomAttribute(type, typeof(ConfigurableAttribute));
			if (customAttribute != null)
			{
				text = ((ConfigurableAttribute)customAttribute).ConfigName;
			}
			if (string.IsNullOrEmpty(text))
			{
				// Without a configured name, the file is named after the type plus a fixed suffix.
				text = type.Name + StringTable.Strings.xYnkN0vvKj(21694);
			}
			else
			{
				// Any directory part of the configured name is dropped, e.g. "sub/app.xml" becomes
				// "app.xml", so the file always lands in the chosen directory.
				text = Path.GetFileName(text);
			}
			return text;
		}

		private static bool IsLayoutUnchanged<T>(string pathName, T current)
		{
			bool result = true;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				new XmlSerializer(typeof(T)).Serialize(memoryStream, current);
				memoryStream.Seek(0L, SeekOrigin.Begin);
				bool flag;
				bool flag2;
				XmlReader xmlReader = new XmlTextReader(pathName) { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore };
				XmlReader xmlReader2 = new XmlTextReader(memoryStream);
				try
				{
					// The non-short-circuit & advances both readers on every pass, so when one
					// runs out first, flag and flag2 record which one ended.
					while ((flag = xmlReader.Read()) & (flag2 = xmlReader2.Read()))
					{
						if (xmlReader.LocalName != xmlReader2.LocalName)
						{
							result = false;
							break;
						}
					}
				}
				finally
				{
					xmlReader.Close();
					xmlReader2.Close();
				}
				if (result)
				{
					// Matching node names so far still fail if one document has more nodes than
					// the other.
					result = (flag == flag2);
				}
			}
			return result;
		}

		private static Hashtable configCache = new Hashtable();

		private class ConfigHolder<T>
		{
			public ConfigHolder(string name, T target)
			{
				this.fileName = name;
				this.value = target;
			}

			public string GetFileName()
			{
				return this.fileName;
			}

			public T GetConfigValue()
			{
				return this.value;
			}

			private string fileName;

			private T value;
		}
	}
}
