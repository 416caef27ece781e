/*
 * Static helpers that format the entry assembly's version through localized format strings, check
 * text against email, phone and character patterns, and turn byte counts into readable sizes. The
 * three regexes are built once as static fields and shared by every call. SoftLanguageId is a
 * public mutable static that these methods do not read.
 */
namespace BraviVel.Model.Common
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    public static class ConfigCom
    {
        
        public static int SoftLanguageId=0;

        private static Regex RegEmail = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(]?)$");

        /// <summary>
        /// Matches one of the listed three-digit prefixes followed by eight digits, 11 characters
        /// in all, for example 13912345678.
        /// </summary>
        private static Regex RegPhone = new Regex("^(13[0-9]|15[0|3|6|7|8|9]|18[8|9])\\d{8}$");//手机 

        /// <summary>
        /// Matches an optional area code (0, then 2 or 3 digits, then a dash), a number starting
        /// 2–9 with 7 or 8 digits, and an optional dash extension of up to 4 digits, for example
        /// 010-12345678-123.
        /// </summary>
        private static Regex RegPhone1 = new Regex(@"^(0[0-9]{2,3}-)?([2-9][0-9]{6,7})+(-[0-9]{1,4})?$");//固话


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Version GetVersion()
        {
            // GetEntryAssembly can return null under some hosts, and then GetName throws.
            Assembly a = Assembly.GetEntryAssembly();
            Version vers = a.GetName().Version;
            return vers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersionStringEx()
        {
            Version vers = GetVersion();
            // Major, Minor and Build fill placeholders 0 to 2 of the localized format. Revision is
            // not passed.
            return String.Format(PELocalization.GetString(2492), vers.Major, vers.Minor, vers.Build);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersionString()
        {
            Version vers = GetVersion();

            return String.Format(PELocalization.GetString(2534), vers.Major, vers.Minor, vers.Build);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppVersion()
        {
            // This reads the executable's file version resource, which can differ from the
            // assembly version used above. A missing file or any failure leaves 0.0.0.0.
            string versionLocation = Assembly.GetEntryAssembly().Location;
            string strVersion = "0.0.0.0";
            try
            {
                if (File.Exists(versionLocation))
                {
                    FileVersionInfo myFiletVersion = FileVersionInfo.GetVersionInfo(versionLocation);
                    strVersion = string.Format(PELocalization.GetString(2538), myFiletVersion.FileMajorPart, myFiletVersion.FileMinorPart, myFiletVersion.FileBuildPart, myFiletVersion.FilePrivatePart);
                }
            }
            catch (Exception)
            {
                strVersion = "0.0.0.0";
            }
            return strVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmail(string inputData)
        {

            // A null input makes Regex.Match throw ArgumentNullException.
            Match m = RegEmail.Match(inputData);
            return m.Success;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsTelPhone(string inputData)
        {
            bool re = false;
            Match m = RegPhone.Match(inputData);
            // The mobile pattern is tried first, and anything it rejects falls through to the
            // landline pattern, so true means either form matched.
            if (m.Success&&m.Length==11)
            {
                re = true;
            }
            else
            {
                re = RegPhone1.IsMatch(inputData);
            }
            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsChinaString(string inputData)
        {
            // One character in U+4E00–U+9FA5 anywhere in the text is enough, so "abc中" returns
            // true.
            Regex reg = new Regex("[\u4e00-\u9fa5]");
            Match m = reg.Match(inputData);
            return m.Success;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBadString(string name)
        {
             // Returns true at the first of these characters found in name, so "a+b" is bad and
             // "a_b" is not. A null name throws.
             string s = "<>/\\|:\"*?%!`+={}';#$@^,";
             bool re = false;
            for (int i = 0; i < s.Length; i++)
            {

                if (name.Contains(s[i].ToString()))
                {
                    re = true;
                    break;
                }
            }
            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FileCountSize(long size)
        {
            string str="";
            // Units step by 1024 with at most two decimals: 1536 gives 1536/1024.00 = 1.5, shown
            // as "1.5KB", and 1048576 gives "1MB". Negative sizes take the bytes branch.
            if (size < 1024)
                str = size.ToString("0.##") + "B";//B
            else if (size >= 1024 && size < 1048576)
                str = (size / 1024.00).ToString("0.##") + "KB";//KB
            else if (size >= 1048576 && size < 1024 * 1024 * 1024)
                str = ((double)(size / 1024.00 / 1024.00)).ToString("0.##") + "MB";//M
            else if (size >=  1024 * 1024 * 1024)
                str = ((double)(size / 1024.00 / 1024.00 / 1024.00)).ToString("0.##")+"GB";//G
            return str;
        }

    }

}
