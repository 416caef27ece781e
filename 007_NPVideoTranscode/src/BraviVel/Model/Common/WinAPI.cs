using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// P/Invoke declarations and native structures for window, message, hotkey, atom, monitor, font
    /// and memory calls; struct field order must match the native layout exactly.
    /// </summary>
    public class WinAPI
    {
        /// <summary>
        /// Set the specified window to be the foreground window and activate it.
        /// </summary>
        /// <param name="hWnd"></param>Handle of the window that should be activated.
        /// <returns></returns>If the window was brought to the foreground, the return value
        /// is true;otherwise, it's false.
        [DllImport("User32.dll")]
        public static extern IntPtr SetForegroundWindow(IntPtr hWnd);


        /// <summary>
        /// Determines whether the specified window handle identifies an existing window.
        /// </summary>
        /// <param name="hWnd"></param>Handle to the window to test.
        /// <returns></returns>If the handle identifies an existing window, the return value
        /// is true;otherwise, it's false.
        [DllImport("User32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);


        /// <summary>
        /// Retrieve the handle of the window whose widow class name and window name match the specified strings,
        /// and the widow class name and window name are set by the argument of s1 and s2.
        /// </summary>
        /// <param name="lpClassName"></param>The class name or a class atom created by a previous call to the 
        ///RegisterClass or RegisterClassEx function.
        /// <param name="lpWindowName"></param>The window name (the window's title).  
        /// <returns></returns>
        /// If the function succeeds, the return value is the handle of the specified window;If the not match is found, 
        ///the return value is zero. 
        /// </returns>
        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);


        /// <summary>
        /// Values of hotkey operator keys.
        /// </summary>
        public enum KeyFlags
        {
            /// <summary>
            /// Modifier flags are bits and may be OR-ed, e.g. MOD_ALT | MOD_CONTROL = 0x0003 for
            /// Ctrl+Alt.
            /// </summary>
            MOD_None = 0x0000,  //(none)
            MOD_ALT = 0x0001,   //ALT
            MOD_CONTROL = 0x0002,   //CTRL
            MOD_SHIFT = 0x0004, //SHIFT
            MOD_WIN = 0x0008,   //WINDOWS
        }

        /// <summary>
        /// For WM_COPYDATA the structure must stay valid until the call returns; SendMessage blocks
        /// until the receiver has handled it.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);



        [DllImport("User32.dll")]
        public static extern bool SendMessage(IntPtr hWnd,
                                                    int Msg,
                                                    int wParam,
                                                    string lParam);

        [DllImport("User32.dll")]
        private static extern IntPtr PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);


        [DllImport("User32.dll")]
         public static extern int SendMessage(
                                                 IntPtr hwnd,
                                                 int wMsg,
                                                 int wParam,
                                                 int lParam);

        /// <summary>
        /// Register a hotkey.
        /// </summary>
        /// <param name="hWnd"></param>Handle of the window that receive the message when the hotkey is pressed.
        /// <param name="id"></param>Hotkey's identifier.
        /// <param name="controlKey"></param>Operator keys (ALT,CTRL,SHIFT,WINDOWS).
        /// <param name="virtualKey"></param>Virtual key code, see MSDN.
        /// <returns></returns>
        [DllImport("user32")]
        public static extern bool RegisterHotKey(
        IntPtr hWnd,             //要定义热键的窗口的句柄
        int id,                      //定义热键ID（不能与其它ID重复）           
        uint controlKey,            //标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效
        uint virtualKey);        //定义热键的内容

        /// <summary>
        /// Uninstall a hotkey.
        /// </summary>
        /// <param name="hWnd"></param>Handle of the window that register the hotkey.
        /// <param name="id"></param>Hotkey's identifier.
        /// <returns></returns>
        [DllImport("user32")]
        public static extern bool UnregisterHotKey(
                      IntPtr hWnd,                //要取消热键的窗口的句柄
                      int id                          //要取消热键的ID                
         );

        
        /// <summary>
        /// Returns 0 on failure with the reason in GetLastError; every GlobalAddAtom must be paired
        /// with GlobalDeleteAtom because global atoms outlive the process. Atoms are returned as
        /// Int16 here, so values above 0x7FFF come back negative.
        /// </summary>
        [DllImport("kernel32",   SetLastError = true)]
        public static extern  Int16 GlobalAddAtom(String lpString);


        [DllImport("kernel32",   SetLastError = true)]
        public static extern  Int16 GlobalDeleteAtom(Int16 nAtom);


        public const int WMNCHITTEST = 0x0084;
        public const int WMWINDOWPOSCHANGING = 0x0046;
        /// <summary>
        /// Unlike its neighbours this is a static field, not a const, so its value can be
        /// reassigned at run time.
        /// </summary>
        public static int WM_COPYDATA = 0x004A;
        public const int WM_GETMINMAXINFO = 0x24;
        public const int MONITOR_DEFAULTTONEAREST = 0x00000002;
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }
        [StructLayout(LayoutKind.Sequential)]
       public  struct COPYDATASTRUCT//定义传送的数据结构体
       {
           public IntPtr dwData;
           public int cbData;

           /// <summary>
           /// lpData is marshalled as an ANSI string, so the receiver must read it as ANSI and
           /// cbData should count ANSI bytes, including the terminator if it is sent.
           /// </summary>
           [MarshalAs(UnmanagedType.LPStr)]
           public string lpData;
       }
        /// <summary>
        /// Declared as a class so it marshals by reference; cbSize must be set to Marshal.SizeOf of
        /// this type before GetMonitorInfo, or the call fails.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MONITORINFOEX
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
            /// <summary>
            /// The fixed 32-char buffer holds the device name, matching the native CCHDEVICENAME
            /// size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public MONITORINFOEX()
            {
            }
        }
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern bool GetMonitorInfo(
    System.Runtime.InteropServices.HandleRef hmonitor,
    [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
	WinAPI.MONITORINFOEX monitorInfo);
        /// <summary>
        /// Read from lParam of WM_GETMINMAXINFO; ptMaxSize and ptMaxPosition set the maximized size
        /// and position, commonly from the monitor's work area.
        /// </summary>
        public struct MINMAXINFO
        {
            public WinAPI.POINT ptReserved;
            public WinAPI.POINT ptMaxSize;
            public WinAPI.POINT ptMaxPosition;
            public WinAPI.POINT ptMinTrackSize;
            public WinAPI.POINT ptMaxTrackSize;
        }
        public struct RECT
        {

            public int Left;

            public int Top;

            public int Right;

            public int Bottom;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);
        [DllImport("gdi32")]
        public static extern int AddFontResource(string lpFileName);
        [DllImport("gdi32")]
        public static extern int RemoveFontResource(string lpFileName);

        /// <summary>
        /// The DLL name contains a trailing space. dwLength should be set to the struct size before
        /// calling.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll ")]
        public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);  

        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public UIntPtr dwTotalPhys;
            public UIntPtr dwAvailPhys;
            public UIntPtr dwTotalPageFile;
            public UIntPtr dwAvailPageFile;
            public UIntPtr dwTotalVirtual;
            public UIntPtr dwAvailVirtual;
        }
    }
}
