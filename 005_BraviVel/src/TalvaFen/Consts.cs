using System;

namespace TalvaFen
{
    /// <summary>
    /// 常量: TalvaFen's file names, written from their callers.
    /// </summary>
    public static class Consts
    {
        /// <summary>The marker's settings (DefaultDestDir, the folder results are saved to), under the program folder.</summary>
        public const string LOCALCONFIGPATH = @"Config\TalvaFen.ini";

        /// <summary>
        /// The sample data file saved beside a picture in the library; SampleInfoOperator reads it back from there
        /// when the picture is opened again.
        /// </summary>
        public const string RESULT_EXTENSION = ".iis";
    }

    /// <summary>
    /// 环境变量: the programs TalvaFen starts.
    /// </summary>
    public static class EnvVariables
    {
        /// <summary>
        /// The viewer started with a picture saved to the library (from the program folder, as the older marker's
        /// MarkOperator starts it).
        /// </summary>
        public static string NextViewPath = "CydeZa.exe";
    }

    /// <summary>
    /// 全局: places shared by the windows.
    /// </summary>
    public static class Gl
    {
        /// <summary>The logo shown instead of the default when CanChangeLogo is set (where NPVideoTranscode keeps its own).</summary>
        public static string LogoLocation = AppDomain.CurrentDomain.BaseDirectory + "image/unLimitLogo.png";
    }
}
