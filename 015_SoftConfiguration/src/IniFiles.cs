/*
 * Wraps the Windows private-profile functions in kernel32 to read and write one INI file whose
 * path is fixed at construction. Every read goes through ReadString, which first asks KeyExist
 * whether the key is present and, if not, writes the default so the file gains the entry. The
 * typed readers parse that string and fall back to their default. Writers all funnel into
 * WriteString, which throws when the API reports failure. Strings reach the native calls as
 * zero-terminated byte arrays built by getBytes in a chosen encoding (UTF-8 unless told
 * otherwise), and are decoded back with that same encoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
namespace Soft.Configuration
{
    public class IniFiles
    {
        /// <summary>
        /// Name as given to the constructor, kept only for the FileName property.
        /// </summary>
        private string _FileName;
        /// <summary>
        /// Resolved path that every native call in this class uses.
        /// </summary>
        private string _FullFileName;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        public static extern bool WritePrivateProfileString(byte[] section, byte[] key, byte[] val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        public static extern int GetPrivateProfileString(byte[] section, byte[] key, byte[] def, byte[] retVal, int size, string filePath);
        [DllImport("kernel32", EntryPoint = "GetLastError")]
        public static extern int GetLastError();
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        public static extern int GetPrivateProfileSection(byte[] lpAppName, byte[] buffer, int nSize, string lpFileName);

        public string FileName
        {
            get
            {
                return this._FileName;
            }
        }

        public string FullFileName
        {
            get
            {
                return this._FullFileName;
            }
        }

        /// <summary>
        /// Resolves the name against the folder of the executing assembly; Path.Combine returns
        /// iniFileName unchanged when it is already rooted, as with the path SoftConfiguration
        /// passes.
        /// </summary>
        public IniFiles(string iniFileName)
        {            
            string workingDirectory = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            this._FullFileName = Path.Combine(workingDirectory, iniFileName);
            this._FileName = iniFileName;
            // A missing file is created holding a single '#' comment line, so later profile calls
            // work on an existing file.
            if (!File.Exists(_FullFileName))
            {
                try
                {
                    File.WriteAllText(_FullFileName, "#重要配置文件,如无必要无需修改.");
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The default is written before reading, so the returned text comes from the file either
        /// way; size is the buffer length in bytes (65535 by default), which caps how much of a
        /// value can come back.
        /// </summary>
        public string ReadString(string Section, string Key, string Default, string encodingName = "utf-8", int size = UInt16.MaxValue)
        {
            if (!this.KeyExist(Section, Key, encodingName))
            {
                //下次不再报错,默认值写入
                WriteString(Section, Key, Default, encodingName);
            }
            Byte[] Buffer = new Byte[size];
            // bufLen is the number of bytes the API copied, not counting its terminator, so only
            // that prefix of Buffer is decoded.
            int bufLen = GetPrivateProfileString(getBytes(Section,encodingName), getBytes(Key,encodingName), getBytes(Default,encodingName), Buffer, size, this._FullFileName);
            return Encoding.GetEncoding(encodingName).GetString(Buffer, 0, bufLen).Trim();
        }

        public Int32 ReadInteger(string Section, string Key, Int32 Default)
        {
            // Default is turned into text so a missing key is stored as, say, "7077"; stored text
            // that int.TryParse rejects, such as "abc" or "7.5", yields Default instead.
            string str = this.ReadString(Section, Key, Convert.ToString(Default));
            int result = 0;
            if (!int.TryParse(str, out result))
            {
                return Default;
            }
            return result;
        }

        public double ReadDouble(string Section, string Key, double Default)
        {
            // Convert.ToString and double.TryParse both follow the current culture, so the stored
            // text matches it; unparsable text returns Default.
            string str = this.ReadString(Section, Key, Convert.ToString(Default));
            double result = 0.0;
            if (!double.TryParse(str, out result))
            {
                return Default;
            }
            return result;
        }

        public bool ReadBool(string Section, string Key, bool Default)
        {
            // Convert.ToString(bool) stores "True" or "False"; bool.TryParse accepts those in any
            // case, while text such as "1" or "yes" returns Default.
            string str = this.ReadString(Section, Key, Convert.ToString(Default));
            bool result = false;
            if (!bool.TryParse(str, out result))
            {
                return Default;
            }
            return result;
        }

        public void WriteString(string section, string key, string value, string encodingName = "utf-8")
        {
            // getBytes turns a null key or value into a null pointer, which the profile API treats
            // as deleting the section or the key instead of writing; a false return becomes a
            // Win32Exception from GetLastError.
            if (!WritePrivateProfileString(getBytes(section, encodingName), getBytes(key, encodingName), getBytes(value, encodingName), this._FullFileName))
            {
                throw new Win32Exception(GetLastError());
            }
        }

        public void WriteInteger(string Section, string Key, int Value)
        {
            this.WriteString(Section, Key, Value.ToString());
        }

        public void WriteDouble(string Section, string Key, double Value)
        {
            // Written with the current culture, the same one ReadDouble parses with.
            this.WriteString(Section, Key, Value.ToString());
        }

        public void WriteBool(string Section, string Key, bool Value)
        {
            this.WriteString(Section, Key, Convert.ToString(Value));
        }

        /// <summary>
        /// Section names and keys are matched by their text before the first '=', ignoring spaces
        /// around it. Keys are compared without regard to case, as the profile API matches them.
        /// </summary>
        public bool KeyExist(string Section, string Key, string encodingName = "utf-8")
        {
            // 65535 bytes; the call is told one less, since GetUpperBound gives 65534.
            Byte[] Buffer = new Byte[65535];
            // As in the reads, the section name is passed as bytes in the file's encoding.
            int bufLen = GetPrivateProfileSection(getBytes(Section, encodingName), Buffer, Buffer.GetUpperBound(0), this._FullFileName);
            //对Section进行解析
            StringCollection AllKey = new StringCollection();
            // The section comes back as key=value entries each ending in a zero byte, so
            // "a=1\0b=2\0" is cut into "a=1" and "b=2"; a count of 0 leaves no entries and the key
            // is reported missing.
            if (bufLen != 0)
            {
                int j = 0;
                for (int i = 0; i < bufLen; i++)
                {
                    // j marks the start of the current entry; a zero byte at j itself adds
                    // nothing.
                    if ((Buffer[i] == 0) && ((i - j) > 0))
                    {
                        // Entries are decoded with the encoding they were written in.
                        String KeyLine = Encoding.GetEncoding(encodingName).GetString(Buffer, j, i - j);
                        AllKey.Add(KeyLine);
                        j = i + 1;
                    }
                }
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>(AllKey.Count, StringComparer.OrdinalIgnoreCase);
            foreach (String s in AllKey)
            {
                string[] strings = s.Split("=".ToCharArray(), 2);
                // Entries without '=' are skipped and only the first of duplicate keys is kept;
                // only the key affects the result.
                if (strings.Length == 2 && !dictionary.ContainsKey(strings[0].Trim()))
                {
                    dictionary.Add(strings[0].Trim(), strings[1].Trim());
                }
            }
            return dictionary.ContainsKey(Key);
        }
        /// <summary>
        /// Appends a terminating zero so the native side receives a C string; null stays null.
        /// </summary>
        private static byte[] getBytes(string s,string encodingName)
        {
            if (s != null)
                return Encoding.GetEncoding(encodingName).GetBytes(s + "\0");
            return null;
        } 
    }
}
