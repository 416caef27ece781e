/*
 * Loads the server URLs used for registration checks and update lookups from BraviVel.xml through
 * Serializer.Unpack. The stored entries are ciphertext and are decrypted in place with code.Desd.
 * When unpacking yields null, four built-in plain URLs are used instead.
 */
using Soft.Core;
using System.Collections.Generic;

namespace OnlineDecoderClient
{
    /// <summary>
    /// Server网络配置地址
    /// </summary>
    [System.Serializable]
    public class BraviVel_Server
    {
        private const string ConfigFileName = "BraviVel.xml";
        private List<string> _verifyServerList = new List<string>();
        /// <summary>
        /// 校验注册与检查更新服务器地址
        /// </summary>
        public List<string> VerifyServerList { get => _verifyServerList; set => _verifyServerList = value; }

        public static BraviVel_Server Load()
        {
            BraviVel_Server returnValue = (BraviVel_Server)Serializer.Unpack(ConfigFileName, typeof(BraviVel_Server));
            if (returnValue == null)
            {
                // Built-in entries are already plain text, so they skip the decrypt loop below.
                returnValue = new BraviVel_Server();
                returnValue.VerifyServerList.Add("http://203.0.113.10/service.asmx");
                returnValue.VerifyServerList.Add("http://10.33.252.88/service.asmx");
                returnValue.VerifyServerList.Add("http://172.21.201.234/service.asmx");
                returnValue.VerifyServerList.Add("http://172.16.10.217/service.asmx");
            }
            else
            {
                for (int i = 0; i < returnValue.VerifyServerList.Count; i++)
                {
                    // Each entry is overwritten with its decrypted form. An entry that isn't valid
                    // hex makes Desd throw, and Load doesn't catch that.
                    returnValue.VerifyServerList[i] = code.Desd(returnValue.VerifyServerList[i]);
                }
            }
            return returnValue;
        }
    }
}
