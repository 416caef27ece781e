/*
 * Contract that puts common Win32 calls behind an interface. It covers finding, messaging,
 * activating and showing windows; copying and zeroing memory; drive types and global atoms; sound
 * playback; process tokens, privilege lookup and ExitWindowsEx; mouse capture; and a performance
 * registry setting.
 */
using System;

namespace ICommon
{
    /// <summary>
    /// API操作接口。对常用的Win32 API进行封装。
    /// </summary>
    public interface IWin32API
    {
        IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// SendMessage has three overloads: one with IntPtr arguments, one with int arguments, and
        /// one that takes only a window handle.
        /// </summary>
        IntPtr SendMessage(IntPtr hWn, int Msg, IntPtr wParam, IntPtr lParam);
        IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        bool SetForegroundWindow(IntPtr hwnd);
        bool ShowWindow(IntPtr wnd, int cmd);
        IntPtr SetActiveWindow(IntPtr wnd);
        void CopyMemory(IntPtr destination, IntPtr source, uint length);
        void ZeroMemory(IntPtr destination, uint length);
        uint GetDriveType(string root);
        IntPtr AddAtom(string key);
        IntPtr FindAtom(string key);
        void DeleteAtom(IntPtr atom);
        bool PlaySound(string filename, IntPtr hmodule, int flag);
        IntPtr GetCurrentProcess();
        /// <summary>
        /// The token handle comes back through the ref parameter phtok, and LookupPrivilegeValue
        /// returns its id through pluid in the same way.
        /// </summary>
        bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);
        bool LookupPrivilegeValue(string host, string name, ref long pluid);
        bool ExitWindowsEx(int mflag, int rea);
        bool ReleaseCapture();
        int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        int SendMessage(IntPtr hWnd);
        IntPtr GetForegroundWindow();
        void SetPerformanceRegistryKey();
    }
}
