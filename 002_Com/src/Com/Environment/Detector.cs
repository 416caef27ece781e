/*
 * Entry point that builds a VCInstallProcess and runs its check, which asks with a Yes/No prompt
 * before starting an installer.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Com.Environment
{
    public class Detector
    {
        /// <summary>
        /// 检测软件是否包含vc运行库，如果没有那么弹出提示窗口，暂定为【Yes】。
        /// </summary>
        public static void VCDetect()
        {
            VCInstallProcess detector = new VCInstallProcess();
            detector.CheckAndInstall();
        }
    }
}
