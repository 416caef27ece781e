/*
 * Names the Config.ini keys of the capture and clip settings, most paired with the text a first
 * run starts with. It also starts a tool from the program's folder.
 */
using System;
using System.Diagnostics;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// Keys of the capture and clip settings in Config.ini, and the values a first run starts with.
    /// </summary>
    public static class SettingsConfig
    {
        public const string KeyIsShowPrew = "IsShowPrew";
        /// <summary>
        /// Defaults are kept as the text Config.ini stores: booleans as "True" and numbers as
        /// digits.
        /// </summary>
        public const string ValIsShowPrew = "True";
        public const string KeyIsSingleFrame = "IsSingleFrame";
        public const string ValIsSingleFrame = "True";
        public const string KeyWaitTime = "WaitTime";
        public const string ValWaitTimeDefault = "1";
        /// <summary>
        /// JumpFrame, CapturePath, CutVideoPath and SnapShotResolution have no first-run value in
        /// this class.
        /// </summary>
        public const string KeyJumpFrame = "JumpFrame";
        public const string KeyMaxCaptureNumber = "MaxCaptureNumber";
        public const string ValMaxCaptureNumber = "5";
        public const string KeyCapturePath = "CapturePath";
        public const string KeySelectPicIndex = "SelectPicIndex";
        public const string ValSelectPicIndexDefault = "0";
        public const string KeySelectPicSizeIndex = "SelectPicSizeIndex";
        public const string ValSelectPicSizeIndexDefault = "0";
        public const string KeyCaptureNum = "CaptureNum";
        public const string ValCaptureNumDefault = "1";
        public const string KeyCutVideoPath = "CutVideoPath";
        public const string KeySnapShotResolution = "SnapShotResolution";
    }

    /// <summary>
    /// Starts a tool program that stands beside BraviVel.exe.
    /// </summary>
    public static class InvokedTools
    {
        public static void UsePicTureMark(string toolName)
        {
            // The tool runs with the program's folder as its working directory, whatever the
            // caller's current folder is.
            Process.Start(new ProcessStartInfo(toolName) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
        }
    }
}
