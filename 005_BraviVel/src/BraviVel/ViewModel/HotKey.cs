/*
 * P/Invoke declarations for the user32 RegisterHotKey and UnregisterHotKey functions. A hot key is
 * released by passing the same window handle and id that registered it. SetLastError = true lets
 * callers read the failure code through Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviVel.ViewModel
{
    public class HotKey
    {
        //如果函数执行成功，返回值不为0。
        //如果函数执行失败，返回值为0。要得到扩展错误信息，调用GetLastError。
        [DllImport("user32", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd,                //要定义热键的窗口的句柄
            int id,                     //定义热键ID（不能与其它ID重复）           
            uint controlKey,            //标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效
            uint virtualKey             //定义热键的内容
            );
        [DllImport("user32", SetLastError = true)]
        public static extern bool UnregisterHotKey(
            IntPtr hWnd,                //要取消热键的窗口的句柄
            int id                      //要取消热键的ID
            );
    }
}
