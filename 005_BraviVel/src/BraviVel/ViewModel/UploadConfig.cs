/*
 * Holds the upload server address and platform ID as static state that IcpService reads to build
 * request URLs and headers. The static constructor loads them from GlobalConfig.NomalConfig on
 * first access, and LoadConfig can be called again to reload them.
 */
using Newtonsoft.Json;
using BraviVel.Model.Common;
using Soft.Logging;
using BraviVel.Model;
using System.IO.Compression;
using Soft.VideoBase;

namespace BraviVel.ViewModel
{
    public class UploadConfig
    {
        #region 配置参数
        /// <summary>
        /// HTTP IP地址
        /// </summary>
        public static string UploadIp;

        /// <summary>
        /// HTTP 端口
        /// </summary>
        public static string UploadPort;

        /// <summary>
        /// HTTP 平台id
        /// </summary>
        public static string UploadPlatformId;

        /// <summary>
        /// 外网是否上网
        /// </summary>
        public static bool IsOnline { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public static string UserId { get; set; }

        #endregion
        static UploadConfig()
        {
            LoadConfig();
        }

        public static void LoadConfig()
        {
            // 启动时，HTTP图片推送配置文件config.xml
            UploadIp = GlobalConfig.NomalConfig["ImageUploadIP", "", false];
            UploadPort = GlobalConfig.NomalConfig["ImageUploadPort", "", false];
            UploadPlatformId = GlobalConfig.NomalConfig["PlatformId", "50010000", false]; 
        }
    }
}
