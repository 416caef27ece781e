/*
 * Saves objects to files and reads them back as XML, as binary (BinaryFormatter), or as XML text
 * passed through DESEncrypt, and converts objects to and from XML strings and byte arrays. The
 * AppPath variants turn a bare file name into a path under the application's base directory
 * through GetPath, while the others use the path exactly as given. The encrypted save and load
 * reuse SerializeToString and DeserializeFromString, so an encrypted file holds the same XML the
 * string methods produce. Most loaders return null when anything fails, and most XML savers give
 * the caller no exception on failure.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Soft.Core;

#pragma warning disable
namespace Serialization
{
    /// <summary>
    /// 序列化辅助类
    /// </summary>
    internal class SerializationHelper
    {
        #region xml
        /// <summary>
        /// (Xml)序列化对象到文件
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <param name="model">序列化对象(XmlSerializer序列化对象一定要有默认无参构造函数,否则报错)</param>
        public static void SaveXmlToAppPath(string filePath, object model)
        {
            TextWriter tw = null;
            try
            {
                // The serializer is built from the runtime type of model, so a null model throws
                // here, inside the try.
                XmlSerializer s = new XmlSerializer(model.GetType());
                // false overwrites any existing file; Encoding.Unicode writes UTF-16 with a byte
                // order mark.
                tw = new StreamWriter(GetPath(filePath), false, System.Text.Encoding.Unicode);
                s.Serialize(tw, model);
            }
            catch
            {
            }
            finally
            {
                // tw stays null when the writer could not be created, so it is closed only if it
                // was opened.
                if (tw != null)
                    tw.Close();
            }
        }
        /// <summary>
        /// (Xml)序列化对象到文件
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <param name="model">序列化对象(XmlSerializer序列化对象一定要有默认无参构造函数,否则报错)</param>
        public static void SaveXml(string filePath, object model)
        {
            TextWriter tw = null;
            try
            {
                XmlSerializer s = new XmlSerializer(model.GetType());
                // A relative filePath resolves against the process's current directory, not the
                // base directory.
                tw = new StreamWriter(filePath, false, System.Text.Encoding.Unicode);
                s.Serialize(tw, model);
            }
            catch
            {
            }
            finally
            {
                if (tw != null)
                    tw.Close();
            }
        }

        /// <summary>
        /// (Xml)反序列化对象
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <param name="type">反序列化类型</param>
        /// <returns></returns>
        public static object LoadXmlFromAppPath(string filePath, Type type)
        {
            object rtn = null;
            TextReader tr = null;
            try
            {
                XmlSerializer s = new XmlSerializer(type);
                // StreamReader detects the byte order mark, so the UTF-16 files written by
                // SaveXmlToAppPath read back correctly.
                tr = new StreamReader(GetPath(filePath));
                rtn = s.Deserialize(tr);
            }
            catch
            {
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
            // Null when the file is missing or unreadable, or when its XML does not match type.
            return rtn;
        }

        public static object LoadXml(string filePath, Type type)
        {
            object rtn = null;
            TextReader tr = null;
            try
            {
                XmlSerializer s = new XmlSerializer(type);
                tr = new StreamReader(filePath);
                rtn = s.Deserialize(tr);
            }
            catch (Exception e)
            {
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
            return rtn;
        }
        #endregion

        #region binary
        /// <summary>
        /// (二进制)序列化对象到文件
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <param name="model">待序列对象(要加[Serializable]特性)</param>
        public static void SaveBinaryToAppPath(string filePath, object model)
        {
            FileStream fs = null;

            try
            {
                BinaryFormatter b = new BinaryFormatter();
                // FileMode.Create replaces an existing file rather than appending to it.
                fs = new FileStream(GetPath(filePath), FileMode.Create);
                b.Serialize(fs, model);

                fs.Close();
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                // Unlike the XML savers, this rethrows after closing, so the caller sees the
                // failure.
                throw;
            }

        }

        /// <summary>
        /// (二进制方式)反序列化对象
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="type">反序列化类型</param>
        /// <returns></returns>
        public static object LoadBinaryFromAppPath(string filePath, Type type)
        {
            Stream sr = null;
            object mode = null;
            try
            {
                BinaryFormatter b = new BinaryFormatter();
                sr = new FileStream(GetPath(filePath), FileMode.Open, FileAccess.Read);
                // Returns whatever object graph the file holds; the caller casts it.
                mode = b.Deserialize(sr);
                sr.Close();
                return mode;
            }
            catch
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            // Reached only when opening or deserializing failed.
            return null;
        }
        #endregion

        public static byte[] SerializeToBytes(object a)
        {
            // No catch here: a null object or a type XmlSerializer cannot handle throws to the
            // caller.
            var xmlser = new XmlSerializer(a.GetType());
            using (var ms = new MemoryStream())
            {
                xmlser.Serialize(ms, a);
                return ms.ToArray();
            }
        }

        public static string SerializeToString(object a)
        {
            var backStr = string.Empty;
            try
            {
                using (var tw = new StringWriter())
                {
                    var ser = new XmlSerializer(a.GetType());
                    var ns = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace keeps the xsi and xsd
                    // declarations off the root element.
                    ns.Add(string.Empty, string.Empty);
                    ser.Serialize(tw, a, ns);
                    // StringWriter reports UTF-16, so the XML declaration in the result reads
                    // encoding="utf-16".
                    backStr = tw.ToString();
                }
            }
            catch
            {
                throw;
            }
            return backStr;
        }

        public static object DeserializeFromBytes(byte[] a, Type type)
        {
            object backObj = null;
            var xmlser = new XmlSerializer(type);
            using (var ms = new MemoryStream(a))
            {
                try
                {
                    // Malformed bytes or a type mismatch leave backObj null, which is returned
                    // after the stream is disposed.
                    backObj = xmlser.Deserialize(ms);
                    return backObj;
                }
                catch
                {
                }
            }
            return backObj;

        }

        public static object DeserializeFromString(string str, Type type)
        {
            try
            {
                using (TextReader tr = new StringReader(str))
                {
                    var xmlser = new XmlSerializer(type);
                    // Any failure, including a null str, yields null from the catch below.
                    return xmlser.Deserialize(tr);
                }
            }
            catch
            {
                return null;
            }
        }


        public static void SaveEncryptedToAppPath(string fileName, object a)
        {
            try
            {
                var path = GetPath(fileName);
                // The order is XML text, then DESEncrypt.Encrypt, then bytes in Encoding.Default;
                // LoadEncryptedFromAppPath undoes these steps in reverse.
                var str = SerializeToString(a);
                str = DESEncrypt.Encrypt(str);
                var data = System.Text.Encoding.Default.GetBytes(str);
                File.WriteAllBytes(path, data);
            }
            catch { 
                // The rethrow passes serialization, encryption and write failures to the caller.
                throw;
            }

        }

        public static void SaveEncrypted(string fileName, object a)
        {
            try
            {
                var path = fileName;
                var str = SerializeToString(a);
                str = DESEncrypt.Encrypt(str);
                var data = System.Text.Encoding.Default.GetBytes(str);
                // Unlike SaveEncryptedToAppPath, a failure here is swallowed and nothing reaches
                // the caller.
                File.WriteAllBytes(path, data);
            }
            catch
            {

            }

        }

        public static object LoadEncryptedFromAppPath(string filename, Type type)
        {
            var path = GetPath(filename);
            // A missing file returns null without attempting to read it.
            if (File.Exists(path))
            {
                try
                {
                    var data = File.ReadAllBytes(path);
                    // Decodes with the same Encoding.Default the save used, then decrypts, then
                    // deserializes.
                    var str = DESEncrypt.Decrypt(System.Text.Encoding.Default.GetString(data));
                    return DeserializeFromString(str, type);
                }
                catch
                {

                }
            }
            return null;
        }

        public static object LoadEncrypted(string filename, Type type)
        {
            if (File.Exists(filename))
            {
                try
                {
                    var data = File.ReadAllBytes(filename);
                    var str = DESEncrypt.Decrypt(System.Text.Encoding.Default.GetString(data));
                    // A decrypt or read failure falls to the empty catch, so the method returns
                    // null.
                    return DeserializeFromString(str, type);
                }
                catch
                {

                }
            }
            return null;
        }

        static string GetPath(string fileName)
        {
            var a = AppDomain.CurrentDomain.BaseDirectory;
            // For "a.xml" with base directory D:\App this gives the base directory followed by a
            // backslash and a.xml; no check is made for a trailing separator.
            return string.Format(@"{0}\{1}", a, fileName);
        }
    }
}
