/*
 * Reports which Windows release the process runs on by testing Environment.OSVersion's platform,
 * major and minor numbers, either as one boolean property per release or as a display name from
 * GetCurrentSystem. It also caps a WPF window's maximum size to the working area of the screen
 * holding its top-left corner. It reads the Internet Explorer version from the local machine
 * registry and checks whether a TCP connection to a host opens within a time limit. The members
 * keep no shared state and can be called in any order.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Net.Sockets;

namespace BraviVel.Model.Common
{
    //系统的工具类
    public static class SystemUtils
    {
        /// <summary>
        /// 是不是 windows 98
        /// </summary>
        public static bool IsWindows98
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the 9x platform with minor 10 is considered; the revision string then
                // separates this property from IsWindows98Second, which returns the opposite
                // result for the same string.
                if (Environment.OSVersion.Platform == PlatformID.Win32Windows && Environment.OSVersion.Version.Minor==10)
                {
                    return Environment.OSVersion.Version.Revision.ToString() == "2222A" ? false : true;
                }

                return false;
            }
        }

        /// <summary>
        /// 是不是 windows 98 second
        /// </summary>
        public static bool IsWindows98Second
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32Windows && Environment.OSVersion.Version.Minor==10)
                {
                    return Environment.OSVersion.Version.Revision.ToString() == "2222A" ? true : false;
                }

                return false;
            }
        }

        /// <summary>
        /// 是不是 windows 2000
        /// </summary>
        public static bool IsWindows2000
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // NT 5.0. Each following NT property tests one exact major/minor pair, so at most
                // one of 2000, XP and 2003 is true.
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 5 &&
                       Environment.OSVersion.Version.Minor == 0);
            }
        }

        /// <summary>
        /// 是不是 windows xp
        /// </summary>
        public static bool IsWindowsXP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 5 &&
                       Environment.OSVersion.Version.Minor == 1);
            }
        }

        /// <summary>
        /// 是不是 windows 2003
        /// </summary>
        public static bool IsWindows2003
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 5 &&
                       Environment.OSVersion.Version.Minor == 2);
            }
        }

        /// <summary>
        /// 是不是 windows vista
        /// </summary>
        public static bool IsWindowsVista
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 6 &&
                       Environment.OSVersion.Version.Minor == 0);
            }
        }

        /// <summary>
        /// 是不是 windows 7
        /// </summary>
        public static bool IsWindows7
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 6 &&
                       Environment.OSVersion.Version.Minor == 1);
            }
        }

        /// <summary>
        /// 是不是 windows 2008
        /// </summary>
        public static bool IsWindows2008
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same test as IsWindowsVista (NT 6.0), so the two properties are true together on
                // any system reporting that version.
                return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       Environment.OSVersion.Version.Major == 6 &&
                       Environment.OSVersion.Version.Minor == 0);
            }
        }

        /// <summary>
        /// 是否为Unix或者Linux操作系统
        /// </summary>
        public static bool IsUnix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only for the Unix platform id; every Windows property above is then false,
                // since each needs Win32NT or Win32Windows.
                return Environment.OSVersion.Platform==PlatformID.Unix;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentSystem()
        {
            Version ver7 = Environment.OSVersion.Version;
            Version ver8 = new Version(6, 2, 9200, 0);

            // Version.CompareTo compares major, minor, build, then revision. So 6.2.9200.0 itself
            // and anything later, e.g. 6.3.9600.0 or 10.0, returns the Windows 8 string before the
            // switch runs, while 6.1.7601 is smaller and reaches the switch.
            if (ver7.CompareTo(ver8) >= 0)
            {
                return "Microsoft Windows 8 x";
            }

            string cos = "";
            // Combinations not listed, such as Unix, NT major 4, or 9x with a minor other than 10,
            // leave cos empty and return "".
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32Windows:
                    if (Environment.OSVersion.Version.Minor == 10)
                    {
                        cos = Environment.OSVersion.Version.Revision.ToString() == "2222A" ? "Microsoft Windows 98 Second Edition" : "Microsoft Windows 98";
                    }
                    break;

                case PlatformID.Win32NT:
                    switch (Environment.OSVersion.Version.Major)
                    {
                        case 5:
                            switch (Environment.OSVersion.Version.Minor)
                            {
                                case 0:
                                    cos = "Microsoft Windows 2000";
                                    break;
                                case 1:
                                    cos = "Microsoft Windows XP";
                                    break;
                                case 2:
                                    cos = "Microsoft Windows 2003";
                                    break;
                            }
                            break;

                        case 6:
                            switch (Environment.OSVersion.Version.Minor)
                            {
                                case 0:
                                    cos = "Microsoft Windows Vista";
                                    break;
                                case 1:
                                    cos = "Microsoft Windows 7";//不知道8和10的Minor是多少
                                    break;
                            }
                            break;
                    }
                    break;
            }

            return cos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLowWin7()
        {
            // Starts false, so only 9x minor 10 and NT 5.0, 5.1 and 5.2 return true: XP (5.1)
            // gives true, while Vista (6.0) and anything newer give false.
            bool isLowVer = false;
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32Windows:
                    if (Environment.OSVersion.Version.Minor == 10)
                    {
                        isLowVer = true;
                    }
                    break;
                case PlatformID.Win32NT:
                    switch (Environment.OSVersion.Version.Major)
                    {
                        case 5:
                            switch (Environment.OSVersion.Version.Minor)
                            {
                                case 0:
                                    isLowVer = true;
                                    break;
                                case 1:
                                    isLowVer = true;
                                    break;
                                case 2:
                                    isLowVer = true;
                                    break;
                            }
                            break;

                        case 6:
                            switch (Environment.OSVersion.Version.Minor)
                            {
                                case 0:
                                    isLowVer = false;
                                    break;
                                case 1:
                                    isLowVer = false;
                                    break;
                            }
                            break;
                    }
                    break;
            }
            return isLowVer;
        }

        /// <summary>
        /// 调整窗口的高度,避开任务栏
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetWindowNoCoverToolbar(this Window wnd)
        {
            //根据窗口Left Top位置获取所在屏幕的工作区
            System.Drawing.Point leftTop = new System.Drawing.Point((int)wnd.Left, (int)wnd.Top);
            // The window's Left and Top are truncated to int. The first screen whose working area
            // (its bounds minus taskbar space) contains that point is used; if none does, nothing
            // is changed.
            foreach (Screen scr in Screen.AllScreens)
            {
                if (scr.WorkingArea.Contains(leftTop))
                {
                    float dpiRate = 1;
                    // A Graphics for a null window handle reads the desktop's horizontal DPI, and
                    // dividing by 96 gives the pixels-per-WPF-unit scale; this one X factor is
                    // applied to both axes.
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                    {
                        dpiRate = graphics.DpiX / 96;
                    }

                    // A 1920x1040 working area at 144 DPI gives rate 1.5, so MaxWidth is 1280 and
                    // MaxHeight about 693.3; the return stops after the first matching screen.
                    wnd.MaxHeight = scr.WorkingArea.Height / dpiRate;
                    wnd.MaxWidth = scr.WorkingArea.Width / dpiRate;
                    return;
                }
            }
        }

        //获取IE版本信息
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIEVersion()
        {
            string ieVer = "";
            try
            {
                RegistryKey key = Registry.LocalMachine;
                // The 64-bit system picks the Wow6432Node view explicitly. OpenSubKey only reads,
                // so no write access to HKLM is needed; a missing key gives null.
                key = key.OpenSubKey(Environment.Is64BitOperatingSystem? @"SOFTWARE\Wow6432Node\Microsoft\Internet Explorer" : @"SOFTWARE\Microsoft\Internet Explorer");
                // A missing key leaves the result "", while any exception, such as a value that is
                // not a string failing the cast, gives "Unknow Version".
                if (key != null)
                {
                    ieVer = (string)key.GetValue("Version");
                    // When Version is absent or empty, svcVersion is tried; if that is also absent
                    // the cast yields null, so the method can return null.
                    if (string.IsNullOrEmpty(ieVer))
                    { ieVer=(string)key.GetValue("svcVersion"); }
                    key.Close();
                }
            }
            catch
            {
                ieVer = "Unknow Version";
            }

            return ieVer;
        }

        /// <summary>
        /// 尝试连接网络
        /// </summary>
        /// <param name="host">主机地址</param>
        /// <param name="port">端口号</param>
        /// <param name="millisecondsTimeout">超时时间</param>
        /// <returns>true/false，是否连接成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TestConnection(string host, int port, int millisecondsTimeout)
        {
            bool retVal = false;
            try
            {
                using (TcpClient tcp = new TcpClient())
                {
                    // WaitOne returns when the attempt finishes or the timeout passes, without
                    // cancelling it. Connected is read at that moment, and disposing the client
                    // then closes the socket and drops any attempt still pending; a timeout of -1
                    // waits with no limit.
                    tcp.BeginConnect(host, port, null, null).AsyncWaitHandle.WaitOne(millisecondsTimeout);
                    retVal=tcp.Connected;
                }
            }
            catch (Exception)
            {
            }

            // Any exception, e.g. from a null host or a negative timeout other than -1, is
            // swallowed and the result stays false.
            return retVal;
        }
    }
}
