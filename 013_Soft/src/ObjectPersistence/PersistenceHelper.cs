/*
 * Saves and loads objects as files under the application base directory or at an explicit path,
 * and converts objects to and from XML bytes or strings. XML goes through an XmlSerializer built
 * from the object's runtime type on save and from the caller's Type on load. Binary goes through
 * BinaryFormatter with an optional type binder. The encrypted forms chain SerializeXmlToString,
 * Soft.Core.DESEncrypt and Encoding.Default. Most methods catch every exception, so a failed load
 * returns null and a failed save returns normally, while SerializeXmlToBytes and
 * SerializeXmlToString let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

namespace ObjectPersistence
{
	internal class PersistenceHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveXmlInAppDirectory(string fileName, object value)
		{
			TextWriter textWriter = null;
			try
			{
				// The root type comes from the instance, so a null value throws here, the empty
				// catch absorbs it, and no file is opened.
				Type type = value.GetType();
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				// Passing false overwrites any existing file, and Encoding.Unicode writes UTF-16
				// with a byte order mark, which the StreamReader in the load methods detects on
				// its own.
				textWriter = new StreamWriter(PersistenceHelper.GetAppFilePath(fileName), false, Encoding.Unicode);
				xmlSerializer.Serialize(textWriter, value);
			}
			catch
			{
			}
			finally
			{
				// The null check covers failures that happen before the writer opens, such as a
				// null value or an unusable path.
				if (textWriter != null)
				{
					textWriter.Close();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveXmlToFile(string path, object value)
		{
			TextWriter textWriter = null;
			try
			{
				Type type = value.GetType();
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				// The path is used as given, so a relative path resolves against the process's
				// current directory rather than the application directory.
				textWriter = new StreamWriter(path, false, Encoding.Unicode);
				xmlSerializer.Serialize(textWriter, value);
			}
			catch
			{
			}
			finally
			{
				if (textWriter != null)
				{
					textWriter.Close();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object LoadXmlFromAppDirectory(string fileName, Type type)
		{
			// The result stays null if the file is missing, is unreadable, or holds XML that does
			// not match type, so callers must cast it and check for null.
			object result = null;
			TextReader textReader = null;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				string filePath = PersistenceHelper.GetAppFilePath(fileName);
				textReader = new StreamReader(filePath);
				result = xmlSerializer.Deserialize(textReader);
			}
			catch
			{
			}
			finally
			{
				if (textReader != null)
				{
					textReader.Close();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object LoadXmlFromFile(string path, Type type)
		{
			object result = null;
			TextReader textReader = null;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				textReader = new StreamReader(path);
				result = xmlSerializer.Deserialize(textReader);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (textReader != null)
				{
					textReader.Close();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveBinary(string fileName, object value)
		{
			FileStream fileStream = null;
			try
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				fileStream = new FileStream(PersistenceHelper.GetAppFilePath(fileName), FileMode.OpenOrCreate);
				binaryFormatter.Serialize(fileStream, value);
				// The stream is closed here on success, and the catch closes it only on failure,
				// which is why there is no finally block.
				fileStream.Close();
			}
			catch
			{
				if (fileStream != null)
				{
					fileStream.Close();
					fileStream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object LoadBinary(string fileName, Type type)
		{
			object result = null;
			Stream stream = null;
			try
			{
				IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The type only sets which assembly the binder allows, and the returned object is
				// never checked against type itself. A null type sets no binder at all.
				if (type != null)
				{
					formatter.Binder = new ExpectedTypeBinder(type);
				}
				stream = new FileStream(PersistenceHelper.GetAppFilePath(fileName), FileMode.Open, FileAccess.Read);
				object loaded = formatter.Deserialize(stream);
				stream.Close();
				return loaded;
			}
			catch
			{
				if (stream != null)
				{
					stream.Close();
					stream.Dispose();
				}
			}
			// This line is reached only when an exception was caught, so it returns null.
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] SerializeXmlToBytes(object value)
		{
			Type type = value.GetType();
			XmlSerializer xmlSerializer = new XmlSerializer(type);
			byte[] buffer;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				xmlSerializer.Serialize(memoryStream, value);
				buffer = memoryStream.ToArray();
			}
			return buffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SerializeXmlToString(object value)
		{
			string result = string.Empty;
			try
			{
				using (StringWriter stringWriter = new StringWriter())
				{
					XmlSerializer xmlSerializer = new XmlSerializer(value.GetType());
					XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
					// Mapping the empty prefix to the empty namespace stops XmlSerializer from
					// adding xmlns:xsi and xmlns:xsd declarations to the root element.
					xmlSerializerNamespaces.Add(string.Empty, string.Empty);
					xmlSerializer.Serialize(stringWriter, value, xmlSerializerNamespaces);
					result = stringWriter.ToString();
				}
			}
			catch
			{
				// The exception is rethrown unchanged, so this method reports failures to its
				// caller, unlike the load helpers.
				throw;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object DeserializeXmlFromBytes(byte[] data, Type type)
		{
			object result = null;
			// The serializer is built outside the try, so a null type throws to the caller, as
			// does null data in the MemoryStream constructor. Only errors during deserialization
			// yield null.
			XmlSerializer xmlSerializer = new XmlSerializer(type);
			using (MemoryStream memoryStream = new MemoryStream(data))
			{
				try
				{
					result = xmlSerializer.Deserialize(memoryStream);
				}
				catch
				{
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object DeserializeXmlFromString(string xml, Type type)
		{
			object result;
			try
			{
				using (StringReader stringReader = new StringReader(xml))
				{
					XmlSerializer xmlSerializer = new XmlSerializer(type);
					result = xmlSerializer.Deserialize(stringReader);
				}
			}
			catch
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveEncryptedInAppDirectory(string fileName, object value)
		{
			try
			{
				string path = PersistenceHelper.GetAppFilePath(fileName);
				// A null value makes SerializeXmlToString throw, and the outer catch absorbs it,
				// so no file is written.
				string text = PersistenceHelper.SerializeXmlToString(value);
				text = Soft.Core.DESEncrypt.Encrypt(text);
				// The load methods reverse this step with Encoding.Default.GetString, so both
				// sides must run with the same default encoding for the decrypted text to
				// round-trip.
				byte[] bytes = Encoding.Default.GetBytes(text);
				File.WriteAllBytes(path, bytes);
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveEncryptedToFile(string path, object value)
		{
			try
			{
				string text = PersistenceHelper.SerializeXmlToString(value);
				text = Soft.Core.DESEncrypt.Encrypt(text);
				byte[] bytes = Encoding.Default.GetBytes(text);
				File.WriteAllBytes(path, bytes);
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object LoadEncryptedFromAppDirectory(string fileName, Type type)
		{
			object result;
			string path = PersistenceHelper.GetAppFilePath(fileName);
			// A missing file returns null without reading. DeserializeXmlFromString already
			// returns null for bad XML, so this catch covers read and decrypt failures.
			if (File.Exists(path))
			{
				try
				{
					byte[] bytes = File.ReadAllBytes(path);
					string xml = Soft.Core.DESEncrypt.Decrypt(Encoding.Default.GetString(bytes));
					result = PersistenceHelper.DeserializeXmlFromString(xml, type);
					return result;
				}
				catch
				{
					result = null;
					return result;
				}
			}
			result = null;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object LoadEncryptedFromFile(string path, Type type)
		{
			object result;
			if (File.Exists(path))
			{
				try
				{
					byte[] bytes = File.ReadAllBytes(path);
					string xml = Soft.Core.DESEncrypt.Decrypt(Encoding.Default.GetString(bytes));
					result = PersistenceHelper.DeserializeXmlFromString(xml, type);
					return result;
				}
				catch
				{
					result = null;
					return result;
				}
			}
			result = null;
			return result;
		}

		/// <summary>
		/// Combines the application base directory with fileName through a format string from
		/// StringTable. Every AppDirectory method and both binary methods resolve their file here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetAppFilePath(string fileName)
		{
			return string.Format(StringTable.Strings.xYnkN0vvKj(26448), AppDomain.CurrentDomain.BaseDirectory, fileName);
		}

		/// <summary>
		/// Restricts BinaryFormatter to resolving types from a fixed set of assemblies while
		/// LoadBinary deserializes.
		/// </summary>
		private sealed class ExpectedTypeBinder : SerializationBinder
		{
			private readonly Assembly expectedAssembly;

			public ExpectedTypeBinder(Type expectedType)
			{
				// Only the assembly is kept, so any type from the expected type's assembly is
				// accepted, not just that one type.
				this.expectedAssembly = expectedType.Assembly;
			}

			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);
				// Accepts types from the expected assembly, the core library holding object, and
				// the assembly holding Uri. For example, a List<int> resolves to the core library
				// and passes, while an unresolvable name or a type from any other assembly throws,
				// and LoadBinary's catch turns that into a null result.
				if (type == null || (type.Assembly != this.expectedAssembly && type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Uri).Assembly))
				{
					throw new SerializationException("Unexpected type in binary data: " + typeName);
				}
				return type;
			}
		}
	}
}
