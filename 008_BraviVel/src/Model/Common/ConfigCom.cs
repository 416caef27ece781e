/*
 * Static helpers that read the running program's version, check user-typed text with regular
 * expressions or character scans, and format a byte count as B/KB/MB/GB text. GetVersionString and
 * GetVersionStringEx both read the assembly version through GetVersion, while GetAppVersion reads
 * the file's version resource, so the two kinds of string can differ. The three stored patterns
 * are built once and shared by every call.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BraviVel.Model.Common
{
    public static  class ConfigCom
    {
        //当前系统中软件的语言 pwl
        public static int SoftLanguageId = 0;

        #region 验证用户名密码的合法性
        //验证邮箱的正则表达式
        private static Regex emailValidate = new Regex(@"^[\w.-]+@([\w-]+\.)+[\w-]+\z");
        //验证电话的正则表达式
        private static Regex phoneValidate = new Regex(@"^\d+$");
        //验证手机的正则表达式
        private static Regex mobilPhoneValidate = new Regex(@"^((\(\d{2,3}\))|(\d{3}\-))?(13|15|18)\d{9}$");

        /// <summary>
        /// An explicit static constructor, even an empty one, keeps the type from being marked
        /// beforefieldinit, so the static Regex fields are set up on first access to the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConfigCom()
        {
        }


        /// <summary>
        /// 获取该程序版本
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Version GetVersion()
        {
            return Assembly.GetEntryAssembly().GetName().Version;
        }

        /// <summary>
        /// 获取该程序版本
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersionStringEx()
        {
            Version ver = GetVersion();
            return String.Format("Ver : {0}.{1}.{2} svn:89035", ver.Major,ver.Minor,ver.Build);
        }

        /// <summary>
        /// 获取该程序版本
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersionString()
        {
            Version ver = GetVersion();
            return String.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
        }

        /// <summary>
        /// 获取该程序版本
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppVersion()
        {            
            // A missing file or any exception leaves the result as an empty string, so callers get
            // "" instead of an error.
            string fullPath =  Assembly.GetEntryAssembly().Location;
            string ver = "";
            try
            {
                if (File.Exists(fullPath))
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(fullPath);
                    ver = String.Format("{0}.{1}.{2}.{3}", new object[] { info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart });
                }
            }
            catch (Exception)
            {
                ver = "";
            }
            return ver;
        }

        /// <summary>
        /// 如果是以字母开头的邮箱地址
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmail(string inputData)
        {
            return emailValidate.Match(inputData).Success;
        }

        /// <summary>
        /// 是否为电话号码
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns>true是合法的电话号码,fasle不是合法的电话号码</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsTelPhone(string inputData)
        {
            bool flag = false;//保存返回结果
            Match m = phoneValidate.Match(inputData);
            // Exactly 11 characters, all digits, passes at once; anything else goes to the mobile
            // pattern. A 10-digit string fails here and fails there too, since that pattern needs
            // 11 digits after any prefix.
            if (m.Success && m.Length == 11)
            {
                flag = true;
            }
            else
            {
                flag = mobilPhoneValidate.IsMatch(inputData);
            }
            return flag;
        }

        /// <summary>
        /// 检测是否有中文字符
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsChinaString(string inputData)
        {
            // Any single character from U+4E00 to U+9FA5 anywhere in the input makes the result
            // true; this Regex is rebuilt on every call.
            Regex rex = new Regex("[\u4e00-\u9fa5]"); //验证是否包含汉字的正则表达式
            return rex.Match(inputData).Success;
        }

        /// <summary>
        /// 判断是否有非法字符
        /// </summary>
        /// <param name="name">检测的字符串</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBadString(string name)
        {
            //需要过滤掉的字符
            const string bBadString = @"#$@^&*()<>,?/{}[]|\|＼＇＇＾";

            bool isExit = false;//记录是否有非法的字符
            // Each forbidden character is tested as a substring, stopping at the first hit; an
            // empty name returns false and a null name throws from Contains.
            for (int i = 0; i < bBadString.Length; i++)
            {
                if (name.Contains(bBadString[i].ToString()))
                {
                    isExit = true;//如果含有非法的字符就退出
                    break;
                }
            }
            return isExit;
        }
        #endregion

        /// <summary>
        /// 以K,M或者G返回文件大小
        /// </summary>
        /// <param name="size">文件大小</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FileCountSize(long size)
        {
            string result = "";
            // The bands cover every long, so the result is never empty; negative sizes fall into
            // the first band, e.g. -5 gives "-5 B".
            if (size < 1024)
            {
                result = size.ToString("f0") + " B";
            }
            else if (size >= 1024 && size < 1048576)
            {
                // "f0" rounds to a whole number, so 1800 / 1024.0 = 1.76 gives "2 KB". Because
                // rounding happens after the band is chosen, 1048575 bytes gives "1024 KB".
                result = (size / 1024.0).ToString("f0") + " KB";
            }
            else if (size >= 1048576 && size < 1073741824)
            {
                result = (size / 1024.0 / 1024).ToString("f0") + " MB";
            }
            else if (size >= 1073741824)
            {
                result = (size / 1024.0 / 1024 / 1024).ToString("f0") + " GB";
            }
            return result;
        }
    }
}
