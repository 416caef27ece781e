/*
 * Builds the two update download addresses the client tries. It reads the nettype value from the
 * NetRegion section of Config.ini beside the executable and uses it as an index into the server
 * list that BraviVel_Server loads. The chosen entry keeps only its host, on port 8083. A fixed
 * fallback address always comes second. Both static fields are set once, when the type is first
 * used.
 */
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace OnlineDecoderClient
{
    public class BraviVelUpdateService
    {
        /// <summary>
        /// ini文件地址 
        /// </summary>
        private static readonly string _filePath = $"{AppDomain.CurrentDomain.BaseDirectory}Config.ini";
        private static readonly BraviVel_Server _serverInfo = BraviVel_Server.Load();

        /// <summary>
        /// 读取ini配置值
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,int size, string filePath);
        private static string IniReadValue(string Section, string Key)
        {
            // Values longer than the 255-character buffer come back cut short; a missing key or
            // file gives an empty string through the empty default.
            StringBuilder temp = new StringBuilder(255);
            int result = GetPrivateProfileString(Section, Key, "", temp, 255, _filePath);
            return temp.ToString();
        }

        public static List<string> GetUpdateAddress()
        {
            List<string> addressUrl = new List<string>(2);
            var nettype = IniReadValue("NetRegion", "nettype");
            string downServer = "http://203.0.113.10:8083";
            int verifyIndex = 0;
            // A blank or non-numeric nettype makes TryParse set verifyIndex to 0, so the first
            // listed server is chosen.
            int.TryParse(nettype, out verifyIndex);
            // An index past the end keeps the built-in downServer; for example, nettype "5" with
            // four servers.
            if(_serverInfo.VerifyServerList.Count > verifyIndex)
                downServer = GetDowndService(_serverInfo.VerifyServerList[verifyIndex]);
            //主服务更新地址
            addressUrl.Add(downServer);
            //备用地址
            addressUrl.Add("http://203.0.113.10:8083");
            return addressUrl;
        }

        private static string GetDowndService(string url)
        {
            string downServerDefture = $"http://www.updates.example:8083";
            // Strings under 15 characters are not parsed and go straight to the fallback host.
            if (url.Length < 15)
            {
                return downServerDefture;
            }
            try
            {
                Uri tempuri = new Uri(url);
                downServerDefture = $"http://{tempuri.Host}:{8083}";
            }
            catch (Exception ex)
            {
                // A malformed URI is logged and the fallback host is returned instead.
                SoftLogger.Logger.Error(ex);
            }
            return downServerDefture;
        }
    }
}
