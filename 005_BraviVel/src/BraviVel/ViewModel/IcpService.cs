/*
 * Talks to the upload server over plain HTTP GET, building the base address from UploadConfig's
 * static IP and port, which that class loads on first access. LoginIcp sends the user name, a
 * hashed password and a sign, and turns the JSON reply into an IcpLoginResponse.
 * IsExistLoginMethod fetches the server version and decides whether it is new enough. Neither
 * method lets an exception escape: failures are logged and folded into the return value.
 */
using Newtonsoft.Json;
using BraviVel.Model.Common;
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace BraviVel.ViewModel
{
    public class IcpService
    {
        /// <summary>
        /// Shape of the GetVersion reply: Data holds a dotted version string and Items must carry
        /// an "isArea" entry.
        /// </summary>
        internal class VersionResponse
        {
            [JsonProperty("Data")]
            public string Data { get; set; }
            [JsonProperty("IsSucceed")]
            public bool IsSucceed { get; set; }
            [JsonProperty("Message")]
            public string Message { get; set; }
            [JsonProperty("Items")]
            public Dictionary<string, object> Items { get; set; }
        }
        /// <summary>
        /// Returns the deserialized reply, or null if the body deserializes to null; when anything
        /// throws, it returns the object held at that point with Message set to the exception text.
        /// </summary>
        public IcpLoginResponse LoginIcp(string useName, string password)
        {
            IcpLoginResponse icpResponse = new IcpLoginResponse();
            try
            {
                string authIp = "http://" + UploadConfig.UploadIp + ":" + UploadConfig.UploadPort;
                // Only the StringToMd5 value of the password goes out, and the sign is StringToMd5
                // of the user name followed by that value, so the server can recompute it from the
                // two query parameters.
                string pa = password.StringToMd5();
                string ss = (useName + pa).StringToMd5();
                string uri = authIp + "/api/User/LoginIcp?username=" + useName + "&password=" + pa + "&sign=" + ss;
                HttpWebRequest req = WebRequest.Create(new Uri(uri)) as HttpWebRequest;
                req.ContentType = "application/json";
                req.Method = "GET";
                req.ContentLength = 0;
                req.Headers.Add("platformId", UploadConfig.UploadPlatformId);
                req.AllowWriteStreamBuffering = false;
                req.Timeout = 3000;
                using (WebResponse response = req.GetResponse())
                {
                    Stream dataStream = response.GetResponseStream();
                    if (dataStream != null)
                    {
                        StreamReader sr = new StreamReader(dataStream);
                        var myData = sr.ReadToEnd();
                        sr.Dispose();
                        dataStream.Dispose();
                        icpResponse = JsonConvert.DeserializeObject(myData, typeof(IcpLoginResponse)) as IcpLoginResponse;
                    }
                }

            }
            catch (Exception ex)
            {
                if (icpResponse != null) icpResponse.Message = ex.Message;
                SoftLogger.Logger.Info("登录验证异常：" + ex.Message);
            }
            return icpResponse;

        }

        /// <summary>
        /// 版本升级判断
        /// </summary>
        /// <returns></returns>
        public bool IsExistLoginMethod()
        {
            // Returns false on any exception, on a null or unsuccessful reply, or when the version
            // is below the floor for its isArea value; otherwise true, including when the stream
            // is null or isArea is neither TRUE nor FALSE.
            try
            {
                string authIp = "http://" + UploadConfig.UploadIp + ":" + UploadConfig.UploadPort;
                string uri = authIp + "/api/User/GetVersion";
                HttpWebRequest req = WebRequest.Create(new Uri(uri)) as HttpWebRequest;
                req.ContentType = "application/json";
                req.Method = "GET";
                req.ContentLength = 0;
                req.AllowWriteStreamBuffering = false;
                req.Timeout = 2000;
                using (WebResponse response = req.GetResponse())
                {
                    Stream dataStream = response.GetResponseStream();
                    if (dataStream != null)
                    {
                        StreamReader sr = new StreamReader(dataStream);
                        var myData = sr.ReadToEnd();
                        var icpResponse = JsonConvert.DeserializeObject(myData, typeof(VersionResponse)) as VersionResponse;
                        if (icpResponse != null && icpResponse.IsSucceed)
                        {
                            // Packs major.minor.patch into one integer: "2.0.3" gives 2*10000 +
                            // 0*100 + 3 = 20003. Data with fewer than three parts keeps this 20002
                            // default, and a part that fails to parse counts as 0.
                            int intVersion = 20002;
                            string[] arr = icpResponse.Data.Split('.');
                            if (arr.Length >= 3)
                            {
                                int.TryParse(arr[0], out int m1);
                                int.TryParse(arr[1], out int m2);
                                int.TryParse(arr[2], out int m3);
                                intVersion = m1 * 10000 + m2 * 100 + m3;
                            }

                            // isArea is compared as upper-cased text; a missing key or null Items
                            // throws and the catch returns false. With TRUE the floor is 20003
                            // (2.0.3), with FALSE it is 10005 (1.0.5).
                            if (icpResponse.Items["isArea"].ToString().ToUpper() == "TRUE")
                            {
                                if (intVersion < 20003)
                                {
                                    return false;
                                }
                            }
                            else if (icpResponse.Items["isArea"].ToString().ToUpper() == "FALSE")
                            {
                                if (intVersion < 10005)
                                {
                                    return false;
                                }
                            }

                        }
                        else
                        {
                            //上传服务异常,false
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info("请求版本接口异常：" + ex.Message);
                return false;
            }
            return true;
        }

    }
}
