/*
 * Gathers Win32 interop for window messaging, hotkeys, global atoms, monitor and memory queries,
 * profile strings and font loading, plus message numbers and the structures those calls marshal.
 * Every member is static and calls User32, kernel32 or gdi32 directly with no wrapping, so callers
 * check return values and error codes themselves.
 */
using Soft.Core;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BraviVel.Model.Common
{
	/// <summary>
	/// Win外壳Api
	/// </summary>
	public class WinAPI
	{
		#region 属性
		/// <summary>
		/// nc命中测试
		/// </summary>
		public const int WMNCHITTEST = 132;

		/// <summary>
		/// 窗体位置发生改变
		/// </summary>
		public const int WMWINDOWPOSCHANGING = 70;

		/// <summary>
		/// 封装数据
		/// </summary>
		public static int WM_COPYDATA;

		/// <summary>
		/// Message number of WM_GETMINMAXINFO, whose lParam points to a MINMAXINFO.
		/// </summary>
		public const int WM_GETMINMAXINFO = 36;

		/// <summary>
		/// Flag for MonitorFromWindow that returns the nearest monitor when the window is on none
		/// of them.
		/// </summary>
		public const int MONITOR_DEFAULTTONEAREST = 2;
		#endregion

		/// <summary>
		/// WM_COPYDATA is a static field rather than a const, and it gets 74 here before any member
		/// of WinAPI is first used.
		/// </summary>
		static WinAPI()
		{
			WM_COPYDATA = 74;
		}

		#region 方法
		/// <summary>
		/// 强制赋予应用程序活动窗口
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr SetForegroundWindow(IntPtr hWnd);


		/// <summary>
		/// 判断是否是窗口
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool IsWindow(IntPtr hWnd);

		/// <summary>
		/// Returns the window handle as an int, zero when nothing matches; the SendMessage
		/// overloads that take an int handle accept it directly.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern int FindWindow(string lpClassName, string lpWindowName);

		/// <summary>
		/// SendMessage传入参数
		/// </summary>
		[DllImport("User32.dll")]
		public static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

		[DllImport("User32.dll")]
		public static extern bool SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);

		[DllImport("User32.dll")]
		private static extern IntPtr PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

		[DllImport("User32.dll")]
		public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// 注册热键
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint controlKey, uint virtualKey);

		/// <summary>
		/// 注销热键
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		/// <summary>
		/// 添加全局atom
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern short GlobalAddAtom(string lpString);

		/// <summary>
		/// 删除全局atom
		/// </summary>
		[DllImport("kernel32", SetLastError = true)]
		public static extern short GlobalDeleteAtom(short nAtom);

		[DllImport("User32.dll")]
		public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

		/// <summary>
		/// monitorInfo is a class, so it is passed by reference and filled in place; set cbSize to
		/// its marshalled size before the call.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool GetMonitorInfo(HandleRef hmonitor, [In][Out] WinAPI.MONITORINFOEX monitorInfo);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);

		[DllImport("User32.dll")]
		public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

		/// <summary>
		/// Returns how many fonts were added from the file, zero on failure; RemoveFontResource
		/// undoes the load.
		/// </summary>
		[DllImport("gdi32")]
		public static extern int AddFontResource(string lpFileName);

		[DllImport("gdi32")]
		public static extern int RemoveFontResource(string lpFileName);

		[DllImport("kernel32.dll")]
		public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);
		#endregion

		#region 结构体和枚举
		/// <summary>
		/// Modifier bits for RegisterHotKey's controlKey, combined with OR, e.g. MOD_CONTROL |
		/// MOD_ALT gives 0x3.
		/// </summary>
		public enum KeyFlags
		{
			MOD_None = 0x0,

			MOD_ALT = 0x1,

			MOD_CONTROL = 0x2,

			MOD_SHIFT = 0x4,

			MOD_WIN = 0x8
		}

		[StructLayoutAttribute(LayoutKind.Sequential)]
		public class MONITORINFOEX
		{
			/// <summary>
			/// 信息长度
			/// </summary>
			public int cbSize = 0;

			public RECT rcMonitor = new RECT();

			public RECT rcWork = new RECT();

			public int dwFlags = 0;

			/// <summary>
			/// Marshalled as a fixed array of 32 chars, which the native call fills with the device
			/// name.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public char[] szDevice = null;
		}

		public struct POINT
		{
			public int x;
			public int y;

			public POINT(int x, int y)
			{
				this.x = x;
				this.y = y;
			}
		}

		/// <summary>
		/// 容纳WM_COPYDATA的结构体
		/// </summary>
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;

			/// <summary>
			/// Number of bytes the receiver reads from lpData.
			/// </summary>
			public int cbData;

			/// <summary>
			/// Marshalled as a pointer to an ANSI copy of the string, which is valid only during
			/// the SendMessage call.
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]
			public string lpData;
		}

		/// <summary>
		/// 描述当前机器的内存情况
		/// </summary>
		public struct MEMORYSTATUS
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			/// <summary>
			/// UIntPtr gives these counts the pointer width of the process, 4 bytes in a 32-bit
			/// process and 8 in a 64-bit one.
			/// </summary>
			public UIntPtr dwTotalPhys;
			public UIntPtr dwAvailPhys;
			public UIntPtr dwTotalPageFile;
			public UIntPtr dwAvailPageFile;
			public UIntPtr dwTotalVirtual;
			public UIntPtr dwAvailVirtual;
		}

		/// <summary>
		/// 窗口最大化时,显示窗口的坐标  
		/// </summary>
		public struct MINMAXINFO
		{
			/// <summary>
			/// Five POINTs in the order the WM_GETMINMAXINFO lParam lays them out.
			/// </summary>
			public POINT ptReserved;

			public POINT ptMaxSize;

			public POINT ptMaxPosition;

			public POINT ptMinTrackSize;

			public POINT ptMaxTrackSize;
		}

		/// <summary>
		/// 矩形结构体
		/// </summary>
		public struct RECT
		{
			/// <summary>
			/// 左边值
			/// </summary>
			public int Left;

			/// <summary>
			/// 上面的值
			/// </summary>
			public int Top;

			/// <summary>
			/// 右边的值
			/// </summary>
			public int Right;

			public int Bottom;
		}
		#endregion
	}

}
