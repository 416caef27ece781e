/*
 * Saves objects to, and loads them from, XML or binary form, either through a file path or through
 * a stream the caller supplies. Errors raised while serializing are caught and reported as false
 * on save or null on load; only the path-based XmlDeSerialize logs them. Path-based saves open
 * their file before serializing, so a failed save can still leave the file created or truncated.
 */
using System;
using Soft.Core;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using Soft.Logging;

namespace BraviVel.Model.Common
{
	public static class SerializeCom
	{
		/// <summary>
		/// XML序列化-基础
		/// </summary>
		/// <param name="filename">文件名</param>
		/// <param name="source">需要序列化的类对象</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool XmlSerialize(string filename, object source)
		{
			bool flag;
			// FileMode.Create truncates an existing file; errors while opening, such as a missing
			// folder, happen outside the try and reach the caller.
			using (FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				// A null source fails at GetType inside the try, so the method returns false.
				try
				{
					(new XmlSerializer(source.GetType())).Serialize(fileStream, source);
				}
				catch (Exception exception)
				{
					fileStream.Close();
					flag = false;
					return flag;
				}
				fileStream.Close();
			}
			flag = true;
			return flag;
		}

		/// <summary>
		/// XML反序列化-基础
		/// </summary>
		/// <param name="filename">序列化文件名</param>
		/// <param name="type">序列化出来的类</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object XmlDeSerialize(string filename, Type type)
		{
			// A missing file returns null without logging; a file that exists but does not match
			// type is logged and also yields null.
			if (!File.Exists(filename))
			{
				return null;
			}
			FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
			object obj;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				obj = xmlSerializer.Deserialize(fileStream);
			}
			catch (Exception exception)
			{
				SoftLogger.Logger.Error(exception);
				obj = null;
			}
			fileStream.Close();
			fileStream.Dispose();
			return obj;
		}

		/// <summary>
		/// xml序列化到指定的流
		/// </summary>
		/// <param name="stream">流</param>
		/// <param name="source">需要序列化的类对象</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool XmlSerialize(ref Stream stream, object source)
		{
			// The stream is written from its current position and left open, so the caller owns
			// and disposes it; ref has no effect because the reference is never reassigned.
			bool flag;
			try
			{
				(new XmlSerializer(source.GetType())).Serialize(stream, source);
			}
			catch (Exception exception)
			{
				flag = false;
				return flag;
			}
			flag = true;
			return flag;
		}

		/// <summary>
		/// xml反序列化出的类对象
		/// </summary>
		/// <param name="stream">流</param>
		/// <param name="type">序列化出来的类</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object XmlDeSerialize(Stream stream, System.Type type)
		{
			object obj;
			try
			{
				// Reads from the stream's current position; any failure gives null and is not
				// logged.
				obj = (new XmlSerializer(type)).Deserialize(stream);
			}
			catch (Exception exception)
			{
				obj = null;
			}
			return obj;
		}

		/// <summary>
		/// XML序列化
		/// </summary>
		/// <param name="filename">文件名</param>
		/// <param name="source">需要序列化的类对象</param>
		/// <param name="types">参加序列化的类</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool XmlSerialize(string filename, object source, Type[] types)
		{
			FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
			// The extra types let the serializer write members that are declared as a base type
			// but hold instances of the types listed in types.
			try
			{
				(new XmlSerializer(source.GetType(), types)).Serialize(fileStream, source);
			}
			catch (Exception exception)
			{
				fileStream.Close();
				return false;
			}
			fileStream.Close();
			fileStream.Dispose();
			return true;
		}

		/// <summary>
		/// XML反序列化
		/// </summary>
		/// <param name="filename">序列化文件名</param>
		/// <param name="type">序列化出来的类</param>
		/// <param name="types">参加反序列化的类</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object XmlDeSerialize(string filename, Type type, Type[] types)
		{
			if (!File.Exists(filename))
			{
				return null;
			}
			FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
			object obj;
			try
			{
				// Derived elements in the file load only if their types are in types; otherwise
				// the exception is swallowed and null is returned.
				obj = (new XmlSerializer(type, types)).Deserialize(fileStream);
			}
			catch (Exception exception)
			{
				obj = null;
			}
			fileStream.Close();
			fileStream.Dispose();
			return obj;
		}

		/// <summary>
		/// 序列化为二进制文件
		/// </summary>
		/// <param name="filename">序列化存放路径</param>
		/// <param name="source">要序列化的对象</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool BinarySerialize(string filename, object source)
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			try
			{
				using (FileStream fileStream = new FileStream(filename, FileMode.OpenOrCreate))
				{
					binaryFormatter.Serialize(fileStream, source);
				}
			}
			catch (Exception exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 二进制文件中反序列化
		/// </summary>
		/// <param name="filename">序列化文件路径</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object BinaryDeserialize(string filename)
		{
			object source;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			try
			{
				// FileMode.Open throws for a missing file; that exception is caught as well and
				// yields null.
				using (FileStream fileStream = new FileStream(filename, FileMode.Open))
				{
					source = binaryFormatter.Deserialize(fileStream);
				}
			}
			catch (Exception exception)
			{
				source = null;
			}
			return source;
		}
	}
}
