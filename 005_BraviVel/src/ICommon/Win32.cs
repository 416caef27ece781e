/*
 * Static wrappers named after Win32 functions, all forwarding to one IWin32API implementation that
 * DALFactory creates on the first call to any of them. Each method repeats the same lazy check and
 * passes its arguments and result through unchanged, so behaviour and failure reporting belong to
 * that implementation. WindowWrapper separately adapts a raw window handle to the WinForms
 * IWin32Window interface.
 */
using System;

namespace ICommon
{
    public class Win32API
    {
        /// <summary>
        /// Shared by every wrapper; whichever is called first triggers the load with its temporary
        /// resolve hook, and a null result makes that call throw NullReferenceException while later
        /// calls try again.
        /// </summary>
        static IWin32API api = null;

        public static bool ReleaseCapture()
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.ReleaseCapture();
        }

        //发送消息的函数
        public static int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.SendMessage(hWnd, Msg, wParam, lParam);
        }

        //发送消息的函数
        public static int SendMessage(IntPtr hWnd)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            // Only the handle is passed; which message and parameters are sent is decided inside
            // the implementation's one-argument SendMessage.
            return api.SendMessage(hWnd);
        }

        //从一个地方拷贝东西到另一个地方
        public static void CopyMemory(IntPtr destination, IntPtr source, uint length)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            api.CopyMemory(destination, source, length);
        }

        //清除内存里的东西
        public static void ZeroMemory(IntPtr destination, uint length)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            api.ZeroMemory(destination, length);
        }

        //把给定的底面加进原子表
        public static IntPtr AddAtom(String key)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            // AddAtom and FindAtom return an IntPtr, the same type DeleteAtom takes.
            return api.AddAtom(key);
        }

        //查找在原子表中是不是已经加过此底面了
        public static IntPtr FindAtom(String key)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.FindAtom(key);
        }

        //删除在原子表中的底面
        public static void DeleteAtom(IntPtr atom)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            api.DeleteAtom(atom);
        }

        //得到当前激活的窗口的句柄
        public static IntPtr GetForegroundWindow()
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.GetForegroundWindow();
        }

        public static void SetPerformanceRegistryKey()
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            api.SetPerformanceRegistryKey();
        }


        //查找窗口
        public static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.FindWindowEx(hwndParent, hwndChildAfter, lpszClass, lpszWindow);
        }


        //查找窗口
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.FindWindow(lpClassName, lpWindowName);
        }

        //发送消息
        public static IntPtr SendMessage(IntPtr hWn, int Msg, IntPtr wParam, IntPtr lParam)
        {
            // Differs from the int overload in taking and returning IntPtr values, which stay
            // pointer-sized in 64-bit processes where int stays 32 bits.
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.SendMessage(hWn, Msg, wParam, lParam);
        }

        public static IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.PostMessage(hwnd, wMsg, wParam, lParam);
        }

        //设置前台激活窗口
        public static bool SetForegroundWindow(IntPtr hwnd)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.SetForegroundWindow(hwnd);
        }

        public static bool ShowWindow(IntPtr wnd, int cmd)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.ShowWindow(wnd, cmd);
        }

        public static IntPtr SetActiveWindow(IntPtr wnd)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.SetActiveWindow(wnd);
        }

        public static uint GetDriveType(string root) //获取驱动器类型
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            // The uint code is returned unmapped, so callers interpret it themselves.
            return api.GetDriveType(root);
        }

        public static bool PlaySound(string filename, IntPtr hmodule, int flag)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.PlaySound(filename, hmodule, flag);
        }

        public static IntPtr GetCurrentProcess()
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.GetCurrentProcess();
        }

        public static bool OpenProcessToken(IntPtr h, int acc, ref System.IntPtr phtok)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            // phtok is passed by ref so a handle written by the implementation reaches the
            // caller's variable.
            return api.OpenProcessToken(h, acc, ref phtok);
        }

        public static bool LookupPrivilegeValue(string host, string name, ref long pluid)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            // pluid works the same way, receiving a 64-bit value through the ref long.
            return api.LookupPrivilegeValue(host, name, ref pluid);
        }

        public static bool ExitWindowsEx(int mflag, int rea)
        {
            if (api == null)
                api = DALFactory.Create_Win32API();
            return api.ExitWindowsEx(mflag, rea);
        }
    }

    /// <summary>
    /// Lets a bare handle, such as one from FindWindow or GetForegroundWindow, be passed where
    /// WinForms expects an IWin32Window, for example as the owner in Form.ShowDialog or
    /// MessageBox.Show.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Stored as given; the wrapper never checks or releases the handle.
        /// </summary>
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

    }   
}
